using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

namespace JalleRex.Classes.XmlPen
{
	/// <summary>
	/// Data access of a block that shows data.
	/// </summary>
	[ComVisible(false)]
	public interface IXmlPenData
	{
		/// <summary>
		/// The DataSet is passed by ref, so an implementation may replace the caller's instance.
		/// </summary>
		bool InitDataSet(ref DataSet ds);
		bool SetData(string id);
		/// <summary>
		/// Both data sets are out parameters and must be assigned even when the method returns
		/// false.
		/// </summary>
		bool GetDataSet(out DataSet dsFull, out DataSet dsCurrentCustomized);
		bool GetUsedDataRefs(out Hashtable hstUsedData);
		bool IsContainer();
		bool ProcessAsFirstElement(string strTableName, bool bFirstElement);
	}
}
