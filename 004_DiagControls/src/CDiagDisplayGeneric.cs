using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CWGenericSDKModule ;
using SDKTYPELIBLib ;
using STDGUITYPELIBLib ;
using System.IO ;

namespace DiagControls
{
	/// <summary>
	/// Hosted panel that reads its init parameters, sets up the diagnostic control and registers
	/// itself with the component manager.
	/// </summary>
	[ComVisible(false)]
	public class CDiagDisplayGeneric : CWBaseSDKControl ,IXPComponent, ISTDGUIModuleLayout
	{
		private const int			  _ciStdGuiHorizontalSpace = 5;	

		private const int			  _ciStdGuiIconWidth    = 16;
		private const int			  _ciStdGuiWidthOffset  = 26 ;

		private const string		  _csInitAccess     = "Access";

		private const string          _csMyComponentId  = "CDiagDisplayGeneric";

		private string				  _sLangId;
		private enumSDKAccessType     _enInitAccess;

		private ISTDGUIModuleLayoutCB _LayoutCB;			

		private Size				  _InnerSize;

		private CLogger				  _log = new CLogger() ;
		private System.ComponentModel.Container components = null;

		private CDiagDisplayControl _CDiagDisplayControl;

		public CDiagDisplayGeneric()
		{
			InitializeComponent();
			_CDiagDisplayControl.OnInnerSizeChanged += new CDiagDisplayControl.InnerSizeChanged(InnerSizeChanged);
		}

		#region STDGUI Layout
	
		private void InnerSizeChanged(Size newSize)
		{
			_InnerSize = newSize;
			if (_LayoutCB != null) 
			{
				_LayoutCB.Layout();
			}
		}

		#endregion

		private void InitializeComponent()
		{
			this._CDiagDisplayControl = new DiagControls.CDiagDisplayControl();
			this.SuspendLayout();
			// _CDiagDisplayControl
			this._CDiagDisplayControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._CDiagDisplayControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._CDiagDisplayControl.Location = new System.Drawing.Point(0, 0);
			this._CDiagDisplayControl.Name = "_CDiagDisplayControl";
			this._CDiagDisplayControl.Size = new System.Drawing.Size(472, 96);
			this._CDiagDisplayControl.TabIndex = 0;
			// CDiagDisplayGeneric
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._CDiagDisplayControl});
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "CDiagDisplayGeneric";
			this.Size = new System.Drawing.Size(472, 160);
			this.ResumeLayout(false);

		}

		protected override void OnInitialized()
		{
			base.OnInitialized();

			bool  bRet = false ;

			// Defining language to use

			_sLangId = this.SDKDDInformation.LanguageIdentifier;
			_log.Add("Language id", _sLangId);

			// Defining access mode

			//	Initial parameter access
			if (this.GetInitParameter(_csInitAccess) != null)
			{
				// Only "1", "online" or "true" (case-insensitive for the words) select online
				// access. Any other value selects offline.
				if ( (this.GetInitParameter(_csInitAccess) == "1")  || 
					(this.GetInitParameter(_csInitAccess).ToLower() == "online") || 
					(this.GetInitParameter(_csInitAccess).ToLower() == "true") )
				{
					_enInitAccess = enumSDKAccessType.enumSDKAccessTypeOnline;
				}
				else
				{
					_enInitAccess = enumSDKAccessType.enumSDKAccessTypeOffline;
				}
			}
			else
			{
				//	Default access mode
				_enInitAccess = enumSDKAccessType.enumSDKAccessTypeOffline;
			}

			// Logging the chosen access
			_log.Add("OnOffline access", _enInitAccess);
			string sInitFilename    = this.GetInitParameter("Configuration") ;
			_log.Add("Config file init", sInitFilename) ;

			// Defaults apply only when the parameter is absent. Both file names are resolved
			// relative to the data path handed to Initialize.
			if (sInitFilename == null)
			{
				sInitFilename = "diagnostic.xml" ;
			}
			_log.Add("Config file used", sInitFilename) ;

			string sInitSchemaFilename    = this.GetInitParameter("ConfigurationSchema") ;
			_log.Add("Config schema init", sInitSchemaFilename) ;
			if (sInitSchemaFilename == null)
			{
				sInitSchemaFilename = "diagnostic_schema.xsd" ;
				_log.Add("Config schema used",sInitSchemaFilename) ;
			}
			// setting up the control

			bRet = _CDiagDisplayControl.Initialize (SDKManager, _enInitAccess, this.SDKDDInformation.DataPath + Path.DirectorySeparatorChar, 
				sInitFilename, sInitSchemaFilename, _sLangId, _log) ;

			// The log is written to disk only when setup fails. It is cleared either way, so later
			// entries start empty.
			if (!bRet)
			{
				// write log
				_log.Write();
			}

			// release unused log buffer

			_log.Clear();

			
			// Instanciation of the component
			ComponentManager.AddComponent(_csMyComponentId, (IXPComponent) this);
		}

		/// <summary>
		/// Unregisters first so the control is no longer reachable by id while it is released.
		/// </summary>
		protected override void OnRelease()
		{	
			base.ComponentManager.RemoveComponent(_csMyComponentId);
			_CDiagDisplayControl.Release(true);

			base.OnRelease();
		}

		#region IXPComponent Members	
		public void Release()
		{
		}

		public bool Initialize(IXPComponentManager pComponentManager, ISDKManager pManager, ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{	
			OnLanguageIDChange(strCurrentLanguage);

			return true;
		}
		public void OnLanguageIDChange(string strLanguageID)
		{
			_sLangId = strLanguageID;

			_CDiagDisplayControl.OnLanguageIdChanged(_sLangId) ;
		}
		#endregion

		protected override void OnConnectionStateChange(enumSDKConnectionState newstate)
		{
			_CDiagDisplayControl.OnConnectionStateChange(newstate);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region ISTGUIModuleLayout Members

		public void SetLayout(int nLenLabel, int nLenValue, int nLenUnit)
		{
			// Total width is label, value and unit widths plus the fixed offset. GetDimension
			// reverses this.
			this.Width = nLenLabel + nLenValue + nLenUnit + _ciStdGuiWidthOffset;
		}

		public void SetLayoutCallback(ISTDGUIModuleLayoutCB pModuleLayoutCB)
		{
			_LayoutCB = pModuleLayoutCB;
		}

		public void GetDimension(out int nLenLabel, out int nLenValue, out int nLenUnit, out int nHeight)
		{
			// Splits the remaining width between label and value and gives any odd pixel to the
			// value. For example, width 127 gives label 50 and value 51.
			int nWidth = _InnerSize.Width - _ciStdGuiWidthOffset;

			nLenLabel = (int)(nWidth/2);
			nLenValue = nWidth - (int)(nWidth/2);
			nLenUnit  = 0;
			nHeight   = _InnerSize.Height;
		}

		public void ReleaseLayout()
		{
			if (_LayoutCB != null)
			{
				_LayoutCB.ReleaseLayout();
				_LayoutCB = null;
			}
		}
		#endregion
	}
}
