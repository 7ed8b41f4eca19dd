using System;
using System.Collections;
using SDKTYPELIBLib;

namespace ZenbeFen.SDKModule.LabelModule
{
    /// <summary>
    /// Answers synchronous resource queries using the localisation provider of the main module,
    /// trying the active language first and then English.
    /// </summary>
    public class SynchronousLabelModuleAccess : ISDKResource
    {
        private const string _cstrEmptyString = "";

        private LabelModuleBase _LabelModuleMain;

        public SynchronousLabelModuleAccess(LabelModuleBase pMainObject)
        {
            _LabelModuleMain = pMainObject;
        }

        /// <summary>
        /// Returns null when the main module or its provider is missing, or when neither language
        /// has data for the parameter; the module handle is not used.
        /// </summary>
        public string GetLabelResource(int hModuleHandle, string bstrScope, string bstrParameter)
        {
            string strLabel = null;
            if (_LabelModuleMain != null && _LabelModuleMain.DianavLoc != null)
            {
                IParamData pData = _LabelModuleMain.DianavLoc.GetParameterData(_LabelModuleMain.CurrentLanguage, bstrScope, bstrParameter);
                if (pData == null && _LabelModuleMain.CurrentLanguage != "en")
                {
                    // Fallback to English:
                    pData = _LabelModuleMain.DianavLoc.GetParameterData("en", bstrScope, bstrParameter);
                }

                if (pData != null)
                {
                    // The empty context string asks for the context-independent label, which the
                    // param data classes treat as their default entry.
                    strLabel = pData.GetLabel(_cstrEmptyString);
                }
            }

            return strLabel;
        }

        public string GetTooltipResource(int hModuleHandle, string bstrScope, string bstrParameter)
        {
            string strTooltip = null;
            if (_LabelModuleMain != null && _LabelModuleMain.DianavLoc != null)
            {
                IParamData pData = _LabelModuleMain.DianavLoc.GetParameterData(_LabelModuleMain.CurrentLanguage, bstrScope, bstrParameter);
                if (pData == null && _LabelModuleMain.CurrentLanguage != "en")
                {
                    // Fallback to English:
                    pData = _LabelModuleMain.DianavLoc.GetParameterData("en", bstrScope, bstrParameter);
                }
                if (pData != null)
                {
                    strTooltip = pData.GetToolTip(_cstrEmptyString);
                }
            }

            return strTooltip;
        }

        public string GetEnumItemResource(int hModuleHandle, string bstrScope, string bstrParameter, int iIndex)
        {
            string strEnumItem = null;
            if (_LabelModuleMain != null && _LabelModuleMain.DianavLoc != null)
            {
                IParamData pData = _LabelModuleMain.DianavLoc.GetParameterData(_LabelModuleMain.CurrentLanguage, bstrScope, bstrParameter);
                if (pData == null && _LabelModuleMain.CurrentLanguage != "en")
                {
                    // Fallback to English:
                    pData = _LabelModuleMain.DianavLoc.GetParameterData("en", bstrScope, bstrParameter);
                }
                if (pData != null)
                {
                    // The cast to uint keeps the bit pattern, so an index of -1 becomes 4294967295
                    // rather than a negative ID.
                    strEnumItem = pData.GetEnumItem(Convert.ToInt64((uint)iIndex), _cstrEmptyString, false);
                }
            }

            return strEnumItem;
        }

        /// <summary>
        /// Menus are not served by this module; both menu queries always return null.
        /// </summary>
        public object GetMenuElements(int hModuleHandle, string bstrScope, string bstrMenuName)
        {
            return null;
        }

        public object GetRootMenus(int hModuleHandle, string bstrScope)
        {
            return null;
        }
    }

    /// <summary>
    /// Texts are looked up per context string, so one parameter may carry different labels,
    /// tooltips and enum texts depending on the device context.
    /// </summary>
    public interface IParamData
    {
        bool IsLabelConditional();
        bool IsToolTipConditional();
        bool IsEnumerationConditional();
        void SetEnumerationConditional(bool isConditional);
        string GetIdentifier();
        string GetLabel(string strDDString);
        string GetToolTip(string strDDString);
        string GetHelpTopic();
        string GetEnumItem(long lID, string strDDString, bool bUseLegends);
        long[] GetEnumItemIndices();
    }

    public interface IParamDataProvider
    {
        IParamData GetParameterData(string bstrLanguageId, string bstrScope, string bstrParameter);
    }

    /// <summary>
    /// Pairs an observer with the handle it was registered under; Release sets the handle to -1 and
    /// drops the observer reference.
    /// </summary>
    public class SDKObserveData
    {
        public ISDKObserver Observer
        {
            get
            {
                return _Observer;
            }
        }

        public int ObserverHandle
        {
            get
            {
                return _iObserverHandle;
            }
        }

        private ISDKObserver _Observer;
        private int _iObserverHandle;

        public SDKObserveData(ISDKObserver pObserver, int hObserve)
        {
            _Observer = pObserver;
            _iObserverHandle = hObserve;
        }

        public void Release()
        {
            _Observer = null;
            _iObserverHandle = -1;
        }
    }

    /// <summary>
    /// Keeps one text per context string; the empty context string acts as the default entry.
    /// </summary>
    public class ParamDataComplex : ParamDataBase
    {
        private Hashtable _htLabels;
        private Hashtable _htTooltips;
        private bool _bIsEnumerationConditional = false;

        public ParamDataComplex(string strParamID) : base(strParamID)
        {
            _htLabels = new Hashtable();
            _htTooltips = new Hashtable();
        }

        /// <summary>
        /// The simple instance's texts become the default (empty context) entries, and enum items
        /// are copied in the simple instance's list order.
        /// </summary>
        public ParamDataComplex(ParamDataSimple pSimpleParam)
            : this(pSimpleParam.ParamID)
        {
            // Copy whatever we have in pSimpleParam to this instance:

            // Labels...
            if (pSimpleParam.Label != null)
            {
                _htLabels.Add("", pSimpleParam.Label);
            }

            // Tooltips...
            if (pSimpleParam.Tooltip != null)
            {
                _htTooltips.Add("", pSimpleParam.Tooltip);
            }
            AddHelpTopic(pSimpleParam.GetHelpTopic());

            // Enumeration items...
            if (pSimpleParam.EnumList != null && pSimpleParam.EnumList.Count > 0)
            {
                EnumData pEnumItem;
                foreach (long eiIndex in pSimpleParam.EnumList)
                {
                    if (pSimpleParam.EnumItems.Contains(eiIndex))
                    {
                        pEnumItem = pSimpleParam.EnumItems[eiIndex] as EnumData;
                        AddEnumItem(eiIndex, pEnumItem.Label, pEnumItem.DDString, pEnumItem.Legend);
                    }
                }
            }
        }

        public override void OnRelease()
        {
            _htLabels.Clear();
            _htLabels = null;
            _htTooltips.Clear();
            _htTooltips = null;
        }

        /// <summary>
        /// The first text added for a context wins; later additions for the same context are
        /// ignored.
        /// </summary>
        public override void AddLabel(string strLabel, string strDDString)
        {
            if (!_htLabels.Contains(strDDString))
            {
                _htLabels.Add(strDDString, strLabel);
            }
        }

        public override void AddTooltip(string strToolTip, string strDDString)
        {
            if (!_htTooltips.Contains(strDDString))
            {
                _htTooltips.Add(strDDString, strToolTip);
            }
        }

        /// <summary>
        /// A second add for an existing ID marks the whole enumeration conditional, even if it
        /// repeats the same context string. Each ID maps to a table of EnumData keyed by context
        /// string.
        /// </summary>
        public override void AddEnumItem(long lID, string strEnumLabel, string strDDString, string strLegend)
        {
            Hashtable htDDStrings;
            if (EnumItems.Contains(lID))
            {
                htDDStrings = EnumItems[lID] as Hashtable;
                _bIsEnumerationConditional = true;
            }
            else
            {
                htDDStrings = new Hashtable();
                EnumList.Add(lID);
                EnumItems.Add(lID, htDDStrings);
            }

            if (!htDDStrings.Contains(strDDString))
            {
                htDDStrings.Add(strDDString, new EnumData(lID, strEnumLabel, strDDString, strLegend));
            }
        }

        /// <summary>
        /// Conditional only with more than one entry; a single entry is used for every context.
        /// </summary>
        public override bool IsLabelConditional()
        {
            return (_htLabels.Count > 1);
        }

        public override bool IsToolTipConditional()
        {
            return (_htTooltips.Count > 1);
        }

        public override bool IsEnumerationConditional()
        {
            return _bIsEnumerationConditional;
        }

        public override void SetEnumerationConditional(bool isConditional)
        {
            _bIsEnumerationConditional = isConditional;
        }

        /// <summary>
        /// Order: exact context, then the default entry, then the only entry when there is just
        /// one, then the fallback object. Returns null if all of these fail.
        /// </summary>
        public override string GetLabel(string strDDString)
        {
            string strLabel = null;
            if (_htLabels.Contains(strDDString))
            {
                strLabel = _htLabels[strDDString] as string;
            }
            else if (_htLabels.Contains(String.Empty))
            {
                // Last chance!!!
                strLabel = _htLabels[String.Empty] as string;
            }
            else if (!IsLabelConditional())
            {
                // Pick the first one:
                IDictionaryEnumerator Enumerator = _htLabels.GetEnumerator();
                if (Enumerator.MoveNext())
                {
                    strLabel = Enumerator.Value as string;
                }
            }

            if (strLabel == null && FallbackParamData != null)
            {
                strLabel = FallbackParamData.GetLabel(strDDString);
            }

            return strLabel;
        }

        public override string GetToolTip(string strDDString)
        {
            string strToolTip = null;
            if (_htTooltips.Contains(strDDString))
            {
                strToolTip = _htTooltips[strDDString] as string;
            }
            else if (_htTooltips.Contains(String.Empty))
            {
                // Last chance!!!
                strToolTip = _htTooltips[String.Empty] as string;
            }
            else if (!IsToolTipConditional())
            {
                // Pick the first one:
                IDictionaryEnumerator Enumerator = _htTooltips.GetEnumerator();
                if (Enumerator.MoveNext())
                {
                    strToolTip = Enumerator.Value as string;
                }
            }

            if (strToolTip == null && FallbackParamData != null)
            {
                strToolTip = FallbackParamData.GetToolTip(strDDString);
            }
            return strToolTip;
        }

        /// <summary>
        /// Returns an empty string, not null, when the ID exists but neither the context nor the
        /// default entry matches; the fallback is asked only when the ID is unknown here.
        /// </summary>
        public override string GetEnumItem(long lID, string strDDString, bool bUseLegends)
        {
            string strEnum = String.Empty;
            if (EnumItems != null && EnumItems.Contains(lID))
            {
                Hashtable htDDStrings = EnumItems[lID] as Hashtable;
                EnumData pEnumItem = null;
                if (htDDStrings.Contains(strDDString))
                {
                    pEnumItem = htDDStrings[strDDString] as EnumData;
                }
                else if (htDDStrings.Contains(String.Empty))
                {
                    // Last chance!!!
                    pEnumItem = htDDStrings[String.Empty] as EnumData;
                }

                if (pEnumItem != null)
                {
                    strEnum = pEnumItem.Label;
                    if (bUseLegends && pEnumItem.Legend != null && pEnumItem.Legend.Length > 0)
                    {
                        // With legends on, the legend is put in front with one space, for example
                        // legend "A" and label "Off" give "A Off".
                        strEnum = pEnumItem.Legend + " " + strEnum;
                    }
                }
            }
            else if (FallbackParamData != null)
            {
                strEnum = FallbackParamData.GetEnumItem(lID, strDDString, bUseLegends);
            }

            return strEnum;
        }

    }

    /// <summary>
    /// Holds one label and one tooltip with no context distinction; the context string passed to
    /// the add methods is ignored.
    /// </summary>
    public class ParamDataSimple : ParamDataBase
    {
        private string _strLabel;
        private string _strToolTip;

        public string Label
        {
            get
            {
                return _strLabel;
            }
        }

        public string Tooltip
        {
            get
            {
                return _strToolTip;
            }
        }

        public ParamDataSimple(string strParamID) : base(strParamID)
        {
            // Nothing to do...
        }

        public override void AddLabel(string strLabel, string strDDString)
        {
            // Write only if not already set:
            if (_strLabel == null)
            {
                _strLabel = strLabel;
            }
        }

        public override void AddTooltip(string strToolTip, string strDDString)
        {
            // Write only if not already set:
            if (_strToolTip == null)
            {
                _strToolTip = strToolTip;
            }
        }

        public override void AddEnumItem(long lID, string strEnumLabel, string strDDString, string strLegend)
        {
            // Write only if not already set:
            if (!EnumItems.Contains(lID))
            {
                EnumList.Add(lID);
                EnumItems.Add(lID, new EnumData(lID, strEnumLabel, strDDString, strLegend));
            }
        }

        /// <summary>
        /// Reports conditional only through the fallback, and only while this object has no label
        /// of its own.
        /// </summary>
        public override bool IsLabelConditional()
        {
            bool bIsConditional = false;
            if (_strLabel == null && FallbackParamData != null)
            {
                bIsConditional = FallbackParamData.IsLabelConditional();
            }
            return bIsConditional;
        }

        public override bool IsToolTipConditional()
        {
            bool bIsConditional = false;
            if (_strToolTip == null && FallbackParamData != null)
            {
                bIsConditional = FallbackParamData.IsToolTipConditional();
            }
            return bIsConditional;
        }

        /// <summary>
        /// Always false, because each enum ID keeps a single entry here.
        /// </summary>
        public override bool IsEnumerationConditional()
        {
            return false;
        }

        public override void SetEnumerationConditional(bool isConditional)
        {
            // Nothing to do...
        }

        public override string GetLabel(string strDDString)
        {
            string strLabel = _strLabel;
            if (strLabel == null && FallbackParamData != null)
            {
                strLabel = FallbackParamData.GetLabel(strDDString);
            }
            return strLabel;
        }

        public override string GetToolTip(string strDDString)
        {
            string strToolTip = _strToolTip;
            if (strToolTip == null && FallbackParamData != null)
            {
                strToolTip = FallbackParamData.GetToolTip(strDDString);
            }
            return strToolTip;
        }
    }
} // namespace ZenbeFen.SDKModule.LabelModule
