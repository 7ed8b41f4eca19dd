using System;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
   /// <summary>
   /// The extended list delivers "ID:context" strings; the older list delivers plain integer IDs,
   /// which get the default texts.
   /// </summary>
   public class ObservationDataValidEnumList : ObservationDataBase
	{
		private const int _ciLabelRefHandle = 0;
		private Array _arExtEnumItems = null;
		private bool _UseExtValidEnumItemsFlag = false;
		private bool _bUseLegends;
		
		public ObservationDataValidEnumList(string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage, 
			enumSDKAccessType enAccessType, bool bUseLegends, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{
			_bUseLegends = bUseLegends;
		}

		protected override void OnInitialized()
		{
			// Default:
			_UseExtValidEnumItemsFlag = true;

			// First try the new ArStdAttributeObserver:
			if (!StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, _ciLabelRefHandle))
			{
				// Not supported -> Use the old one:
				_UseExtValidEnumItemsFlag = false;
				StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLIST, _ciLabelRefHandle);
			}
		}

		protected override void OnRelease()
		{
			if (_UseExtValidEnumItemsFlag)
			{
            // Stop observing with the new ArStdAttributeObserver:
				StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX);
			}
			else
			{
            // Section stop observing with the old ArStdAttributeObserver:
				StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLIST);
			}
		}

		internal override void OnLanguageChange(string strNewLangId)
		{
			base.OnLanguageChange (strNewLangId);
			// This update is necessary here because the language model may receive the new language
			// after our(?) parameter control. From a technical point of view we are able to handle a
			// language change event like a new values from ArStdAttributeObserver:
			if (ParameterData != null && _arExtEnumItems != null)
			{
				ModData.Callback.Update(HandleUpdate, GetUpdateString());
			}
		}

		public override void Update(int hObserver, object varNewValue)
		{
			_arExtEnumItems = varNewValue as System.Array;

			if (ParameterData != null)
			{
				ModData.Callback.Update(HandleUpdate, GetUpdateString());
			}
		}

		private string GetUpdateString()
		{
			string strValue = "";

			if (_arExtEnumItems != null)
			{
				string strDDString;
				long lID = 0;
				if (_UseExtValidEnumItemsFlag)
				{
					foreach (string strNextEnumItem in _arExtEnumItems)
					{
						lID = Convert.ToInt64(strNextEnumItem.Substring(0, strNextEnumItem.IndexOf(':', 0)));
						strDDString = strNextEnumItem.Substring(strNextEnumItem.IndexOf(':', 0)+1);

						if (strValue.Length > 0)
						{
							strValue += "|";
						}
						strValue += lID.ToString() + "=" + ParameterData.GetEnumItem(lID, strDDString, _bUseLegends);
					}
				}
				else
				{
					// Each element is unboxed as int, so the older list must hold integers.
					foreach(int iID in _arExtEnumItems)
					{
						lID = iID;

						if (strValue.Length > 0)
						{
							strValue += "|";
						}
						strValue += lID.ToString() + "=" + ParameterData.GetEnumItem(lID, "", _bUseLegends);
					}
		      }
			}
			return strValue;
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
