namespace GenericParameterSelect
{
	/// <summary>
	/// Summary description for TreeEventsCB.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public interface TreeEventsCB
	{
		void TreeLeafSelected(bool isLeaf);
	}
}
