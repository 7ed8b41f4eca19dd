using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace DiagControls
{
    /// <summary>
    /// Derives a connected flag from one parameter's value and visibility and reports it through
    /// delConnected.
    /// </summary>
    public class CConnectedObserver : CWGenericSDKModule.IXPObserverCallback
    {
        public delegate void delConnected(bool bConnected);

        private string _sParamId = null;

        protected bool _bFirstUpdateValue = true;
        private object _oLastValue = 0;

        protected bool _bFirstUpdateAvailable = true;
        protected bool _bLastAvailable = false;

        private CWGenericSDKModule.CWSingleObserver _ObserverValue = null;
        private CWGenericSDKModule.CWSingleObserver _ObserverAvailable = null;

        private CMessageData.enumParamDataType _eParameterType = CMessageData.enumParamDataType.BIT;
        private object _oParameterSubId = null;
        private bool _bParameterInvert = false;

        private delConnected _delConnected = null;

        private bool _bFirstUpdate = true;
        private bool _bConnected = false;

        /// <summary>
        /// eType selects how oSubId is compared: equality for ENUM, bit mask for BIT, regex pattern
        /// for STRING. bInvert flips the result.
        /// </summary>
        public CConnectedObserver(SDKTYPELIBLib.ISDKManager sdkManager, SDKTYPELIBLib.enumSDKAccessType eonOffline,
            string sParamId, CMessageData.enumParamDataType eType, object oSubId, bool bInvert, delConnected delCon)
        {
            _sParamId = sParamId;

            _eParameterType = eType;
            _oParameterSubId = oSubId;
            _bParameterInvert = bInvert;

            _delConnected = delCon;

            _ObserverValue = new CWGenericSDKModule.CWSingleObserver(eonOffline, sParamId, this, 0, new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.enCurrentValueState });
            _ObserverValue.Initialize(null, sdkManager, null, null);

            _ObserverAvailable = new CWGenericSDKModule.CWSingleObserver(eonOffline, sParamId, this, 0, new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.enIsVisible });
            _ObserverAvailable.Initialize(null, sdkManager, null, null);
        }

        public void Release()
        {
            if (_ObserverValue != null)
            {
                _ObserverValue.Release();
                _ObserverValue = null;
            }
            if (_ObserverAvailable != null)
            {
                _ObserverAvailable.Release();
                _ObserverAvailable = null;
            }
            _delConnected = null;
        }

        public bool HadUpdate
        {
            get { return ((_bLastAvailable) && (!_bFirstUpdateAvailable) && (!_bFirstUpdateValue)); }
        }

        public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            switch (enObserver)
            {
                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enCurrentValueState:
                    {
                        bool bConverted = false;
                        object oValue = 0;

                        try
                        {
                            if (newValue.GetType() == typeof(string))
                            {
                                oValue = newValue.ToString();
                            }
                            else
                            {
                                oValue = Convert.ToUInt32(newValue);
                            }
                            bConverted = true;
                        }
                        catch (Exception)
                        {
                        }

                        if (bConverted)
                        {
                            if ((oValue != _oLastValue) || _bFirstUpdateValue)
                            {
                                _oLastValue = oValue;
                                _bFirstUpdateValue = false;

                                if (HadUpdate)
                                {
                                    HandleUpdate(_oLastValue, _bLastAvailable);
                                }
                            }
                        }

                    } break;

                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enIsVisible:
                    {
                        bool bConverted = false;
                        bool bValue = false;

                        try
                        {
                            if ((newValue is short) || (newValue is int) || (newValue is sbyte))
                            {
                                int iValue = Convert.ToInt32(newValue);
                                bValue = (iValue != 0);
                            }
                            else
                            {
                                uint uiValue = Convert.ToUInt32(newValue);
                                bValue = (uiValue != 0);
                            }
                            bConverted = true;
                        }
                        catch (Exception)
                        {
                        }

                        // Once the parameter has been visible, a later "not visible" is ignored,
                        // so availability stays true.
                        if (!_bFirstUpdateAvailable && _bLastAvailable && !bValue)
                        {
                            bValue = true;
                        }

                        if (bConverted)
                        {
                            if ((bValue != _bLastAvailable) || _bFirstUpdateAvailable)
                            {
                                _bLastAvailable = bValue;
                                _bFirstUpdateAvailable = false;

                                if (!_bFirstUpdateValue)
                                {
                                    HandleUpdate(_oLastValue, _bLastAvailable);
                                }
                            }
                        }
                    } break;
            }
        }

        /// <summary>
        /// ENUM is connected when the value equals the sub id, e.g. 3 and 3. BIT is connected when
        /// any masked bit is set, e.g. 0x06 &amp; 0x04 gives 0x04. STRING searches the value text
        /// with the sub id as a case-insensitive regex. Conversion errors here are not caught, so
        /// they propagate out of OnUpdate.
        /// </summary>
        protected void HandleUpdate(object value, bool bAvailable)
        {
            bool bConnected = false;
            bool bOldAvailable = _bLastAvailable;
            _bLastAvailable = bAvailable;

            switch (_eParameterType)
            {
                case CMessageData.enumParamDataType.ENUM:
                    {
                        uint uiValue = Convert.ToUInt32(value);
                        bConnected = (uiValue == Convert.ToUInt32(_oParameterSubId));
                    } break;

                case CMessageData.enumParamDataType.BIT:
                    {
                        uint uiValue = Convert.ToUInt32(value);
                        bConnected = ((uiValue & Convert.ToUInt32(_oParameterSubId)) != 0);
                    } break;

                case CMessageData.enumParamDataType.STRING:
                    {
                        Regex rxStringCompare = new Regex(_oParameterSubId.ToString(), RegexOptions.IgnoreCase);

                        System.Text.RegularExpressions.Match match = rxStringCompare.Match(value.ToString());
                        bConnected = (match != Match.Empty);
                    } break;
            }

            // Inversion is applied before comparing with the stored state, so _bConnected holds
            // the inverted result.
            if (_bParameterInvert)
            {
                bConnected = !bConnected;
            }

            // The delegate fires on the first evaluation, and afterwards when the connected flag
            // or the availability changes.
            if ((bConnected != _bConnected) || (bOldAvailable != _bLastAvailable) || _bFirstUpdate)
            {
                _bFirstUpdate = false;
                _bConnected = bConnected;
                if (_delConnected != null)
                {
                    _delConnected(bConnected);
                }
            }
        }
    }

}
