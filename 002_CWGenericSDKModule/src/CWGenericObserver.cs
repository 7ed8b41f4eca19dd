#region using

using SDKTYPELIBLib;

#endregion

namespace CWGenericSDKModule
{
	//! \brief Class CWGenericObserver;
    //! \el abstract class representing a generic SDKObserverCallback implementation.
    //! All observer callbacks should inherit from this Class.
    public abstract class CWGenericObserver: ISDKObserverCallback, ISDKLabelModuleCB, IXPComponent
    {
        #region variables
        private	IXPComponentManager		_ComponentManager = null;
        private	SDKTYPELIBLib.ISDKManager		_SDKManager = null;
        private	SDKTYPELIBLib.ISDKLabelModule	_SDKLabelModule = null;
		private int						_LabelModuleHandle = -1;		// handle used with the module
		private CSDKLabelModuleCBWrapper _SDKLabelModuleCBWrapper = null;   // callback wrapper of _SDKLabelModuleCBWrapper
		private string					_strCurrentLanguage;     // the one and only language of this component
		
		#endregion

		#region ISDKObserverCallback Member
		/// <summary>
		/// Called by the observer with the new value. Has to be implemented by derived classes.
		/// </summary>
		public abstract void Update(int hObserver, object varNewValue);
		#endregion

		#region properties
		/// <summary>
        /// Convenience Property to access the globally available ComponentManager object.
        /// </summary>
        protected	IXPComponentManager ComponentManager { get { return _ComponentManager; } }

        /// <summary>
        /// Convenience Property to access the globally available SDKManager object.
        /// </summary>
        protected	SDKTYPELIBLib.ISDKManager		SDKManager { get { return _SDKManager; } }

        /// <summary>
        /// Convenience Property to access the globally available LabelModule object.
        /// </summary>
        protected	SDKTYPELIBLib.ISDKLabelModule	SDKLabelModule { get { return _SDKLabelModule; } }

		/// <summary>
		/// Convenience property to access the handle from LabelModule::Attach()
		/// </summary>
		protected	int LabelModuleHandle{get {return _LabelModuleHandle;}}

		
		/// <summary>
		/// returns the user-defined language. (Is is the language passed to Initialize())
		/// </summary>
		protected	string CurrentLanguage {get { return _strCurrentLanguage;}}
		
		#endregion properties

		#region constructor and destructor
		/// <summary>
		/// Default Constructor.
		/// Will receive an empty SDKLabelModuleCBWrapper. Associated label messages will not
		/// be displayed
		/// </summary>
		public	CWGenericObserver()
		{
			_SDKLabelModuleCBWrapper = new CSDKLabelModuleCBWrapper(null, this);
		}

		/// <summary>
		/// Default Constructor.
		/// Will receive an empty SDKLabelModuleCBWrapper. Associated label messages will not
		/// be displayed in the control passed by ControlToInvoke.
		/// </summary>
		/// <param name="ControlToInvoke">where the labels are displayed</param>
		public	CWGenericObserver(object ControlToInvoke)
		{
			_SDKLabelModuleCBWrapper = new CSDKLabelModuleCBWrapper(ControlToInvoke, this);
		}
		#endregion

		#region IXPComponent Member

		public void ReleaseLabelModule()
		{
			if (_SDKLabelModule != null && _LabelModuleHandle > 0)
			{
				_SDKLabelModule.Detach(_LabelModuleHandle);
			}
			_SDKLabelModule = null;
		}


		//
		//! \brief Update() from class CSDKLabelCallback
		//! Overwrite this function in derived classes. Here all value updates are done  
		//
		public virtual void Update (int	hHandle, string	bstrCurrentLabel) 
		{
		}

		public virtual bool Initialize(IXPComponentManager pComponentManager, SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{
			_strCurrentLanguage = strCurrentLanguage;
			_ComponentManager = pComponentManager;
			_SDKManager = pManager;
			_SDKLabelModule = pLabelModule;
			if (_SDKLabelModule != null)
			{
				_LabelModuleHandle = 
					_SDKLabelModule.Attach(_SDKLabelModuleCBWrapper, "CWGenericObserver");
			}
			return true;
		}

		
		//
		//! \brief Destructor. Detaches from LabelObserver.
		public virtual void Release()
		{
			if (_SDKLabelModule != null && _LabelModuleHandle > 0)
			{
				_SDKLabelModule.Detach(_LabelModuleHandle);
			}
			_SDKLabelModule = null;
			_SDKManager = null;
			_ComponentManager = null;
			_SDKLabelModuleCBWrapper = null;
		}

		public virtual void OnLanguageIDChange(string strLangID)
		{
			_strCurrentLanguage = strLangID;
		}

		#endregion
	}
}
