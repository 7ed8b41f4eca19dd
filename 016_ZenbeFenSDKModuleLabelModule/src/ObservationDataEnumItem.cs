using System;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Shows the text of one fixed enum ID, picking its context string from the valid item list.
	/// </summary>
	public class ObservationDataEnumItem : ObservationDataBase
	{
		public long EnumIndex
		{
			get
			{
				return _lItemIndex;
			}
		}

		private long _lItemIndex = 0;

		private const int _ciLabelRefHandle = 0;
		private string _strLastDDString = "";

		public ObservationDataEnumItem(string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage,  
			enumSDKAccessType enAccessType, long lEnumItemIndex, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{
         _lItemIndex = lEnumItemIndex;
		}

		protected override void OnInitialized()
		{
			UpdateData();
		}
		
		protected override void OnRelease()
		{}

		protected override void OnParamDataChange(IParamData pParamData)
		{
			UpdateData();
		}

		/// <summary>
		/// Pushes only if the list holds the fixed ID; otherwise the previous text stays shown.
		/// </summary>
		public override void Update(int hObserver, object varNewValue)
		{
			if (varNewValue is System.Array)
			{
				long lID;
				foreach (string strNextEnumItem in (System.Array)varNewValue)
				{
					lID = Convert.ToInt64(strNextEnumItem.Substring(0, strNextEnumItem.IndexOf(':', 0)));
					if (lID == _lItemIndex)
					{
						_strLastDDString = strNextEnumItem.Substring(strNextEnumItem.IndexOf(':', 0)+1);
						ModData.Callback.Update(HandleUpdate, ParameterData.GetEnumItem(_lItemIndex, _strLastDDString, false));
						break;
					}
				}
			}
		}

		private void UpdateData()
		{
			if (ParameterData != null)
			{
				if (ParameterData.IsEnumerationConditional())
				{
					// An empty string means no context has been received yet.
					if (_strLastDDString == "")
					{
						StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, _ciLabelRefHandle);
					}
					else
					{
						// Already has the necessary data:
						ModData.Callback.Update(HandleUpdate, ParameterData.GetEnumItem(_lItemIndex, _strLastDDString, false));
					}
				}
				else
				{
					// Label is constant for all contexts (DD strings):
					StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX);
					_strLastDDString = "";
					ModData.Callback.Update(HandleUpdate, ParameterData.GetEnumItem(_lItemIndex, _strLastDDString, false));
				}
			}
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
