using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// A null context string means none has been received yet; the empty string marks the constant
	/// case.
	/// </summary>
	public class ObservationDataLabel : ObservationDataBase
	{
		private const int _ciLabelRefHandle = 0;
		private string _strLastDDString = null;

		public ObservationDataLabel(string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage,  
			enumSDKAccessType enAccessType, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{}

		protected override void OnParamDataChange(IParamData pParamData)
		{
			UpdateData();
		}

		protected override void OnInitialized()
		{
			UpdateData();
		}

		private void UpdateData()
		{
			if (ParameterData != null)
			{
				if (ParameterData.IsLabelConditional())
				{
					if (_strLastDDString == null)
					{
						StartObservation(enumSDKStdAttributeObserver.SDK_STDO_LABELREFERENCE, _ciLabelRefHandle);
					}
					else
					{
						// Already has the necessary data:
						ModData.Callback.Update(HandleUpdate, ParameterData.GetLabel(_strLastDDString));
					}
				}
				else
				{
					// Label is constant for all contexts (DD strings):
					StopObservation(enumSDKStdAttributeObserver.SDK_STDO_LABELREFERENCE);
					_strLastDDString = "";
					ModData.Callback.Update(HandleUpdate, ParameterData.GetLabel(_strLastDDString));
				}
			}
		}

		public override void Update(int hObserver, object varNewValue)
		{
			// The cast throws if the observer delivers anything other than a string or null.
			_strLastDDString = (string)varNewValue;
			ModData.Callback.Update(HandleUpdate, ParameterData.GetLabel(_strLastDDString));
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
