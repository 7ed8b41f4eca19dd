namespace LorraFen
{
	struct TableNames
	{
		/// <summary>
		/// Several tables share the column name "Id". These names must match the column names used
		/// by the layout templates.
		/// </summary>
		public const string c_strTableRootMenu				= "RootMenu";
		public const string c_strColumnRootMenuId			= "Id";
		public const string c_strColumnRootMenuText			= "Text";
		public const string c_strTableMenu					= "Menu";
		public const string c_strColumnMenuId				= "Id";
		public const string c_strColumnMenuText				= "Text";
		public const string c_strColumnMenuFullPath			= "FullPath";
		public const string c_strColumnMenuParentId			= "ParentId";
		public const string c_strTableParameter				= "Parameter";
		public const string c_strTableHeaderParameter		= "HeaderParameter";
		public const string c_strTableHeaderLabels			= "HeaderLabels";
		public const string c_strColumnParameterId			= "Id";
		public const string c_strColumnParameterMenuId		= "MenuId";
		public const string c_strColumnParameterText		= "Text";
		public const string c_strColumnParameterActive		= "Active";
		public const string c_strColumnParameterUnit		= "Unit";
		public const string c_strColumnParameterValue		= "Value";
		public const string c_strColumnHeaderParameterId	= "Id";
		public const string c_strColumnHeaderParameterMenuId= "MenuId";

	}
}
