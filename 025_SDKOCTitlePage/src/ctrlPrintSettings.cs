/*
 * Shows a settings panel where the user types the name, address, contact details, logo path and
 * note for a title page, and passes those values to and from a host as XML through
 * ISDKOCPrintConfigCtl. SetData translates the labels, keeps the host's catalog entry XML and
 * fills the text boxes from its moduleData attribute, or from the current user's registry when
 * that attribute is empty. GetData turns the text boxes and translated captions into DataSet XML,
 * writes it into the moduleData attributes of the kept entry, saves a copy to the registry and
 * returns the updated entry. The shared DataSet ds and its column fields are built lazily by
 * generateDataSet and used in both directions. m_bChanged, set by any edit, keeps setDataFromXML
 * from overwriting what the user typed, and a list of controls drives focus moves when a field
 * loses focus.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration.Install;

using SDKOCPRINTTYPELIBLib;

using System.Xml;
using System.Data;
using System.IO;
using System.Reflection;

using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace SDKOCTitlePage
{
	/// <summary>
	/// Settings control for the title page print module.
	/// </summary>
	[Guid("88CF114A-DA24-43b6-8C70-5FDE0B150158")]
	public class ctrlPrintSettings : System.Windows.Forms.UserControl, SDKOCPRINTTYPELIBLib.ISDKOCPrintConfigCtl
	{
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER whose "Config" value holds the last settings XML written
        /// by SaveToRegistry and read back by LoadFromRegistry.
        /// </summary>
        const string c_sRegistryKey = "Software\\TelroTec\\Printing\\TitlePage";
		/// <summary>
		/// One font object is assigned to every child control in InitializeComponent and disposed
		/// in Dispose, so it must stay alive as long as those controls use it.
		/// </summary>
		private System.Drawing.Font localFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		private System.Windows.Forms.FontDialog fontDialog1;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxUsername;
		private System.Windows.Forms.Label labelUsername;
		private System.Windows.Forms.Label labelAddress;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxCompany;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxStreet;
		private System.Windows.Forms.Label labelZip;
		private System.Windows.Forms.Label labelCountry;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxZip;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxCity;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxCountry;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxPhone;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxEMail;
		private System.Windows.Forms.Label labelPhone;
		private System.Windows.Forms.Label labelFax;
		private System.Windows.Forms.Label labelEMail;
		private System.Windows.Forms.Label labelCity;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxLogo;
		private System.Windows.Forms.Label labelLogo;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label labelStreet;
		private System.Windows.Forms.Button buttonFileDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialogLogoPath;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxFax;
		private SDKOCTitlePage.ctrlFocusedTextBox textBoxNote;
		private System.Windows.Forms.Label labelNote;


		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Catalog entry XML from the last successful SetData. GetData loads and patches it, so
		/// while it is still empty LoadXml throws, the outer catch in GetData swallows it, nothing
		/// goes to the registry and an empty document's XML is returned.
		/// </summary>
		private string m_xml = "";
		/// <summary>
		/// Manifest resource name of the bitmap that loadImageFromResource copies when no logo file
		/// can be read.
		/// </summary>
		private string m_oneoneimage = "SDKOCTitlePage.Resources.oneone.bmp";
		private ISDKOCModulePrint m_printModule = null;
		private System.Resources.ResourceManager manager = null;
		/// <summary>
		/// Language id taken from SetData; the value "en" makes getLangString use resource keys
		/// without a language part.
		/// </summary>
		private string m_language = "en";
		/// <summary>
		/// Built lazily by whichever of setDataFromXML or the two getSettingsDataAsXML overloads
		/// runs first, and that call's flags decide whether the header and footer columns exist.
		/// </summary>
		private DataSet ds;
		private System.Data.DataTable title;
		private System.Data.DataColumn titleCompany;
		private System.Data.DataColumn titleUser;
		private System.Data.DataColumn titleStreet;
		private System.Data.DataColumn titlePostal;
		private System.Data.DataColumn titleCity;
		private System.Data.DataColumn titleCountry;
		private System.Data.DataColumn titlePhone;
		private System.Data.DataColumn titleFax;
		private System.Data.DataColumn titleEmail;
		private System.Data.DataColumn titleLogoPath;
		private System.Data.DataColumn titleLogoData;
		private System.Data.DataColumn titleNote;
		private System.Data.DataColumn titleHeader;
		private System.Data.DataColumn titleFooter;
		private System.Data.DataTable crystal;
		private System.Data.DataColumn crystalDoctitle;
		private System.Data.DataColumn crystalUserinfo;
		private System.Data.DataColumn crystalDeviceParam;
		private System.Data.DataColumn crystalDeviceChecked;
		private System.Data.DataColumn crystalDeviceReleased;
		private System.Data.DataColumn crystalSignature;
		private System.Data.DataColumn crystalCompany;
		private System.Data.DataColumn crystalUser;
		private System.Data.DataColumn crystalStreet;
		private System.Data.DataColumn crystalPostal;
		private System.Data.DataColumn crystalCity;
		private System.Data.DataColumn crystalCountry;
		private System.Data.DataColumn crystalPhone;
		private System.Data.DataColumn crystalFax;
		private System.Data.DataColumn crystalEmail;
		private System.Data.DataColumn crystalAddress;
		private System.Data.DataColumn crystalNote;
		/// <summary>
		/// Set true by any edit of a text box and reset by GetData and after setDataFromXML refills
		/// the boxes; while true, setDataFromXML leaves the boxes alone.
		/// </summary>
		private bool m_bChanged = false;

		/// <summary>
		/// Win32 call used twice in textBoxNote_OnFocusLost to climb from this control's window to
		/// its grandparent window.
		/// </summary>
		[DllImport("user32.dll", SetLastError=true)]
		private static extern IntPtr GetParent(IntPtr hWnd);

		/// <summary>
		/// Win32 call that moves keyboard focus to a window outside this control's own child
		/// controls.
		/// </summary>
		[DllImport("user32.dll", SetLastError=true)]
		private static extern IntPtr SetFocus(IntPtr hWnd);



		/// <summary>
		/// Ordered list walked by processFocusChange; its order, not TabIndex, decides which
		/// control gets focus next.
		/// </summary>
		private System.Collections.ArrayList m_FocusingControls = new System.Collections.ArrayList();


		public ctrlPrintSettings()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_xml = "";
			this.BackColor = Color.FromKnownColor(System.Drawing.KnownColor.Control);

			// Cleared after InitializeComponent because the designer's Text assignments run before
			// any TextChanged handler is attached.
			m_bChanged = false;
			// set change event handler of all controls
			textBoxUsername.TextChanged += new EventHandler(text_TextChanged);
			// Every edit box raises the same handler, so any typing marks the settings as changed.
			textBoxCompany.TextChanged += new EventHandler(text_TextChanged);
			textBoxCity.TextChanged += new EventHandler(text_TextChanged);
			textBoxStreet.TextChanged += new EventHandler(text_TextChanged);
			textBoxZip.TextChanged += new EventHandler(text_TextChanged);
			textBoxCity.TextChanged += new EventHandler(text_TextChanged);
			textBoxCountry.TextChanged += new EventHandler(text_TextChanged);
			textBoxPhone.TextChanged += new EventHandler(text_TextChanged);
			textBoxFax.TextChanged += new EventHandler(text_TextChanged);
			textBoxEMail.TextChanged += new EventHandler(text_TextChanged);
			textBoxLogo.TextChanged += new EventHandler(text_TextChanged);
			textBoxNote.TextChanged += new EventHandler(text_TextChanged);

			// set onFocusLost handler to last control
			textBoxNote.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(textBoxNote_OnFocusLost);

			// set focus handler to controls, that are part of tabbing
			textBoxUsername.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			// Each of these boxes, on losing focus, lets processFocusChange move focus to the next
			// focusable entry of m_FocusingControls; textBoxNote instead passes focus out of the
			// control.
			textBoxCompany.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxStreet.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxZip.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxCity.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxCountry.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxPhone.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxEMail.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxLogo.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
			textBoxFax.OnFocusLost += new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);

			// Needs the control fields from InitializeComponent, so it must run after it; it fills
			// the focus list and tries to focus its first entry.
			initFocusManagement();

			// When the user control itself gets focus it passes it straight to the username box.
			this.GotFocus += new EventHandler(ctrlPrintSettings_GotFocus);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup only runs on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Detaches the same handlers the constructor attached; the check skips this when
				// the box fields were never created.
				if (textBoxUsername != null)
				{
					textBoxUsername.TextChanged -= new EventHandler(text_TextChanged);
					textBoxCompany.TextChanged -= new EventHandler(text_TextChanged);
					textBoxCity.TextChanged -= new EventHandler(text_TextChanged);
					textBoxStreet.TextChanged -= new EventHandler(text_TextChanged);
					textBoxZip.TextChanged -= new EventHandler(text_TextChanged);
					textBoxCity.TextChanged -= new EventHandler(text_TextChanged);
					textBoxCountry.TextChanged -= new EventHandler(text_TextChanged);
					textBoxPhone.TextChanged -= new EventHandler(text_TextChanged);
					textBoxFax.TextChanged -= new EventHandler(text_TextChanged);
					textBoxEMail.TextChanged -= new EventHandler(text_TextChanged);
					textBoxLogo.TextChanged -= new EventHandler(text_TextChanged);
					textBoxNote.TextChanged -= new EventHandler(text_TextChanged);

					// set onFocusLost handler to last control
					textBoxNote.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(textBoxNote_OnFocusLost);

					// set focus handler to controls, that are part of tabbing
					textBoxUsername.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxCompany.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxStreet.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxZip.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxCity.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxCountry.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxPhone.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxEMail.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxLogo.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
					textBoxFax.OnFocusLost -= new ctrlFocusedTextBox.delOnFocusLost(this.onFocusLost);
				}
				// Empties the focus list so it no longer references the child controls.
				stopFocusManagement();
				localFont.Dispose();
			}
			base.Dispose( disposing );
		}

		#region SDKOCPRINTTYPELIBLib.ISDKOCPrintConfigCtl
		/// <summary>
		/// Returns the stored catalog entry with its moduleData attributes replaced by the current
		/// settings XML; on any failure the entry is returned as far as it was patched.
		/// </summary>
		public void GetData(ref string XMLPrintCatalogEntry)
		{
			XmlDocument xDoc = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities.
			xDoc.XmlResolver = null;

			try
			{

				XmlNode xNode;
				string s1 = "";
				string s2 = "";

				// If either serialization throws, the strings stay empty and empty text is still
				// written into the attributes and the registry below.
				try
				{
					// s1 comes from a copy of ds and is only stored in the registry, while s2
					// comes from ds itself, which afterwards holds the current box values.
					s1 = getSettingsDataAsXML(true, false);
					s2 = getSettingsDataAsXML(out ds, true, false);
				}
				catch
				{
				}

				xDoc.LoadXml(m_xml);

				// module data
				xNode = xDoc.SelectSingleNode("//PrintData/ModuleData");
				// If the document has no PrintData/ModuleData element, xNode is null here, the
				// dereference throws into the outer catch, and neither the second attribute nor
				// the registry is written.
				xNode = xNode.Attributes.GetNamedItem("moduleData");

				if (xNode != null)
				{
					xNode.Value = s2;
				}

				// order data (workbench)
				xNode = xDoc.SelectSingleNode("//PrintCatalogEntry/PrintData/ModuleData");
				// This path is null-checked, so an entry without the nested element is accepted.
				// When the only ModuleData sits under PrintCatalogEntry/PrintData, both selections
				// find the same attribute and it gets the same value twice.
				if (xNode != null)
					xNode = xNode.Attributes.GetNamedItem("moduleData");

				if (xNode != null)
				{
					xNode.Value = s2;
				}


				// Reached only after both attribute writes, so the registry copy is only saved
				// when the entry could be patched.
				SaveToRegistry(s1);
			}
			catch
			{
			}

			// Runs after every outcome, and clearing m_bChanged lets a later SetData refill the
			// boxes.
			XMLPrintCatalogEntry = xDoc.OuterXml;
			m_bChanged = false;
		}

		/// <summary>
		/// Labels are translated before the XML is parsed, so invalid XML still leaves the labels
		/// translated and the boxes unchanged.
		/// </summary>
		public void SetData(ISDKOCModulePrint	Module, string idLanguage, string PrintCatalogEntry)
		{
			m_language = idLanguage;

			m_printModule = Module;
			XmlDocument xDoc = new XmlDocument();
			xDoc.XmlResolver = null;

			try
			{
				labelUsername.Text = getLangString("username", idLanguage);
				labelAddress.Text = getLangString("address", idLanguage);
				labelCompany.Text = getLangString("company", idLanguage);
				labelStreet.Text = getLangString("street", idLanguage);
				labelZip.Text = getLangString("zip", idLanguage);
				labelCity.Text = getLangString("city", idLanguage);
				labelCountry.Text = getLangString("country", idLanguage);
				labelPhone.Text = getLangString("phone", idLanguage);
				labelFax.Text = getLangString("fax", idLanguage);
				labelEMail.Text = getLangString("email", idLanguage);
				labelLogo.Text = getLangString("logo", idLanguage);
				labelNote.Text = getLangString("note", idLanguage);

				// Invalid XML throws here, before m_xml is assigned, so the previous entry stays
				// in use for GetData.
				xDoc.LoadXml(PrintCatalogEntry);

				m_xml = PrintCatalogEntry;

				XmlNode xNode = xDoc.SelectSingleNode("//PrintData/ModuleData");
				// A missing ModuleData element makes xNode null and the attribute access throws
				// into the catch below.
				xNode = xNode.Attributes.GetNamedItem("moduleData");

				if (xNode != null)
				{
					string sData = xNode.Value;

					// An empty attribute means the entry holds no settings yet, so the values last
					// saved for the current user are loaded from the registry instead.
					if (sData == "")
					{
						sData = LoadFromRegistry();
					}

					// Does nothing to the boxes if the user has edited them since the last
					// GetData.
					setDataFromXML(sData, true, false);
				}
			}
			catch (Exception ex)
			{
				// Every failure in SetData is swallowed; the message is read but not used further.
				string m = ex.Message;
			}
		}
		#endregion

		/// <summary>
		/// Looks up a label caption in the "settings" domain of the string resources.
		/// </summary>
		private string getLangString(string resourceKey, string language)
		{
			return getLangString("settings", language, resourceKey);
		}

		/// <summary>
		/// Same lookup in the "crystal" domain; note that the argument order differs from the
		/// two-argument overload above.
		/// </summary>
		private string getLangStringCrystal(string language, string resourceKey)
		{
			return getLangString("crystal", language, resourceKey);
		}

		/// <summary>
		/// Builds the key from domain, language and resource key, then falls back to the key
		/// without a language. For example domain "settings", language "de" and key "city" tries
		/// "settings.de.city" and then "settings.city"; for "en" both tries use "settings.city". A
		/// null from the second try gives "Not Found", and "#NotFound#" is returned only when
		/// GetString throws.
		/// </summary>
		private string getLangString(string domain, string language, string resourceKey)
		{
			if (manager == null)
			{
				// Created once on first use and then reused for every lookup.
				manager = new System.Resources.ResourceManager("SDKOCTitlePage.titlepage", Assembly.GetExecutingAssembly());
			}

			string key = "";
			if (language.Equals("en"))
			{
				key = domain + "." + resourceKey;
			}
			else
			{
				key = domain + "." + language + "." + resourceKey;
			}

			try
			{
				string msg = manager.GetString(key);

				if (msg != null)
				{
					return msg;
				}
			}
			catch
			{
			}

			key = domain + "." + resourceKey;

			try
			{
				string msg = manager.GetString(key);

				if (msg != null)
				{
					return msg;
				}
				else
				{
					return "Not Found";
				}
			}	
			catch
			{
			}

			return "#NotFound#";
		}

		/// <summary>
		/// Builds a new DataSet named TitlePageInfo with a "title" table for the typed values and a
		/// "crystal" table for translated captions, and replaces ds and every column field. The
		/// column names become the XML element names, so saved XML only fits while these names stay
		/// the same.
		/// </summary>
		private DataSet generateDataSet(bool bUseHeader, bool bUseFooter)
		{
			ds = new System.Data.DataSet();
			ds.DataSetName = "TitlePageInfo"; 
			title = new System.Data.DataTable("title");
			titleCompany = new System.Data.DataColumn("company", typeof(System.String));
			titleUser = new System.Data.DataColumn("user", typeof(System.String));
			titleStreet = new System.Data.DataColumn("street", typeof(System.String));
			titlePostal = new System.Data.DataColumn("postal", typeof(System.String));
			titleCity = new System.Data.DataColumn("city", typeof(System.String));
			titleCountry = new System.Data.DataColumn("country", typeof(System.String));
			titlePhone = new System.Data.DataColumn("phone", typeof(System.String));
			titleFax = new System.Data.DataColumn("fax", typeof(System.String));
			titleEmail = new System.Data.DataColumn("email", typeof(System.String));
			titleLogoPath = new System.Data.DataColumn("logopath", typeof(System.String));
			// Byte array column for image data; getSettingsDataAsXML never fills it.
			titleLogoData = new System.Data.DataColumn("logoimgdata", System.Type.GetType("System.Byte[]"));
			titleNote = new System.Data.DataColumn("note", typeof(System.String));

			// Header and footer columns are only created when requested; otherwise these fields
			// keep whatever they held before.
			if (bUseHeader)
				titleHeader = new System.Data.DataColumn("header", System.Type.GetType("System.Byte[]"));
			
			if (bUseFooter)
				titleFooter = new System.Data.DataColumn("footer", System.Type.GetType("System.Byte[]"));

			title.Columns.Add(titleCompany);
			title.Columns.Add(titleUser);
			title.Columns.Add(titleStreet);
			title.Columns.Add(titlePostal);
			title.Columns.Add(titleCity);
			title.Columns.Add(titleCountry);
			title.Columns.Add(titlePhone);
			title.Columns.Add(titleFax);
			title.Columns.Add(titleEmail);
			title.Columns.Add(titleLogoPath);
			title.Columns.Add(titleLogoData);
			title.Columns.Add(titleNote);
			if (bUseHeader) title.Columns.Add(titleHeader);
			if (bUseFooter) title.Columns.Add(titleFooter);

			ds.Tables.Add(title);

			crystal = new System.Data.DataTable("crystal");
			crystalDoctitle = new System.Data.DataColumn("doctitle", typeof(System.String));
			crystalUserinfo = new System.Data.DataColumn("userinfo", typeof(System.String));
			crystalDeviceParam = new System.Data.DataColumn("deviceparam", typeof(System.String));
			crystalDeviceChecked = new System.Data.DataColumn("devicechecked", typeof(System.String));
			crystalDeviceReleased = new System.Data.DataColumn("devicereleased", typeof(System.String));
			crystalSignature = new System.Data.DataColumn("signature", typeof(System.String));
			crystalCompany = new System.Data.DataColumn("company", typeof(System.String));
			crystalUser = new System.Data.DataColumn("user", typeof(System.String));
			crystalStreet = new System.Data.DataColumn("street", typeof(System.String));
			crystalPostal = new System.Data.DataColumn("postal", typeof(System.String));
			crystalCity = new System.Data.DataColumn("city", typeof(System.String));
			crystalCountry = new System.Data.DataColumn("country", typeof(System.String));
			crystalPhone = new System.Data.DataColumn("phone", typeof(System.String));
			crystalFax = new System.Data.DataColumn("fax", typeof(System.String));
			crystalEmail = new System.Data.DataColumn("email", typeof(System.String));
			crystalAddress = new System.Data.DataColumn("address", typeof(System.String));
			crystalNote = new System.Data.DataColumn("note", typeof(System.String));
			
			crystal.Columns.Add(crystalDoctitle);
			crystal.Columns.Add(crystalUserinfo);
			crystal.Columns.Add(crystalDeviceParam);
			crystal.Columns.Add(crystalDeviceChecked);
			crystal.Columns.Add(crystalDeviceReleased);
			crystal.Columns.Add(crystalSignature);
			crystal.Columns.Add(crystalCompany);
			crystal.Columns.Add(crystalUser);
			crystal.Columns.Add(crystalStreet);
			crystal.Columns.Add(crystalPostal);
			crystal.Columns.Add(crystalCity);
			crystal.Columns.Add(crystalCountry);
			crystal.Columns.Add(crystalPhone);
			crystal.Columns.Add(crystalFax);
			crystal.Columns.Add(crystalEmail);
			crystal.Columns.Add(crystalAddress);
			crystal.Columns.Add(crystalNote);
			ds.Tables.Add(crystal);

			return ds;
		}

		/// <summary>
		/// Serializes a copy of ds, so the rows of the shared DataSet are not changed. If ds does
		/// not exist yet it is built with both header and footer columns.
		/// </summary>
		private string getSettingsDataAsXML(bool bUseHeader, bool bUseFooter)
		{
			if (ds == null)
			{
				ds = generateDataSet(true, true);
			}

			

			// add the data of the controls in the dataset

			DataSet dsTemp = ds.Copy();
			
			// first delete all rows!
			dsTemp.Tables["title"].Rows.Clear();

			DataTable dt = dsTemp.Tables["title"];
		
			DataRow dr = dt.NewRow();

			// Each value is escaped here and GetXml escapes it again, so "A&B" becomes "A&amp;B"
			// in the row and "A&amp;amp;B" in the XML. setDataFromXML undoes the inner layer after
			// ReadXml has undone the outer one.
			dr["company"] = ChangeMeaningToEntityReference(textBoxCompany.Text);
			dr["user"] = ChangeMeaningToEntityReference(textBoxUsername.Text);
			dr["street"] = ChangeMeaningToEntityReference(textBoxStreet.Text);
			dr["postal"] = ChangeMeaningToEntityReference(textBoxZip.Text);
			dr["city"] = ChangeMeaningToEntityReference(textBoxCity.Text);
			dr["country"] = ChangeMeaningToEntityReference(textBoxCountry.Text);
			dr["phone"] = ChangeMeaningToEntityReference(textBoxPhone.Text);
			dr["fax"] = ChangeMeaningToEntityReference(textBoxFax.Text);
			dr["email"] = ChangeMeaningToEntityReference(textBoxEMail.Text);
			dr["logopath"] = ChangeMeaningToEntityReference(textBoxLogo.Text);
			dr["note"] = ChangeMeaningToEntityReference(textBoxNote.Text);
			// images are not used!

			if (bUseHeader)
				dr["header"] = DBNull.Value;;

			// The header and footer cells are only set when requested; setting a column that this
			// DataSet lacks would throw.
			if (bUseFooter)
				dr["footer"] = DBNull.Value;

			dt.Rows.Add(dr);



			dt = dsTemp.Tables["crystal"];
		
			dr = dt.NewRow();

			// The caption row is rebuilt in the current language on every call. Some captions use
			// "crystal" keys and the rest reuse the label keys of the "settings" domain.
			dr["doctitle"] = getLangStringCrystal(m_language, "doctitle");
			dr["userinfo"] = getLangStringCrystal(m_language, "userinfo");
			dr["deviceparam"] = getLangStringCrystal(m_language, "device.param");
			dr["devicechecked"] = getLangStringCrystal(m_language, "device.checked");
			dr["devicereleased"] = getLangStringCrystal(m_language, "device.released");
			dr["signature"] = getLangStringCrystal(m_language, "signature");				
			dr["company"] = getLangString("company", m_language);
			dr["user"] = getLangString("username", m_language);
			dr["street"] = getLangString("street", m_language);
			dr["postal"] = getLangString("zip", m_language);
			dr["city"] = getLangString("city", m_language);
			dr["country"] = getLangString("country", m_language);
			dr["phone"] = getLangString("phone", m_language);
			dr["fax"] = getLangString("fax", m_language);
			dr["email"] = getLangString("email", m_language);
			dr["address"] = getLangStringCrystal(m_language, "address");	
			dr["note"] = getLangString("note", m_language);

			dt.Rows.Add(dr);
							
			// GetXml writes the data without a schema; the temporary copy is then disposed.
			string sReturn = dsTemp.GetXml();
			dsTemp.Dispose();
			dsTemp = null;

			return sReturn;
		}


		/// <summary>
		/// Turns the five predefined XML entities back into characters. Replacing "&amp;amp;" last
		/// means "&amp;amp;lt;" becomes "&amp;lt;" and not "&lt;".
		/// </summary>
		private string ChangeEntityReferenceToMeaning(string strInput)
		{
			string strTemp = String.Copy(strInput);
			strTemp = strTemp.Replace("&lt;", "<");
			strTemp = strTemp.Replace("&gt;", ">");
			strTemp = strTemp.Replace("&apos;", "'");
			strTemp = strTemp.Replace("&quot;", "\"");
			strTemp = strTemp.Replace("&amp;", "&");
			return strTemp;
		}

		/// <summary>
		/// Replacing "&amp;" first keeps the ampersands added by the later replacements from being
		/// escaped again; for example "&lt;a&gt;" becomes "&amp;lt;a&amp;gt;".
		/// </summary>
		private string ChangeMeaningToEntityReference(string strInput)
		{
			string strTemp = String.Copy(strInput);
			strTemp = strTemp.Replace("&", "&amp;");
			strTemp = strTemp.Replace("<", "&lt;");
			strTemp = strTemp.Replace(">", "&gt;");
			strTemp = strTemp.Replace("'", "&apos;");
			strTemp = strTemp.Replace("\"", "&quot;");
			return strTemp;
		}



		/// <summary>
		/// Fills the shared ds itself instead of a copy, replacing the single row of both tables,
		/// and hands ds back through dts as well as returning its XML.
		/// </summary>
		private string getSettingsDataAsXML(out DataSet dts, bool bUseHeader, bool bUseFooter)
		{
			if (ds == null)
			{
				ds = generateDataSet(bUseHeader, bUseFooter);
			}

			// add the data of the controls in the dataset
			ds.Tables["title"].Rows.Clear();
		
			// The column fields belong to the tables of the current ds because generateDataSet
			// always sets them together with ds.
			DataRow dr = title.NewRow();

			dr[titleCompany] = ChangeMeaningToEntityReference(textBoxCompany.Text);
			dr[titleUser] = ChangeMeaningToEntityReference(textBoxUsername.Text);
			dr[titleStreet] = ChangeMeaningToEntityReference(textBoxStreet.Text);
			dr[titlePostal] = ChangeMeaningToEntityReference(textBoxZip.Text);
			dr[titleCity] = ChangeMeaningToEntityReference(textBoxCity.Text);
			dr[titleCountry] = ChangeMeaningToEntityReference(textBoxCountry.Text);
			dr[titlePhone] = ChangeMeaningToEntityReference(textBoxPhone.Text);
			dr[titleFax] = ChangeMeaningToEntityReference(textBoxFax.Text);
			dr[titleEmail] = ChangeMeaningToEntityReference(textBoxEMail.Text);
			dr[titleLogoPath] = ChangeMeaningToEntityReference(textBoxLogo.Text);
			dr[titleNote] = ChangeMeaningToEntityReference(textBoxNote.Text);
			// images are not used!

			if (bUseHeader)
				dr[titleHeader] = DBNull.Value;

			if (bUseFooter)
				dr[titleFooter] = DBNull.Value;

			title.Rows.Add(dr);

			// crystal
			ds.Tables["crystal"].Rows.Clear();
			DataRow crystalDr = crystal.NewRow();
		
			crystalDr[crystalDoctitle] = getLangStringCrystal(m_language, "doctitle");
			crystalDr[crystalUserinfo] = getLangStringCrystal(m_language, "userinfo");
			crystalDr[crystalDeviceParam] = getLangStringCrystal(m_language, "device.param");
			crystalDr[crystalDeviceChecked] = getLangStringCrystal(m_language, "device.checked");
			crystalDr[crystalDeviceReleased] = getLangStringCrystal(m_language, "device.released");
			crystalDr[crystalSignature] = getLangStringCrystal(m_language, "signature");				
			crystalDr[crystalCompany] = getLangString("company", m_language);
			crystalDr[crystalUser] = getLangString("username", m_language);
			crystalDr[crystalStreet] = getLangString("street", m_language);
			crystalDr[crystalPostal] = getLangString("zip", m_language);
			crystalDr[crystalCity] = getLangString("city", m_language);
			crystalDr[crystalCountry] = getLangString("country", m_language);
			crystalDr[crystalPhone] = getLangString("phone", m_language);
			crystalDr[crystalFax] = getLangString("fax", m_language);
			crystalDr[crystalEmail] = getLangString("email", m_language);
			crystalDr[crystalAddress] = getLangStringCrystal(m_language, "address");	
			crystalDr[crystalNote] = getLangString("note", m_language);

			crystal.Rows.Add(crystalDr);

			dts = ds;

			return ds.GetXml();
		}

		/// <summary>
		/// Merges the XML into ds with ReadXml and copies the first title row into the boxes after
		/// unescaping it. Parse errors are ignored, so the boxes keep their values when no row is
		/// read.
		/// </summary>
		private void setDataFromXML(string xmlDataSet, bool bUseHeader, bool bUseFooter)
		{
			if (ds == null)
			{
				ds = generateDataSet(bUseHeader, bUseFooter);
			}

			XmlTextReader r;
			try
			{
				r = new XmlTextReader(xmlDataSet, XmlNodeType.Document, null);
				// Turns off resolving of external resources while the reader parses the XML.
				r.XmlResolver = null;
				// The title rows are cleared first so that Rows[0] below is the row just read.
				ds.Tables["title"].Rows.Clear();
				ds.ReadXml(r);
			}
			catch
			{
			}

			DataTable dt = ds.Tables["title"];

			// Only fills the boxes when a row exists and the user has no unsaved edits.
			if ((dt.Rows.Count > 0) && (!m_bChanged))
			{
			
				DataRow dr = dt.Rows[0];

				// A field missing from the XML reads as DBNull, the string cast then throws out to
				// SetData's catch, and the boxes after that point keep their old text.
				textBoxUsername.Text = ChangeEntityReferenceToMeaning((string)dr[titleUser]);
				textBoxCompany.Text = ChangeEntityReferenceToMeaning((string)dr[titleCompany]);
				textBoxCity.Text = ChangeEntityReferenceToMeaning((string)dr[titleCity]);
				textBoxStreet.Text = ChangeEntityReferenceToMeaning((string)dr[titleStreet]);
				textBoxZip.Text = ChangeEntityReferenceToMeaning((string)dr[titlePostal]);
				textBoxCity.Text = ChangeEntityReferenceToMeaning((string)dr[titleCity]);
				textBoxCountry.Text = ChangeEntityReferenceToMeaning((string)dr[titleCountry]);
				textBoxPhone.Text = ChangeEntityReferenceToMeaning((string)dr[titlePhone]);
				textBoxFax.Text = ChangeEntityReferenceToMeaning((string)dr[titleFax]);
				textBoxEMail.Text = ChangeEntityReferenceToMeaning((string)dr[titleEmail]);
				textBoxLogo.Text = ChangeEntityReferenceToMeaning((string)dr[titleLogoPath]);
				textBoxNote.Text = ChangeEntityReferenceToMeaning((string)dr[titleNote]);
				// Setting Text above fired TextChanged, so the flag is cleared again because these
				// values came from stored data.
				m_bChanged = false;
			}
		}

		/// <summary>
		/// Reads the whole file into the given cell; a missing or unreadable file makes it fall
		/// back to the embedded bitmap.
		/// </summary>
		private void loadImageFromFs(DataRow theDataRow, DataColumn theDataColumn, string FilePath)
		{
			FileStream fs = null;

			byte[] fileContent = null;

			bool bOK = false;
			try
			{
				if (File.Exists(FilePath))
				{
					fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);

					fileContent = new byte[fs.Length];
					// Reads the file in one call, with its length cast to int.
					fs.Read(fileContent, 0, (int) fs.Length);
					fs.Close();
					bOK = true;
				}
			}
			catch
			{
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
				fs = null;
			}
			if (bOK)
			{
				theDataRow[theDataColumn] = fileContent;
			}
			else
			{
				loadImageFromResource(theDataRow, theDataColumn);
			}

			fileContent = null;
		}

		/// <summary>
		/// Copies the embedded bitmap into the cell. If the resource is missing the stream is null,
		/// the Length access throws, and the cell is set to DBNull.
		/// </summary>
		private void loadImageFromResource(DataRow theDataRow, DataColumn theDataColumn)
		{
			Assembly curAssembly = Assembly.GetExecutingAssembly();		
			
			bool bOK = false;
			Stream myStream;

			byte[] fileContent = null;

			try
			{
				myStream = curAssembly.GetManifestResourceStream(m_oneoneimage);
							
				fileContent = new byte[myStream.Length];
				myStream.Read(fileContent, 0, (int) myStream.Length);
				myStream.Close();
				bOK = true;
			}
			catch
			{
			}
			if (bOK)
			{
				theDataRow[theDataColumn] = fileContent;
			}
			else
			{
				theDataRow[theDataColumn] = DBNull.Value;
			}
		}

		private void buttonFileDialog_Click(object sender, System.EventArgs e)
		{
			// open an image from disk
			if (openFileDialogLogoPath.ShowDialog() == DialogResult.OK)
			{
				// Only a confirmed choice changes the path, and setting Text marks the settings as
				// changed.
				textBoxLogo.Text = openFileDialogLogoPath.FileName;
			}
		}

		/// <summary>
		/// Static, so the saved settings can be read without a control instance. A missing key
		/// makes OpenSubKey return null and the exception gives ""; a missing "Config" value
		/// returns null.
		/// </summary>
		public static string LoadFromRegistry()
		{
			try
			{
				RegistryKey rkey = Registry.CurrentUser.OpenSubKey(c_sRegistryKey);

				string s = (string) rkey.GetValue("Config");
				rkey.Close();
				return s;
			}
			catch
			{
			}

			return "";
		}

		/// <summary>
		/// CreateSubKey opens the key or creates it; any error is swallowed, so a failed save goes
		/// unreported.
		/// </summary>
		public static void SaveToRegistry(string ModuleData)
		{
			try
			{
				RegistryKey rkey = Registry.CurrentUser.CreateSubKey(c_sRegistryKey);
				rkey.SetValue("Config", ModuleData);
				rkey.Close();
			}
			catch
			{
			}

		}

		private void text_TextChanged(object sender, System.EventArgs e)
		{
			m_bChanged = true;
		}

		/// <summary>
		/// Leaving the last box first moves focus back to the username box, so it has focus when
		/// the user returns, then gives Win32 focus to the grandparent window to leave this
		/// control.
		/// </summary>
		private void textBoxNote_OnFocusLost(object sender)
		{
			// first set to first control
			if (textBoxUsername.CanFocus)
			{
				textBoxUsername.Focus();
			}

			// hand the focus to the grandparent window
			IntPtr handle = this.Handle;
			// Two GetParent calls step two window levels up from this control.
			handle = GetParent(handle);
			handle = GetParent(handle);

			SetFocus(handle);
		}

		/// <summary>
		/// The list order follows the visual order top to bottom and ends with the logo browse
		/// button; textBoxNote is not in it, since its focus loss is handled separately.
		/// </summary>
		private void initFocusManagement()
		{
			m_FocusingControls.Add(textBoxUsername);
			m_FocusingControls.Add(textBoxCompany);
			m_FocusingControls.Add(textBoxStreet);
			m_FocusingControls.Add(textBoxZip);
			m_FocusingControls.Add(textBoxCity);
			m_FocusingControls.Add(textBoxCountry);
			m_FocusingControls.Add(textBoxPhone);
			m_FocusingControls.Add(textBoxFax);
			m_FocusingControls.Add(textBoxEMail);
			m_FocusingControls.Add(textBoxLogo);
			m_FocusingControls.Add(buttonFileDialog);

			// set focus
			processFocusChange(false);
		}

		private void stopFocusManagement()
		{
			m_FocusingControls.Clear();
		}

		/// <summary>
		/// Finds the first entry that is focused and can take focus, then focuses the next entry
		/// that can. For example, with Phone at index 6 focused and Fax unable to take focus, EMail
		/// at index 8 gets it. With no focused entry, or none after it, focus wraps to index 0 if
		/// that control can take it.
		/// </summary>
		private void processFocusChange(bool bInversedOrder)
		{
			int i;
			Control c;
			int iFocussed = -1;
			for (i = 0; i < m_FocusingControls.Count; i++)
			{
				c = (Control) m_FocusingControls[i];
				if (c.Focused && c.CanFocus)
				{
					iFocussed = i;
					break;
				}
			}

			bool bSettingDone = false;

			if (iFocussed >= 0)
			{
				for (int k = iFocussed +1; k < m_FocusingControls.Count; k++)
				{
					Control newFocussedControl = (Control) m_FocusingControls[k];
						
					if (newFocussedControl.CanFocus)
					{
						bSettingDone = true;
						setFocus(newFocussedControl);
						break;
					}
				}
			}

			if ((iFocussed < 0) || (!bSettingDone))
			{
				if (m_FocusingControls.Count > 0)
				{
					// set first control
					Control c1 = (Control) m_FocusingControls[0];
					if (c1.CanFocus)
					{
						setFocus(c1);
					}
				}
			}
		}


		private void setFocus(Control ctrl)
		{
			ctrl.Focus();
		}

		private void onFocusLost(object sender)
		{
			// Called when any listed box loses focus, and always moves forward through the list.
			processFocusChange(false);
		}

		private void ctrlPrintSettings_GotFocus(object sender, EventArgs e)
		{
			// Passes focus from the user control to its first field.
			textBoxUsername.Focus();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxUsername = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.labelUsername = new System.Windows.Forms.Label();
			this.labelAddress = new System.Windows.Forms.Label();
			this.textBoxCompany = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxStreet = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.labelCompany = new System.Windows.Forms.Label();
			this.labelStreet = new System.Windows.Forms.Label();
			this.labelZip = new System.Windows.Forms.Label();
			this.labelCountry = new System.Windows.Forms.Label();
			this.textBoxZip = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxCity = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxCountry = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxPhone = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxEMail = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.labelPhone = new System.Windows.Forms.Label();
			this.labelFax = new System.Windows.Forms.Label();
			this.labelEMail = new System.Windows.Forms.Label();
			this.labelCity = new System.Windows.Forms.Label();
			this.textBoxLogo = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.labelLogo = new System.Windows.Forms.Label();
			this.buttonFileDialog = new System.Windows.Forms.Button();
			this.openFileDialogLogoPath = new System.Windows.Forms.OpenFileDialog();
			this.textBoxFax = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.textBoxNote = new SDKOCTitlePage.ctrlFocusedTextBox();
			this.labelNote = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxUsername
			// 
			this.textBoxUsername.Location = new System.Drawing.Point(224, 24);
			this.textBoxUsername.Name = "textBoxUsername";
			this.textBoxUsername.Size = new System.Drawing.Size(184, 20);
			this.textBoxUsername.TabIndex = 100;
			this.textBoxUsername.Text = "";
			this.textBoxUsername.Font = localFont;
			// 
			// labelUsername
			// 
			this.labelUsername.Location = new System.Drawing.Point(120, 24);
			this.labelUsername.Name = "labelUsername";
			this.labelUsername.Size = new System.Drawing.Size(88, 16);
			this.labelUsername.TabIndex = 2;
			this.labelUsername.Text = "#Username";
			this.labelUsername.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelUsername.Font = localFont;
			// 
			// labelAddress
			// 
			this.labelAddress.Location = new System.Drawing.Point(24, 56);
			this.labelAddress.Name = "labelAddress";
			this.labelAddress.Size = new System.Drawing.Size(72, 16);
			this.labelAddress.TabIndex = 3;
			this.labelAddress.Text = "#Address";
			this.labelAddress.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelAddress.Visible = false;
			this.labelAddress.Font = localFont;
			// 
			// textBoxCompany
			// 
			this.textBoxCompany.Location = new System.Drawing.Point(224, 56);
			this.textBoxCompany.Name = "textBoxCompany";
			this.textBoxCompany.Size = new System.Drawing.Size(184, 20);
			this.textBoxCompany.TabIndex = 102;
			this.textBoxCompany.Text = "";
			this.textBoxCompany.Font = localFont;
			// 
			// textBoxStreet
			// 
			this.textBoxStreet.Location = new System.Drawing.Point(224, 80);
			this.textBoxStreet.Name = "textBoxStreet";
			this.textBoxStreet.Size = new System.Drawing.Size(184, 20);
			this.textBoxStreet.TabIndex = 103;
			this.textBoxStreet.Text = "";
			this.textBoxStreet.Font = localFont;
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(120, 56);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(88, 16);
			this.labelCompany.TabIndex = 6;
			this.labelCompany.Text = "#Company";
			this.labelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelCompany.Font = localFont;
			// 
			// labelStreet
			// 
			this.labelStreet.Location = new System.Drawing.Point(120, 80);
			this.labelStreet.Name = "labelStreet";
			this.labelStreet.Size = new System.Drawing.Size(88, 16);
			this.labelStreet.TabIndex = 7;
			this.labelStreet.Text = "#Street";
			this.labelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelStreet.Font = localFont;
			// 
			// labelZip
			// 
			this.labelZip.Location = new System.Drawing.Point(120, 104);
			this.labelZip.Name = "labelZip";
			this.labelZip.Size = new System.Drawing.Size(88, 16);
			this.labelZip.TabIndex = 8;
			this.labelZip.Text = "#Post code";
			this.labelZip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelZip.Font = localFont;
			// 
			// labelCountry
			// 
			this.labelCountry.Location = new System.Drawing.Point(120, 152);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Size = new System.Drawing.Size(88, 16);
			this.labelCountry.TabIndex = 9;
			this.labelCountry.Text = "#Country";
			this.labelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelCountry.Font = localFont;
			// 
			// textBoxZip
			// 
			this.textBoxZip.Location = new System.Drawing.Point(224, 104);
			this.textBoxZip.Name = "textBoxZip";
			this.textBoxZip.Size = new System.Drawing.Size(64, 20);
			this.textBoxZip.TabIndex = 104;
			this.textBoxZip.Text = "";
			this.textBoxZip.Font = localFont;
			// 
			// textBoxCity
			// 
			this.textBoxCity.Location = new System.Drawing.Point(224, 128);
			this.textBoxCity.Name = "textBoxCity";
			this.textBoxCity.Size = new System.Drawing.Size(184, 20);
			this.textBoxCity.TabIndex = 105;
			this.textBoxCity.Text = "";
			this.textBoxCity.Font = localFont;
			// 
			// textBoxCountry
			// 
			this.textBoxCountry.Location = new System.Drawing.Point(224, 152);
			this.textBoxCountry.Name = "textBoxCountry";
			this.textBoxCountry.Size = new System.Drawing.Size(184, 20);
			this.textBoxCountry.TabIndex = 106;
			this.textBoxCountry.Text = "";
			this.textBoxCountry.Font = localFont;
			// 
			// textBoxPhone
			// 
			this.textBoxPhone.Location = new System.Drawing.Point(224, 184);
			this.textBoxPhone.Name = "textBoxPhone";
			this.textBoxPhone.Size = new System.Drawing.Size(184, 20);
			this.textBoxPhone.TabIndex = 107;
			this.textBoxPhone.Text = "";
			this.textBoxPhone.Font = localFont;
			// 
			// textBoxEMail
			// 
			this.textBoxEMail.Location = new System.Drawing.Point(224, 232);
			this.textBoxEMail.Name = "textBoxEMail";
			this.textBoxEMail.Size = new System.Drawing.Size(184, 20);
			this.textBoxEMail.TabIndex = 109;
			this.textBoxEMail.Text = "";
			this.textBoxEMail.Font = localFont;
			// 
			// labelPhone
			// 
			this.labelPhone.Location = new System.Drawing.Point(120, 184);
			this.labelPhone.Name = "labelPhone";
			this.labelPhone.Size = new System.Drawing.Size(88, 16);
			this.labelPhone.TabIndex = 16;
			this.labelPhone.Text = "#Phone";
			this.labelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelPhone.Font = localFont;
			// 
			// labelFax
			// 
			this.labelFax.Location = new System.Drawing.Point(120, 208);
			this.labelFax.Name = "labelFax";
			this.labelFax.Size = new System.Drawing.Size(88, 16);
			this.labelFax.TabIndex = 17;
			this.labelFax.Text = "#Fax";
			this.labelFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelFax.Font = localFont;
			// 
			// labelEMail
			// 
			this.labelEMail.Location = new System.Drawing.Point(120, 232);
			this.labelEMail.Name = "labelEMail";
			this.labelEMail.Size = new System.Drawing.Size(88, 16);
			this.labelEMail.TabIndex = 18;
			this.labelEMail.Text = "#EMail";
			this.labelEMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelEMail.Font = localFont;
			// 
			// labelCity
			// 
			this.labelCity.Location = new System.Drawing.Point(120, 128);
			this.labelCity.Name = "labelCity";
			this.labelCity.Size = new System.Drawing.Size(88, 16);
			this.labelCity.TabIndex = 19;
			this.labelCity.Text = "#City";
			this.labelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelCity.Font = localFont;
			// 
			// textBoxLogo
			// 
			this.textBoxLogo.Location = new System.Drawing.Point(112, 264);
			this.textBoxLogo.Name = "textBoxLogo";
			this.textBoxLogo.Size = new System.Drawing.Size(264, 20);
			this.textBoxLogo.TabIndex = 110;
			this.textBoxLogo.Text = "";
			this.textBoxLogo.Font = localFont;
			// 
			// labelLogo
			// 
			this.labelLogo.Location = new System.Drawing.Point(24, 264);
			this.labelLogo.Name = "labelLogo";
			this.labelLogo.Size = new System.Drawing.Size(72, 16);
			this.labelLogo.TabIndex = 21;
			this.labelLogo.Text = "#Logo";
			this.labelLogo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelLogo.Font = localFont;
			// 
			// buttonFileDialog
			// 
			this.buttonFileDialog.Location = new System.Drawing.Point(384, 264);
			this.buttonFileDialog.Name = "buttonFileDialog";
			this.buttonFileDialog.Size = new System.Drawing.Size(24, 24);
			this.buttonFileDialog.TabIndex = 111;
			this.buttonFileDialog.Text = "...";
			this.buttonFileDialog.Click += new System.EventHandler(this.buttonFileDialog_Click);
			this.buttonFileDialog.Font = localFont;
			// 
			// openFileDialogLogoPath
			// 
			this.openFileDialogLogoPath.Filter = "Bitmap|*.bmp|JPEG|*.jpg|PNG|*.png|All files|*.*";
			// 
			// textBoxFax
			// 
			this.textBoxFax.Location = new System.Drawing.Point(224, 208);
			this.textBoxFax.Name = "textBoxFax";
			this.textBoxFax.Size = new System.Drawing.Size(184, 20);
			this.textBoxFax.TabIndex = 108;
			this.textBoxFax.Text = "";
			this.textBoxFax.Font = localFont;
			// 
			// textBoxNote
			// 
			this.textBoxNote.Location = new System.Drawing.Point(112, 296);
			this.textBoxNote.Name = "textBoxNote";
			this.textBoxNote.Size = new System.Drawing.Size(296, 20);
			this.textBoxNote.TabIndex = 112;
			this.textBoxNote.Text = "";
			this.textBoxNote.Font = localFont;
			// 
			// labelNote
			// 
			this.labelNote.Location = new System.Drawing.Point(24, 296);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(72, 16);
			this.labelNote.TabIndex = 26;
			this.labelNote.Text = "#Note";
			this.labelNote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelNote.Font = localFont;
			// 
			// ctrlPrintSettings
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.AutoScrollMinSize = new System.Drawing.Size(0, 100);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.textBoxNote);
			this.Controls.Add(this.buttonFileDialog);
			this.Controls.Add(this.labelLogo);
			this.Controls.Add(this.textBoxLogo);
			this.Controls.Add(this.labelCity);
			this.Controls.Add(this.labelEMail);
			this.Controls.Add(this.labelFax);
			this.Controls.Add(this.labelPhone);
			this.Controls.Add(this.textBoxEMail);
			this.Controls.Add(this.textBoxPhone);
			this.Controls.Add(this.textBoxCountry);
			this.Controls.Add(this.textBoxCity);
			this.Controls.Add(this.textBoxZip);
			this.Controls.Add(this.labelCountry);
			this.Controls.Add(this.labelZip);
			this.Controls.Add(this.labelStreet);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.textBoxStreet);
			this.Controls.Add(this.textBoxCompany);
			this.Controls.Add(this.labelAddress);
			this.Controls.Add(this.labelUsername);
			this.Controls.Add(this.textBoxUsername);
			this.Controls.Add(this.textBoxFax);
			this.Name = "ctrlPrintSettings";
			this.Font = localFont;
			this.Size = new System.Drawing.Size(440, 360);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
