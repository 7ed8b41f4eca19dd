using System.Runtime.InteropServices;

namespace LorraFen
{
	[ComVisibleAttribute(false)]
	public struct XMLPrintCatalogConstants
	{
		// placeholder for the module source that will be used in the root menue in the print catalog
		public const string c_strDescriptionPlaceHolderRoot             = "{description.root}";
        // placeholder for the module source that will be used in the groups
		public const string c_strDescriptionPlaceHolderOffline			= "{description.offline}";
		public const string c_strDescriptionPlaceHolderOnline			= "{description.online}";

        // placeholder to enable the cancel/break button during online Parameter reading
        public const string c_strPlaceHolderEnableOnline                = "{enable.online}";

        // placeholder that will be replaced by the online select function 
		public const string c_strPlaceHolderSelectOnline				= "{select.online}";
		public const string c_strPlaceHolderSelectOffline				= "{select.offline}";

		// functions will only be executed when the select functions return this value as string
		public const string c_strEnableFunction							= "true";
		public const string c_strDisableFunction						= "false";

		// fixed path to get the PrintData element from the print catalog file (xml)
		public const string c_strNodePrintData							= "PrintCatalogEntry/PrintData";

		// attributes of the print entry element in the catalog xml file
		public const string c_strNodeAttributeOrientation				= "orientation";
		/// <summary>
		/// Orientation is compared against this value.
		/// </summary>
		public const string c_strNodeAttributeOrientationValuePortrait	= "portrait";
	}
}
