using System;							// for string
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LorraFen
{
	/// <summary>
	/// Summary description for LocHelper.
	/// </summary>
	[ComVisibleAttribute(false)]
	public class LocHelper
	{
		#region Enumeration Definition

		// default return value if a localization label could not be found
		private const string c_sDefLabel									= "Label not found!";

		// resource name: root= name/namespace, first = folder, last = file name prefix
		private const string c_sResRootName									= "LorraFen.Resources.Languages.text_";

		// default language if resource could not be found
		private const string c_sDefLanguage									= "en";

		// current language in use
		private static string m_sLanguageId									=  c_sDefLanguage;

		#endregion


		#region Localization LabelIDs

		/// <summary>
		/// These keys must match the names in the language resources. The trailing comments give
		/// the English text.
		/// </summary>
		public const string c_sLabelNotAvailable							= "Label.NotAvailable";				// => n/a
		public const string c_sLabelModuleDescriptionRoot					= "Label.ModuleDescriptionRoot";	// => Root
		public const string c_sLabelModuleDescriptionOffline				= "Label.ModuleDescriptionOffline";	// => Offline
		public const string c_sLabelModuleDescriptionOnline					= "Label.ModuleDescriptionOnline";	// => Online
		public const string c_sLabelNotActive								= "Label.NotActive";				// => not active
		public const string c_sLabelActive									= "Label.Active";					// => active
		public const string c_sLabelOfflineParameters						= "Label.OfflineParameters";		// => Offline Parameters
		public const string c_sLabelOnlineParameters						= "Label.OnlineParameters";			// => Online Parameters
		public const string c_sLabelDevice									= "Label.Device";					// => Device
		public const string c_sLabelTag										= "Label.Tag";						// => Tag
		public const string c_sLabelAddress									= "Label.Address";					// => Address
		public const string c_sLabelBus										= "Label.Bus";						// => Bus
		public const string c_sLabelState									= "Label.State";					// => State
		public const string c_sLabelSerialNumber							= "Label.SerialNumber";				// => Serial number

		public const string c_sErrorUnsupportedFunctionId					= "Error.UnsupportedFunctionId";	// => Unsupported function id {0} in print catalog
		public const string c_sErrorValidatePrintCatalogEntry				= "Error.ValidatePrintCatalogEntry";//  {0} errors validating print catalog entry {1}
		public const string c_sErrorParsingInitString						= "Error.ParsingInitString";		// Error parsing the initstring
		public const string c_sErrorReadingParameters                       = "Error.ReadingParameters";        // got &1 errors reading parameters of device online device "{0}"
        public const string c_sErrorDataConversionFailed                    = "Error.DataConversionFailed";     // data conversion failed
		#endregion

		/// <summary>
		/// Static, so it is shared by every caller in the process.
		/// </summary>
		public static string LanguageId
		{
			set
			{
				m_sLanguageId												= value;
			}
			get
			{
				return m_sLanguageId;
			}
		}

		public static string GetString(string StringId)
		{
			return getString(StringId, m_sLanguageId, false);
		}

		/// <summary>
		/// Looks the string up in the resource set text_&lt;language&gt;. A missing string falls
		/// back once to "en"; bDefault stops further recursion. If "en" also lacks the string, the
		/// fixed label is returned.
		/// </summary>
		private static string getString(string StringId, string sLanguageId, bool bDefault)
		{
			string strReturn												= null;
			try
			{
				// create resource manager of the requested language
				ResourceManager objMgr		= new ResourceManager(c_sResRootName+sLanguageId, Assembly.GetExecutingAssembly());
				if (objMgr != null)
				{	// got resource manager of requested language
					try
					{
						// get the requested resource string
						strReturn											= objMgr.GetString(StringId);
					}
					catch
					{}

					if (strReturn == null)
					{	// could not get requested resource string
						// use default return value
						strReturn											= c_sDefLabel;
						if (bDefault == false)
						{
							// resursive call requesting default language for default string
							strReturn										= getString(StringId, c_sDefLanguage, true);
						}
					}
				}
			}
			catch{}

			// An exception from creating the manager leaves strReturn null.
			return strReturn.ToString();
		}


	}
}
