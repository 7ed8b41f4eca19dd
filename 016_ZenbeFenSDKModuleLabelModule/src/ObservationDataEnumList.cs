using System;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
   /// <summary>
   /// Builds an "ID=text" list joined by "|", for example "1=On|2=Off".
   /// </summary>
   public class ObservationDataEnumList : ObservationDataBase
	{
		private const int _ciLabelRefHandle = 0;
		private System.Array _arExtEnumItems = null;

		public ObservationDataEnumList (string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage, 
			enumSDKAccessType enAccessType, int lInHandle, int lOutHandle)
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

		protected override void OnRelease()
		{
		}

		private void UpdateData()
		{
			if (ParameterData != null)
			{
            if (ParameterData.IsEnumerationConditional())
            {
               if (_arExtEnumItems == null)
               {
                    StartObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX, _ciLabelRefHandle);
               }
               else
               {
                  // Already has the necessary data:
                  ModData.Callback.Update(HandleUpdate, GetUpdateString());
               }
            }
            else
            {
               // Label is constant for all contexts (DD strings):
               StopObservation(enumSDKStdAttributeObserver.SDK_STDO_VALIDENUMLISTEX);
               _arExtEnumItems = null;
               ModData.Callback.Update(HandleUpdate, GetUpdateString());
            }
			}
		}

		public override void Update(int hObserver, object varNewValue)
		{
			_arExtEnumItems = varNewValue as System.Array;
			ModData.Callback.Update(HandleUpdate, GetUpdateString());
		}

		private string GetUpdateString()
		{
			string strValue = "";
			string strDDString;
			long[] arEnumItems;
			long lID;

			// Without an observed list, all known IDs, including the fallback's, are listed with
			// their default texts.
			if (_arExtEnumItems == null)
			{
				arEnumItems = ParameterData.GetEnumItemIndices();
				if (arEnumItems != null)
				{
					foreach (long liItem in arEnumItems)
					{
						if (strValue.Length > 0)
						{
							strValue += "|";
						}
						strValue += liItem.ToString() + "=" + ParameterData.GetEnumItem(liItem, "", false);
					}
				}
			}
			else
			{
				foreach (string eiItem in _arExtEnumItems)
				{
					lID = Convert.ToInt64(eiItem.Substring(0, eiItem.IndexOf(':', 0)));
					strDDString = eiItem.Substring(eiItem.IndexOf(':', 0)+1);
					if (strValue.Length > 0)
					{
						strValue += "|";
					}
					strValue += lID.ToString() + "=" + ParameterData.GetEnumItem(lID, strDDString, false);
				}
			}

         return strValue;
		}
	}
}
