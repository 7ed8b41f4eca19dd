using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SDKTYPELIBLib;
using SDKSTRUCTURELib;
using CWGenericSDKModule;

namespace GenericParameterSelect
{
	/// <summary>
	/// structure module with component handling
	/// </summary>
	[ComVisible(false)]
	public class StructureModule : CWBaseAsyncStatus
	{
		/// <summary>
		/// user control control this object
		/// </summary>
		private UserControl _callBack;

		/// <summary>
		/// request handle
		/// </summary>
		private int _handle;

		protected delegate void delOnAsyncResult(int AsyncObjectID, Object Value, bool bSuccess);

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="callBack">user control control this object</param>
		/// <param name="handle"></param>
		public StructureModule(UserControl callBack, int handle)
			: base(0, null)
		{
			_callBack = callBack;
			_handle = handle;
		}

		/// <summary>
		/// release ressource
		/// </summary>
		public override void Release()
		{
			_callBack = null;
			base.Release();
		}

		/// <summary>
		/// get on async result handling thread safe calls for AsyncObjectID, Value, bSuccess
		/// </summary>
		/// <param name="AsyncObjectID"></param>
		/// <param name="Value"></param>
		/// <param name="bSuccess"></param>
		protected override void OnAsyncResult(int AsyncObjectID, Object Value, bool bSuccess)
		{
			if (_callBack.InvokeRequiredSafe())
			{
				_callBack.BeginInvoke(new delOnAsyncResult(_callBack.OnAsyncResult), new object[] { _handle, Value, bSuccess });
			}
			else
			{
				_callBack.OnAsyncResult(_handle, Value, bSuccess);
			}
		}
	}
}
