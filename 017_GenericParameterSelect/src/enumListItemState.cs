/*
 * States a list item can be in; Unknown is 0, the default value of an unset field.
 */
namespace GenericParameterSelect
{
	/// <summary>
	/// Zusammenfassung für enumListItemState.
	/// </summary>
	public enum enumListItemState 
	{
		ListItemStateUnknown    = 0,
		ListItemStateEdit           = 1,
		ListItemStateActive         = 2,
		ListItemStateDefault      = 3,
	};
}
