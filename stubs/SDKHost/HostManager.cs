// Stand-in for the SDK manager of the host (SDKTYPELIBLib's ISDKManager and the interfaces a module reaches
// through it): device information, menu writes, object ids and attribute observers over the Device,
// the label and structure modules, module destruction and the user's message boxes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SDKTYPELIBLib;

namespace SDKHost
{
	/// <summary>
	/// One manager per device. Observer updates and module answers are posted to the thread of
	/// Invoker (the host window) once its handle exists, otherwise they run on the calling thread.
	/// </summary>
	public partial class HostManager : ISDKManager, ISDKUserInteraction, ISDKDDInformation, ISDKDDProcessing
	{
		private readonly Device _Device;
		private readonly Dictionary<int, HostAttachment> _Attachments = new Dictionary<int, HostAttachment>();
		private readonly HashSet<string> _OpenMenus = new HashSet<string>();
		private int _LastHandle = 0;

		private ZenbeFen.SDKModule.LabelModule.LabelModuleBase _LabelModule;
		private SDKStructureModule.SDKStructure _StructureModule;

		/// <summary>Raised (on the UI thread) when a module asks the host to destroy a module.</summary>
		public event Action<string> ModuleDestroyRequested;

		public HostManager(Device device)
		{
			_Device = device;
			_Device.Changed += Device_Changed;
		}

		public Device Device { get { return _Device; } }
		public string Bus { get { return _Device.Bus; } }
		/// <summary>The connection state the modules hear (SDK_CONNECTED, or SDK_DISCONNECTED with --offline).</summary>
		public enumSDKConnectionState ConnectionState { get; set; } = enumSDKConnectionState.SDK_CONNECTED;
		public Control Invoker { get; set; }

		/// <summary>When false, message boxes are written to standard error instead of shown, and answered with MessageBoxAnswer.</summary>
		public bool ShowMessageBoxes { get; set; } = true;
		public enumSDKMessageBoxButton MessageBoxAnswer { get; set; } = enumSDKMessageBoxButton.msbOk;

		public void Post(Action action)
		{
			Control invoker = Invoker;
			if (invoker != null && invoker.IsHandleCreated && !invoker.IsDisposed)
				invoker.BeginInvoke(action);
			else
				action();
		}

		#region ISDKDDInformation
		public string DataPath { get { return _Device.Folder; } }
		public string LanguageIdentifier { get { return _Device.Language; } }
		#endregion

		#region ISDKManager
		public ISDKDDProcessing DDProcessing { get { return this; } }
		public ISDKDDInformation DDInformation { get { return this; } }

		/// <summary>
		/// Creates the module once, initialises it on this device and hands it back through the
		/// status: Result, then Status.
		/// </summary>
		public void RequestModule(string bstrModuleName, ISDKAsyncStatus pStatus)
		{
			Post(delegate
			{
				object module = null;
				try
				{
					module = GetModule(bstrModuleName);
				}
				catch (Exception exc)
				{
					pStatus.ErrorInformation = exc.Message;
				}
				if (module == null && string.IsNullOrEmpty(pStatus.ErrorInformation))
					pStatus.ErrorInformation = "the host has no module " + bstrModuleName;
				pStatus.Result = module;
				pStatus.Status = module != null ? enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS : enumSDKAsyncStatus.enumSDKAsyncStatus_FAILURE;
			});
		}

		private object GetModule(string name)
		{
			switch (name)
			{
				case "LabelModule":
					if (_LabelModule == null)
						_LabelModule = StartHelperModule(new ZenbeFen.SDKModule.LabelModule.LabelModuleBase(), name);
					return _LabelModule;
				case "StructureModule":
					if (_StructureModule == null)
						_StructureModule = StartHelperModule(new SDKStructureModule.SDKStructure(), name);
					return _StructureModule;
				default:
					return null;
			}
		}

		private T StartHelperModule<T>(T module, string name) where T : ISDKModule
		{
			module.OnLanguageIDChange(_Device.Language);
			module.OnConnectionStatusChange(Bus, ConnectionState);
			module.Initialize(name, 0, "", this);
			return module;
		}

		public void DestroyModule(string bstrModuleID)
		{
			Post(delegate
			{
				Action<string> handler = ModuleDestroyRequested;
				if (handler != null)
					handler(bstrModuleID);
			});
		}

		/// <summary>An id for a device variable or menu; null for names the device doesn't know.</summary>
		public ISDKDDObjectID GetObjectID(enumSDKAccessType enAccess, string bstrObject)
		{
			if (_Device.Has(bstrObject) || _Device.IsMenu(bstrObject))
				return new HostObjectID(enAccess, bstrObject);
			return null;
		}

		public ISDKObjectObserver GetObjectObserver(ISDKDDObjectID pObjectID)
		{
			HostObjectID id = pObjectID as HostObjectID;
			return id != null && _Device.Has(id.Name) ? new HostObjectObserver(this, id.Name) : null;
		}
		#endregion

		/// <summary>Disconnects the label and structure modules (when the last module window closes).</summary>
		public void Release()
		{
			foreach (ISDKModule module in new ISDKModule[] { _StructureModule, _LabelModule })
			{
				if (module != null && module.QueryDisconnect() == enumSDKQueryDisconnectResult.SDK_OK)
					module.Disconnect();
			}
			_StructureModule = null;
			_LabelModule = null;
		}

		#region ISDKDDProcessing
		public void StartMenu(ISDKDDObjectID pMenu, ISDKAsyncStatus pStatus)
		{
			lock (_OpenMenus)
				_OpenMenus.Add(((HostObjectID)pMenu).Name);
			Finish(pStatus, null);
		}

		public void EnterMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, ISDKAsyncStatus pStatus)
		{
			Finish(pStatus, MenuOpen(pMenu) ? null : "menu not started");
		}

		/// <summary>Writes the value to the device variable (a null menu writes it directly); its value observers hear the new value.</summary>
		public void ExecuteMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, object varValue, ISDKAsyncStatus pStatus)
		{
			string error = null;
			if (pMenu != null && !MenuOpen(pMenu))
				error = "menu not started";
			else
			{
				try
				{
					_Device.Set(((HostObjectID)pObject).Name, Device.ValueAttribute, varValue);
				}
				catch (Exception exc)
				{
					error = exc.Message;
				}
			}
			Finish(pStatus, error);
		}

		public void ExitMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, ISDKAsyncStatus pStatus)
		{
			Finish(pStatus, null);
		}

		public void ExitMenu(ISDKDDObjectID pMenu, ISDKAsyncStatus pStatus)
		{
			lock (_OpenMenus)
				_OpenMenus.Remove(((HostObjectID)pMenu).Name);
			Finish(pStatus, null);
		}

		private bool MenuOpen(ISDKDDObjectID pMenu)
		{
			lock (_OpenMenus)
				return _OpenMenus.Contains(((HostObjectID)pMenu).Name);
		}

		private static void Finish(ISDKAsyncStatus pStatus, string error)
		{
			if (error != null)
				Console.Error.WriteLine("SDKHost: " + error);
			if (pStatus != null)
			{
				pStatus.ErrorInformation = error ?? "";
				pStatus.Status = error == null ? enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS : enumSDKAsyncStatus.enumSDKAsyncStatus_FAILURE;
			}
		}
		#endregion

		#region ISDKUserInteraction
		public bool PrivateDialogEnabled()
		{
			return true;
		}

		public void ErrorMessage(string bstrTitle, string bstrMessage)
		{
			Console.Error.WriteLine("SDKHost: error message from " + bstrTitle + ": " + bstrMessage);
			if (ShowMessageBoxes)
				System.Windows.Forms.MessageBox.Show(bstrMessage, bstrTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public enumSDKMessageBoxButton MessageBox(string moduleID, string bstrText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault)
		{
			Console.Error.WriteLine("SDKHost: message box from " + moduleID + ": " + bstrText);
			if (!ShowMessageBoxes)
				return MessageBoxAnswer;
			MessageBoxButtons buttons = enButtons == enumSDKMessageBoxButtonGroup.msbGroupOkCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
			MessageBoxDefaultButton defaultButton = enDefault == enumSDKMessageBoxButton.msbDefaultButton3 ? MessageBoxDefaultButton.Button3 : MessageBoxDefaultButton.Button1;
			DialogResult result = System.Windows.Forms.MessageBox.Show(bstrText, moduleID, buttons, MessageBoxIcon.None, defaultButton);
			return result == DialogResult.Cancel ? enumSDKMessageBoxButton.msbCancel : enumSDKMessageBoxButton.msbOk;
		}
		#endregion

		#region observers
		internal int Attach(string name, int attribute, int cookie, ISDKObserverCallback callback)
		{
			lock (_Attachments)
			{
				int handle = ++_LastHandle;
				_Attachments[handle] = new HostAttachment { Name = name, Attribute = attribute, Cookie = cookie, Callback = callback };
				return handle;
			}
		}

		/// <summary>Enabling delivers the attribute's current value, when it has one.</summary>
		internal void Enable(int handle, bool enable)
		{
			HostAttachment attachment;
			lock (_Attachments)
			{
				if (!_Attachments.TryGetValue(handle, out attachment))
					return;
				attachment.Enabled = enable;
			}
			object value = _Device.Get(attachment.Name, attachment.Attribute);
			if (enable && value != null)
				Deliver(attachment, value);
		}

		internal void Detach(int handle)
		{
			lock (_Attachments)
				_Attachments.Remove(handle);
		}

		private void Device_Changed(string name, int attribute, object value)
		{
			List<HostAttachment> hit = new List<HostAttachment>();
			lock (_Attachments)
			{
				foreach (HostAttachment attachment in _Attachments.Values)
					if (attachment.Enabled && attachment.Name == name && attachment.Attribute == attribute)
						hit.Add(attachment);
			}
			foreach (HostAttachment attachment in hit)
				Deliver(attachment, value);
		}

		private void Deliver(HostAttachment attachment, object value)
		{
			Post(delegate
			{
				if (attachment.Enabled)
					attachment.Callback.Update(attachment.Cookie, value);
			});
		}
		#endregion
	}

	internal class HostAttachment
	{
		public string Name;
		public int Attribute;
		public int Cookie;
		public ISDKObserverCallback Callback;
		public volatile bool Enabled;
	}

	/// <summary>The id of a device variable or menu, as the access type asked for it.</summary>
	public class HostObjectID : ISDKDDObjectID
	{
		public HostObjectID(enumSDKAccessType access, string name)
		{
			Access = access;
			Name = name;
		}

		public enumSDKAccessType Access { get; private set; }
		public string Name { get; private set; }
	}

	public class HostObjectObserver : ISDKObjectObserver
	{
		private readonly HostManager _Manager;
		private readonly string _Name;

		public HostObjectObserver(HostManager manager, string name)
		{
			_Manager = manager;
			_Name = name;
		}

		public ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver enAttribute)
		{
			return new HostAttributeObserver(_Manager, _Name, (int)enAttribute);
		}
	}

	/// <summary>Observer of one attribute of one variable; Update(cookie, value) reaches the callback.</summary>
	public class HostAttributeObserver : ISDKObserver
	{
		private readonly HostManager _Manager;
		private readonly string _Name;
		private readonly int _Attribute;

		public HostAttributeObserver(HostManager manager, string name, int attribute)
		{
			_Manager = manager;
			_Name = name;
			_Attribute = attribute;
		}

		public int Attach(int lCookie, ISDKObserverCallback pCallback)
		{
			return _Manager.Attach(_Name, _Attribute, lCookie, pCallback);
		}

		public void Enable(int hHandle)
		{
			_Manager.Enable(hHandle, true);
		}

		public void Disable(int hHandle)
		{
			_Manager.Enable(hHandle, false);
		}

		public void Detach(int hHandle)
		{
			_Manager.Detach(hHandle);
		}
	}
}
