using System;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
   /// <summary>
   /// Shows the enum text for the parameter's current value, looking up the context string of that
   /// value when the enumeration is conditional.
   /// </summary>
   public class ObservationDataCurrentEnumItem : ObservationDataBase
	{
		private const int _ciValueHandle = 0;
		private const int _ciLabelRefHandle = 1; 

		private bool _bUseLegends;

		/// <summary>
		/// Stays null until the first value arrives, so no text is pushed before a value is known.
		/// </summary>
		private object _lLastIndex = null;
		private Array _arLastValidItems = null;

		public ObservationDataCurrentEnumItem (string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage, 
			enumSDKAccessType enAccessType, bool bUseLegends, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{
			_bUseLegends = bUseLegends;
		}

		protected override void OnInitialized()
		{
			StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALUE, _ciValueHandle);
			UpdateData();
		}

		protected override void OnRelease()
		{
			StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALUE);
		}

		protected override void OnParamDataChange(IParamData pParamData)
		{
			UpdateData();
		}

		internal override void OnLanguageChange(string strNewLangId)
		{
			// This update is necessary here because the language model may receive the new language
			// after our(?) parameter control. From a technical point of view we are able to handle a
			// language change event like a new archive value:
			UpdateData();
		}

		public override void Update(int hObserver, object varNewValue)
		{
			if (hObserver == _ciValueHandle)
			{
				_lLastIndex = Convert.ToInt64(varNewValue);
				// Avoids label oscillation in control when archive access is active:
				if (ParameterData != null && (!ParameterData.IsEnumerationConditional() || _arLastValidItems != null))
				{
					ModData.Callback.Update(HandleUpdate, GetUpdateString());
				}
			}
			else if (hObserver == _ciLabelRefHandle)
			{
				_arLastValidItems = varNewValue as System.Array;
				if (ParameterData != null && _lLastIndex != null)
				{
					ModData.Callback.Update(HandleUpdate, GetUpdateString());
				}
			}
		}

		private void UpdateData()
		{
			if (ParameterData != null)
			{
				if (ParameterData.IsEnumerationConditional())
				{
					if (_arLastValidItems == null)
					{
						// Returns early because the text needs the item list; the list observer's
						// update pushes it later.
						StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, _ciLabelRefHandle);
						return;
					}
					else if (_lLastIndex != null)
					{
						// Already has the necessary data:
						ModData.Callback.Update(HandleUpdate, GetUpdateString());
					}
				}
				else
				{
					// Label is constant for all contexts (DD strings):
					StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX);
					_arLastValidItems = null;
					if (_lLastIndex != null)
					{
						ModData.Callback.Update(HandleUpdate, GetUpdateString());
					}
				}
			}
		}

		/// <summary>
		/// Items are "ID:context" strings, for example "5:ABC" gives ID 5 and context "ABC". If the
		/// value's ID is not in the list, the empty context is used. Any parse failure makes the
		/// result null.
		/// </summary>
		private string GetUpdateString()
		{
			string strValue = null;
			string strDDString = "";
			if (_lLastIndex != null)
			{
				try
				{
					// Found the required DD string:
					if (_arLastValidItems != null)
					{
						long lID;
						foreach (string strNextEnumItem in _arLastValidItems)
						{
							// HINT: DD format: ID:DDString
							lID = Convert.ToInt64(strNextEnumItem.Substring(0, strNextEnumItem.IndexOf(':', 0)));
							if (lID == Convert.ToInt64(_lLastIndex))
							{
								strDDString = strNextEnumItem.Substring(strNextEnumItem.IndexOf(':', 0)+1);
								break;
							}
						}
					}

					strValue = ParameterData.GetEnumItem(Convert.ToInt64(_lLastIndex), strDDString, _bUseLegends);
				}
				catch
				{}
			}

			return strValue;
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
