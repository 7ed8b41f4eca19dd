using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Unlike the label class, this one uses an empty string, not null, to mean no context has been
	/// received yet.
	/// </summary>
	public class ObservationDataTooltip : ObservationDataBase
	{
		private const int _ciLabelRefHandle = 0;
		private string _strLastDDString = "";

		public ObservationDataTooltip(string bstrLanguageId, string bstrScope, string bstrParameter, 
			string strCurrentLanguage, enumSDKAccessType enAccessType, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{
		}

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
				if (ParameterData.IsToolTipConditional())
				{
					if (_strLastDDString == "")
					{
						StartObservation(enumSDKStdAttributeObserver.SDK_STDO_LABELREFERENCE, _ciLabelRefHandle);
					}
					else
					{
						// Already has the necessary data:
						ModData.Callback.Update(HandleUpdate, ParameterData.GetToolTip(_strLastDDString));
					}
				}
				else
				{
					// Tooltip is constant for all contexts (DD strings):
					StopObservation(enumSDKStdAttributeObserver.SDK_STDO_LABELREFERENCE);
					_strLastDDString = "";
					ModData.Callback.Update(HandleUpdate, ParameterData.GetToolTip(_strLastDDString));
				}
			}
		}

		public override void Update(int hObserver, object varNewValue)
		{
			_strLastDDString = (string)varNewValue;
			ModData.Callback.Update(HandleUpdate, ParameterData.GetToolTip(_strLastDDString));
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
