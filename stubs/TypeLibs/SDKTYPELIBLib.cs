// Stand-in for the host's COM type library SDKTYPELIBLib (the SDK manager's interop assembly).
// Written from the parts' calls: only the members they call or implement. Enum members: one value per
// meaning; every spelling that a file uses for that meaning is an alias with the same value.
using System;

namespace SDKTYPELIBLib
{
	public enum enumSDKAccessType
	{
		enumSDKAccessNone = -1, enumSDKAccessUnknown = -1,
		sdkAccessOffline = 0, enSDKAccessOfflineData = 0, SDKACCESS_OfflineOn = 0, SDKACCESS_OFFLINE = 0,
		enumSDKAccessTypeOffline = 0, SATOffline = 0, SDKACC_READ_OFFLINE = 0,
		sdkAccessOnline = 1, enSDKAccessOnlineData = 1, SDKACCESS_Online = 1, SDKACCESS_ONLINE = 1,
		enumSDKAccessTypeOnline = 1, SATOnline = 1, siOnline = 1, SDKACC_READ_ONLINE = 1,
		SDK_DDI = 2, ACT_LOCAL = 2, SDK_ACCESS_LOCAL = 2, DDSDK_STATIC_ACCESS = 2,
		ACCESS_TYPE_VARIABLE = 3, SDKAS_ACCESS_TYPE_VARIABLE = 3, SDK_READ = 3,
		enumSDKAccessWrite = 4,
		AccessTypeTxView = 5,
	}

	public enum enumSDKConnectionState
	{
		CONNECTION_SERVER_UNKNOWN = -1,
		SDK_DISCONNECTED = 0, SDK_BUSSTATE_DISCONNECTED = 0, CONNECTION_SERVER_OFFLINE = 0,
		SDK_CONNECTED = 1, csConnected = 1, enumCONNECTED = 1,
	}

	public enum enumSDKAsyncStatus
	{
		enumSDKAsyncStatus_SUCCESS = 0, SDK_ASYNC_SUCCESS = 0, SDK_ASYNCSTATUS_FINISHED = 0,
		enumSDKAsyncStatus_RECEIVE_FIRST_DATA = 1,
		enumSDKAsyncStatus_FAILURE = 2, SDK_ASYNC_SDK_GENERIC_ERROR = 2,
		SDK_ASYNC_DD_ERROR = 3,
		enumSDKAsyncStatusWorkerBusy = 4,
		enumSDKAsyncStatusCancelled = 5,
		enumSDKAsyncStatusProgramError = 6,
		enumSDKAsyncStatusProtocolNoResponse = 7,
		enumSDKAsyncStatusContextError = 8,
		enumSDKAsyncStatusException = 9,
	}

	public enum enumSDKQueryDisconnectResult
	{
		SDK_OK = 0, SDK_READY_TO_OFFLINE = 0, DISCONNECT_CONTINUE = 0, enumSDKQueryDisconnectResult_Continue = 0, SDKOCDR_OK = 0,
		SDK_COMMUNICATION_NOT_RELEASED = 1,
		Destroy = 2, enumSDKQueryDisconnectResult_Det = 2,
		SDKQDR_Disable = 4,
	}

	public enum enumSDKStdAttributeObserver
	{
		SDK_STD_ACTUAL_VALUE = 1, enumSDKStdAttributeObserverValue = 1, SDKObserverValue = 1, SDK_ON_STD_ATTRIBUTE_VALUE_CHANGE = 1,
		SDK_STDO_VALUE = 1, enumSDKStdAttrObsValue = 1, sdkObserverValue = 1, enumSDKObserverAttrValue = 1,
		SDKA_OBSERVE_VALUE = 1, StdAtrObsVALUE = 1, SDKSTDOBSERVER_OFFLINE = 1,
		SDK_STDATTROBSERVER_BIT_ENUM = 1, enCurrentValueState = 1,
		SDKObserverHandling = 2,
		StdAtrObsUNITS = 3, SDKA_OBSERVE_UNIT_REF = 3,
		enumSDKStdAttrObsEnumItems = 4,
		SDK_STDO_VALIDENUMLIST = 5,
		SDK_STDO_VALIDENUMLISTEX = 6,
		SDK_std_attrobs_menueitemsext = 7,
		sdkObserverAttributeStd = 8, AttributeObserverBranchContentPtr = 8, enSDKObserveMenuAppearance = 8,
		enumSDKObserverAttrAMXML = 8, SDKSTDOBSERVER_VALUE = 8,
		SDK_ATTR_SDK_OL_TRIGGER = 9,
		StdAtrObsPRINTFORMAT = 10, SDKA_OBSERVE_DISPLAY_FORMAT = 10,
		SDKObserverLabel = 11, SDK_STDO_LABELREFERENCE = 11, SDKA_OBSERVE_LABEL = 11,
		SDKA_OBSERVE_ENUM_ITEM_LABEL = 12,
		StdAtrObsVARTYPE = 13, enumSDKStdAttrObsType = 13, SDKA_OBSERVE_SHORT_VALUE_TYPE = 13,
		StdAtrObsVALIDITY = 14, SDKObserverValidity = 14, enumSDKStdAttrObsValidity = 14, enObserverVariableValidity = 14,
		SDKSTDOBSERVER_LOCERROR = 14,
		enIsVisible = 16, SDK_std_attrobs_validity = 16,
		enState = 17,
	}

	public enum enumSDKVariableType
	{
		enSDKTypeNone = 0, SDKVAR_SDKVAR_NONE = 0,
		enSDKTypeSInt16 = 2, SDKVAR_SDKVAR_INT16 = 2,
		enSDKTypeSInt32 = 3, SDKVAR_SDKVAR_INT32 = 3,
		enSDKTypeEnum = 11, SDKVAR_SDKVAR_ENUM = 11,
		enSDKTypeEnum8 = 12, SDKVAR_SDKVAR_ENUM_UINT8 = 12,
		enSDKTypeEnum16 = 13, SDKVAR_SDKVAR_ENUM_UINT16 = 13,
		enSDKTypeEnum32 = 14, SDKVAR_SDKVAR_ENUM_UINT32 = 14,
		SDKVAR_SDKVAR_INT8 = 1, SDKVAR_SDKVAR_UINT8 = 4, SDKVAR_SDKVAR_UINT16 = 5, SDKVAR_SDKVAR_UINT32 = 6,
		SDKVAR_SDKVAR_FLOAT = 7, SDKVAR_SDKVAR_STRING = 8, SDKVAR_SDKVAR_DATE = 9, SDKVAR_SDKVAR_PASSWORD = 10,
		SDKVAR_SDKVAR_ENUM_BITS = 15, SDKVAR_SDKVAR_ENUM_BITS_UINT8 = 16, SDKVAR_SDKVAR_ENUM_BITS_UINT16 = 17,
		SDKVAR_SDKVAR_ENUM_BITS_UINT32 = 18, SDKVAR_SDKVAR_IP4 = 19, SDKVAR_SDKVAR_INT64 = 20, SDKVAR_SDKVAR_UINT64 = 21,
		SDKVAR_SDKVAR_JAHR = 22, SDKVAR_SDKVAR_TAG = 23, // 24 to 26: raw integer codes without a name
		SDKVAR_SDKVAR_APPLICATION_PROCESS_TITLE = 27, SDKVAR_SDKVAR_APPLICATION_RELEASE_tr8n = 28, SDKVAR_SDKVAR_CHASSISTAG = 29,
		SDKVAR_SDKVAR_CHASSISVERBUNDTEXTTAG = 30, SDKVAR_SDKVAR_RELEASE_VALUE = 31, SDKVAR_SDKVAR_COMPILE_TIME = 32,
	}

	public enum enumSDKHandlingModifier
	{
		SDKHandlingModifierNone = 0,
	}

	public enum enumSDKPBProtocolType
	{
		normalReadOnly = 0,
		saveReadOnly = 1,
	}

	/// <summary>
	/// As in the other type-library stubs, these interfaces lack the COM import and GUID attributes
	/// of an interop assembly, so here they are ordinary .NET interfaces.
	/// </summary>
	public interface ISDKDDObjectID
	{
	}

	public interface ISDKObserverCallback
	{
		void Update(int lCookie, object varValue);
	}

	public interface ISDKObserver
	{
		int Attach(int lCookie, ISDKObserverCallback pCallback);
		void Enable(int hHandle);
		void Disable(int hHandle);
		void Detach(int hHandle);
	}

	public interface ISDKObjectObserver
	{
		ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver enAttribute);
	}

	public interface ISDKAsyncStatus
	{
		object WorkerData { get; set; }
		object Result { get; set; }
		object OwnerData { get; set; }
		string ErrorInformation { get; set; }
		enumSDKAsyncStatus Status { get; set; }
	}

	public interface ISDKHProtocol
	{
		int Command { get; set; }
		object RequestData { get; set; }
		object ReplyData { get; set; }
		int Status { get; set; }
		object ErrorCode { get; set; }
		int DeviceStatus { get; set; }
	}

	public interface ISDKPBProtocol
	{
		object RequestData { get; set; }
		object ReplyData { get; set; }
		int Status { get; set; }
		object ErrorCode { get; set; }
		int Slot { get; set; }
		int Index { get; set; }
		enumSDKPBProtocolType CommunicationType { get; set; }
	}

	public interface ISDKCommClient
	{
		void PrepareToReleaseCommServer();
		void OnExclusivePing(bool bAlive);
		void ReleaseCommServer();
	}

	public interface ISDKCommServer
	{
		void Attach(object pCommClient);
		void Detach();
		void AsynchronousTransaction(ISDKAsyncStatus pStatus, object pProtocol);
	}

	public interface ISDKDDInformation
	{
		string DataPath { get; }
		string LanguageIdentifier { get; }
	}

	public interface ISDKDDProcessing
	{
		void StartMenu(ISDKDDObjectID pMenu, ISDKAsyncStatus pStatus);
		void EnterMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, ISDKAsyncStatus pStatus);
		void ExecuteMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, object varValue, ISDKAsyncStatus pStatus);
		void ExitMenuObject(ISDKDDObjectID pMenu, ISDKDDObjectID pObject, ISDKAsyncStatus pStatus);
		void ExitMenu(ISDKDDObjectID pMenu, ISDKAsyncStatus pStatus);
	}

	public interface ISDKManager
	{
		ISDKDDProcessing DDProcessing { get; }
		ISDKDDInformation DDInformation { get; }
		void RequestModule(string bstrModuleName, ISDKAsyncStatus pStatus);
		void DestroyModule(string bstrModuleID);
		ISDKDDObjectID GetObjectID(enumSDKAccessType enAccess, string bstrObject);
		ISDKObjectObserver GetObjectObserver(ISDKDDObjectID pObjectID);
		ISDKCommServer CreateCommunicationObject();
	}

	public enum enumSDKMessageBoxTypes
	{
		msb_Manual = 0,
	}

	public enum enumSDKMessageBoxButtonGroup
	{
		msbGroupOkCancel = 1,
	}

	public enum enumSDKMessageBoxButton
	{
		msbOk = 1,
		msbCancel = 2,
		msbDefaultButton3 = 0x0200,
	}

	public interface ISDKUserInteraction
	{
		bool PrivateDialogEnabled();
		void ErrorMessage(string bstrTitle, string bstrMessage);
		enumSDKMessageBoxButton MessageBox(string moduleID, string bstrText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault);
	}

	public interface ISDKModule
	{
		void Initialize(string moduleID, int lFunctionId, string bstrInitialization, ISDKManager pSDKManager);
		enumSDKQueryDisconnectResult QueryDisconnect();
		void Disconnect();
		void OnConnectionStatusChange(string BusID, enumSDKConnectionState iStatus);
		void OnLanguageIDChange(string bstrNewLanguageID);
		enumSDKQueryDisconnectResult QueryDestroyModule(string moduleID);
		void LockGUI();
		void UnlockGUI();
		object GetPersistentData();
		void SetPersistentData(object varData);
		bool OnIdle(int lCount);
		bool OnPrint(ref object PrintData, int lType);
		object GetModuleKey();
		bool OnFdtPrint(ref string xmlDocument);
	}

	public interface ISDKLabelModuleCB
	{
		void Update(int lHandle, string bstrText);
		void ReleaseLabelModule();
	}

	public interface ISDKLabelModule
	{
		int Attach(ISDKLabelModuleCB pLabelModuleCB, string bstrModuleName);
		void Detach(int hModuleHandle);
		void StopObservation(int lObservationHandle);
		int StartLabelObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, int lHandle, out int lObservationHandle);
		int StartTooltipObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, int lHandle, out int lObservationHandle);
		int StartEnumItemObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, int iItemIndex, string bstrLanguageId, string bstrScope, int lHandle, out int lObservationHandle);
		int StartEnumListObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, int lHandle, out int lObservationHandle);
	}

	public interface ISDKLabelModule2 : ISDKLabelModule
	{
		int StartHelpTopicObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, int lHandle, out int lObservationHandle);
		int StartValidEnumListObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, bool bUseLegends, int lHandle, out int lObservationHandle);
		int StartHelpFileObservation(int hModuleHandle, string bstrLanguageId, int lHandle, out int lObservationHandle);
		int StartCurrentEnumItemObservation(int hModuleHandle, enumSDKAccessType enAccessType, string bstrParameter, string bstrLanguageId, string bstrScope, bool bUseLegends, int lHandle, out int lObservationHandle);
	}

	public interface ISDKResource
	{
		string GetLabelResource(int hModuleHandle, string bstrScope, string bstrParameter);
		string GetTooltipResource(int hModuleHandle, string bstrScope, string bstrParameter);
		string GetEnumItemResource(int hModuleHandle, string bstrScope, string bstrParameter, int iIndex);
		object GetMenuElements(int hModuleHandle, string bstrScope, string bstrMenuName);
		object GetRootMenus(int hModuleHandle, string bstrScope);
	}
}
