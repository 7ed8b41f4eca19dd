using System;
using System.Windows.Forms;

namespace CWGenericSDKModule
{

	// CWGenericObserver is an abstract class that has one abstract method, Update
	// deriving classes responsibilty is to override abstract methods as well as
	// to call Release to free up SDKLabelModule
	public abstract class CWGenericObserver : SDKTYPELIBLib.ISDKObserverCallback, SDKTYPELIBLib.ISDKLabelModuleCB, IXPComponent
	{
		private IXPComponentManager				_ComponentManager		=	null;
		private SDKTYPELIBLib.ISDKManager		_SDKManager				=	null;
		private SDKTYPELIBLib.ISDKLabelModule	_SDKLabelModule			=	null;
		private int								_LabelModuleHandle		=	-1;
		private string							_strCurrentLanguage;
		private	CSDKLabelModuleCBWrapper		_SDKLabelModuleCBWrapper=	null;

		public CWGenericObserver()
		{
			_SDKLabelModuleCBWrapper	= new CSDKLabelModuleCBWrapper(null, this);
		}

		public CWGenericObserver(Object ControlToInvoke)
		{
			_SDKLabelModuleCBWrapper	= new CSDKLabelModuleCBWrapper(ControlToInvoke, this);
		}

		public CWGenericObserver(Object ControlToInvoke, ZenbeFen.JobManager.clsJobManager JobManager):this(ControlToInvoke)
		{
			_SDKLabelModuleCBWrapper.JobManager	=	JobManager;
		}

		protected IXPComponentManager   ComponentManager
		{
			get
			{
				return _ComponentManager;
			}
		}

		protected SDKTYPELIBLib.ISDKManager SDKManager
		{
			get
			{
				return _SDKManager;
			}
		}

		protected SDKTYPELIBLib.ISDKLabelModule SDKLabelModule
		{
			get
			{
				return _SDKLabelModule;
			}
		}

		protected int LabelModuleHandle
		{
			get
			{
				return _LabelModuleHandle;
			}
		}

		protected string CurrentLanguage
		{
			get
			{
				return _strCurrentLanguage;
			}
		}

		// implement ISDKLabelModuleCB
		public void ReleaseLabelModule()
		{
			if (_LabelModuleHandle > 0)
			{
				_SDKLabelModule.Detach(_LabelModuleHandle);
			}
			_SDKLabelModule	=	null;
		}

		// default implementation of Update, so the deriving class doesn't need to implement
		// the method if not needed
		public virtual void Update(int hHandle, string bstrCurrentLabel)
		{
		}

		// implement update
		public abstract void Update(int hObserver, object varNewValue);

		// implement interface IXPComponent

		// must call this method before object can be used
		public virtual bool Initialize(IXPComponentManager pComponentManager, SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strCurrentLanguage)
		{
			_strCurrentLanguage	=	strCurrentLanguage;
			_ComponentManager		=	pComponentManager;
			_SDKManager				=	pManager;
			_SDKLabelModule			=	pLabelModule;
			if (_SDKLabelModule != null)
			{
				_LabelModuleHandle	=	_SDKLabelModule.Attach(_SDKLabelModuleCBWrapper, "CWGenericObserver");
			}
			return true;
		}

		// must call this method before the object is destroyed
		public virtual void Release()
		{
			if (_SDKLabelModule != null && _LabelModuleHandle > 0)
			{
				_SDKLabelModule.Detach(_LabelModuleHandle);
			}
			_SDKLabelModule	=	null;
			_SDKManager		=	null;
			_ComponentManager	=	null;
			_SDKLabelModuleCBWrapper	=	null;
		}

		// default implementation of handling language change
		public virtual void OnLanguageIDChange(string strLangID)
		{
			_strCurrentLanguage	=	strLangID;
		}

	}
	
}
