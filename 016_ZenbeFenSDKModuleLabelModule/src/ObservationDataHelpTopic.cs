using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Pushes the help anchor chosen by the module-wide anchors setting: none, the parameter ID, or
	/// its help topic.
	/// </summary>
	public class ObservationDataHelpTopic : ObservationDataBase
	{
		private IParamData _AnchorParamData;
		private IParamData _FRefParamData;

		private const string _cstrAnchorsNo = "NO";
		private const string _cstrAnchorsEqToID = "EQTOID";
		private const string _cstrAnchorsEqToHelpTopic = "EQTOHELPTOPIC";
		
		public ObservationDataHelpTopic(string bstrLanguageId, string bstrScope, string bstrParameter, string strCurrentLanguage, 
			enumSDKAccessType enAccessType, int lInHandle, int lOutHandle)
			:base(bstrLanguageId, bstrScope, bstrParameter, strCurrentLanguage, enAccessType, lInHandle, lOutHandle)
		{
		}

		protected override void OnInitialized()
		{
			// The anchors setting is stored as the label of a reserved module parameter.
			_AnchorParamData = GetParamData(LanguageId, "__LABEL_MODULE_PARAMETERS", "__LABEL_MODULE_PARAM_HELPFILE_ANCHORS");
			_FRefParamData = GetParamData(LanguageId, "__LABEL_MODULE_PARAMETERS", "__LABEL_MODULE_PARAM_HELPFILE_FREF");
			UpdateData();
		}

		internal override void OnLanguageChange(string strNewLangId)
		{
			base.OnLanguageChange (strNewLangId);
			// The parameter control seems to be notifified after us! -> Not in sync with active language!
			// Reseting the parameter data is therefore needed here:
			_AnchorParamData = GetParamData(LanguageId, "__LABEL_MODULE_PARAMETERS", "__LABEL_MODULE_PARAM_HELPFILE_ANCHORS");
			_FRefParamData = GetParamData(LanguageId, "__LABEL_MODULE_PARAMETERS", "__LABEL_MODULE_PARAM_HELPFILE_FREF");
			UpdateData();
		}

		private void UpdateData()
		{
			if (ParameterData != null)
			{
				string strResult = "";
            string strAnchor;
            // Which anchor should be chosen ?
				switch ((strAnchor = _AnchorParamData?.GetLabel(null)))
				{
					case _cstrAnchorsNo:		
						strResult = "";	
						break;
					case _cstrAnchorsEqToID:
						strResult = ParameterData.GetIdentifier();
						break;
					case _cstrAnchorsEqToHelpTopic:
						strResult = ParameterData.GetHelpTopic();		
						break;
					default:
						break;
				}
				ModData.Callback.Update(HandleUpdate, strResult);
			}
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
