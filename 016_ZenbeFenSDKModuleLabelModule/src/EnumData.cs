namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Immutable entry of an enumeration: numeric ID, display label, optional DDSTRING and legend,
	/// all set once by the constructor.
	/// </summary>
	public class EnumData
	{
		#region Member Definition
		private long _lID;
		private string _strLabel;
		private string _strDDString;
		private string _strLegend;
		#endregion Member Definition



		#region Public property
		public long ID
		{
			get { return _lID; }
		}

		public string Label
		{
			get { return _strLabel; }
		}
		public string DDString
		{
			get { return _strDDString; }
		}

		public string Legend
		{
			get { return _strLegend; }
		}
		#endregion Public property




		public EnumData(long lID, string strLabel, string strDDString, string strLegend)
		{
			_lID = lID;
			_strLabel = strLabel;
			_strDDString = strDDString;
			_strLegend = strLegend;
		}
	}

}
