using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Passes the raw value through as text, so it is built with a fixed scope and language and
	/// looks up no texts.
	/// </summary>
	public class ObservationDataShowValue : ObservationDataBase
	{
		private const int _ciValueHandle = 0;
		private string _strLastValue = null;

		public ObservationDataShowValue(string bstrParameter, 
												  enumSDKAccessType enAccessType, int lInHandle, int lOutHandle)
			:base("", "GLOBAL", bstrParameter, "en", enAccessType, lInHandle, lOutHandle)
		{
		}

		protected override void OnInitialized()
		{
         StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALUE, _ciValueHandle);
		}

		protected override void OnRelease()
		{
			StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALUE);
			_strLastValue = null;
		}

		/// <summary>
		/// Resends the last value so the user interface refreshes after a language change.
		/// </summary>
		internal override void OnLanguageChange(string strNewLangId)
		{
			if (_strLastValue != null)
			{
				ModData.Callback.Update(HandleUpdate, _strLastValue);
			}
		}

		public override void Update(int hObserver, object varNewValue)
		{
			_strLastValue = varNewValue.ToString();
			ModData.Callback.Update(HandleUpdate, _strLastValue);
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
