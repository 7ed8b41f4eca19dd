namespace GenericParameterSelect
{
	/// <summary>
	/// Zusammenfassung für IsInitialized.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface IsInitializedCB
	{
		void OnInitialized(int iHandle, bool success);
	}
}
