using System;
using System.Collections;
using System.Windows.Forms;

namespace DiagControls
{
    /// <summary>
    /// Watches one parameter through three single observers (value, visibility, state). Value and
    /// availability are pushed to every attached message; state changes go only to the error
    /// delegate.
    /// </summary>
    public class CParameterObserver : CWGenericSDKModule.IXPObserverCallback
    {
        public delegate void delErrorStatus(string sParamId, bool bError);

        private enum enumSDKStatusValues
        {
            enSTATE_UNDEF = 0,
            enSTATE_ERROR = 1,
            enSTATE_TO_BE_WRITTEN = 2,
            enSTATE_DEFAULT = 3,
            enSTATE_VALID_OFFLINE = 4,
            enSTATE_VALID_DYN_START = 5,
            enSTATE_VALID_TOGGLE_1 = 6,
            enSTATE_VALID_TOGGLE_2 = 7,
            enSTATE_COM_ERROR = 8,
            enSTATE_COM_WARNING = 9,
        }

        private string _sParamId = null;

        protected ArrayList _alMessages = new ArrayList();

        protected bool _bFirstUpdateValue = true;
        private object _oLastValue = 0;

        protected bool _bFirstUpdateAvailable = true;
        protected bool _bLastAvailable = false;

        protected bool _bFirstUpdateStatus = true;
        protected bool _bLastStatusOkay = false;

        private CWGenericSDKModule.CWSingleObserver _ObserverValue = null;
        private CWGenericSDKModule.CWSingleObserver _ObserverAvailable = null;
        private CWGenericSDKModule.CWSingleObserver _ObserverStatus = null;

        private delErrorStatus _delErrorStatus = null;

        /// <summary>
        /// The message passed here becomes the first in the list; more messages join through
        /// AddMessage.
        /// </summary>
        public CParameterObserver(SDKTYPELIBLib.ISDKManager sdkManager, SDKTYPELIBLib.enumSDKAccessType eonOffline, string sParamId, CMessageData msg, delErrorStatus delErrStatus)
        {
            _sParamId = sParamId;
            _alMessages.Add(msg);
            _delErrorStatus = delErrStatus;

            _ObserverValue = new CWGenericSDKModule.CWSingleObserver(eonOffline, sParamId, this, 0, new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.enCurrentValueState });
            _ObserverValue.Initialize(null, sdkManager, null, null);

            _ObserverAvailable = new CWGenericSDKModule.CWSingleObserver(eonOffline, sParamId, this, 0, new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.enIsVisible });
            _ObserverAvailable.Initialize(null, sdkManager, null, null);

            _ObserverStatus = new CWGenericSDKModule.CWSingleObserver(eonOffline, sParamId, this, 0, new SDKTYPELIBLib.enumSDKStdAttributeObserver[] { SDKTYPELIBLib.enumSDKStdAttributeObserver.enState });
            _ObserverStatus.Initialize(null, sdkManager, null, null);
        }

        /// <summary>
        /// Releases the three observers and drops the delegate so no further error status is
        /// reported. Fields are nulled, so a second call does nothing more.
        /// </summary>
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
            if (_ObserverStatus != null)
            {
                _ObserverStatus.Release();
                _ObserverStatus = null;
            }

            _delErrorStatus = null;
        }

        /// <summary>
        /// A message added after the first value arrived is fed the cached value at once, so it
        /// does not wait for the next change.
        /// </summary>
        internal void AddMessage(CMessageData msg)
        {
            _alMessages.Add(msg);

            if (!_bFirstUpdateValue)
            {
                MessageUpdate(msg, _oLastValue, _bLastAvailable);
            }
        }

        /// <summary>
        /// True only once both a value and a visibility have been received and the parameter is
        /// visible.
        /// </summary>
        public bool HadUpdate
        {
            get { return ((_bLastAvailable) && (!_bFirstUpdateAvailable) && (!_bFirstUpdateValue)); }
        }

        public void OnUpdate(int iVariable, SDKTYPELIBLib.enumSDKStdAttributeObserver enObserver, object newValue)
        {
            bool bConverted = false;

            switch (enObserver)
            {
                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enCurrentValueState:
                    {
                        bConverted = false;
                        object oValue = 0;

                        try
                        {
                            // Strings are kept as text. Anything else must convert to uint,
                            // otherwise the exception is swallowed and the update is dropped.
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

                                // A value alone is not forwarded until visibility is known and
                                // true.
                                if (HadUpdate)
                                {
                                    foreach (CMessageData msg in _alMessages)
                                    {
                                        MessageUpdate(msg, _oLastValue, _bLastAvailable);
                                    }
                                }
                            }
                        }

                    } break;

                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enIsVisible:
                    {
                        bConverted = false;
                        bool bValue = false;

                        try
                        {
                            // Signed types go through Int32 so negative values don't throw in the
                            // uint conversion. Any nonzero value counts as visible.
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

                        // Once a parameter has been visible, a later "not visible" is ignored, so
                        // availability never returns to false.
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

                                // Visibility changes notify once a value has arrived.
                                if (!_bFirstUpdateValue)
                                {
                                    foreach (CMessageData msg in _alMessages)
                                    {
                                        MessageUpdate(msg, _oLastValue, _bLastAvailable);
                                    }
                                }
                            }
                        }
                    } break;

                case SDKTYPELIBLib.enumSDKStdAttributeObserver.enState:
                    {
                        bConverted = false;
                        bool bValue = false;

                        try
                        {
                            // Only UNDEF, ERROR, COM_ERROR and COM_WARNING count as not okay. For
                            // example, 2 (to be written) or 4 (valid offline) are okay.
                            if ((newValue is short) || (newValue is int) || (newValue is sbyte))
                            {
                                int iValue = Convert.ToInt32(newValue);
                                bValue = ((iValue != (int)enumSDKStatusValues.enSTATE_COM_ERROR) &&
                                    (iValue != (int)enumSDKStatusValues.enSTATE_COM_WARNING) &&
                                    (iValue != (int)enumSDKStatusValues.enSTATE_UNDEF) &&
                                    (iValue != (int)enumSDKStatusValues.enSTATE_ERROR));
                            }
                            else
                            {
                                uint uiValue = Convert.ToUInt32(newValue);
                                bValue = ((uiValue != (uint)enumSDKStatusValues.enSTATE_COM_ERROR) &&
                                    (uiValue != (uint)enumSDKStatusValues.enSTATE_COM_WARNING) &&
                                    (uiValue != (uint)enumSDKStatusValues.enSTATE_UNDEF) &&
                                    (uiValue != (uint)enumSDKStatusValues.enSTATE_ERROR));
                            }
                            bConverted = true;
                        }
                        catch (Exception)
                        {
                        }

                        if( bConverted )
                        {
                            // The delegate receives true for error. It is called on the first
                            // report and afterwards only when the okay state flips.
                            if ((bValue != _bLastStatusOkay) || _bFirstUpdateStatus)
                            {
                                _bLastStatusOkay = bValue;
                                _bFirstUpdateStatus = false;

                                if (_delErrorStatus != null)
                                {
                                    _delErrorStatus(_sParamId, !_bLastStatusOkay);
                                }
                            }
                        }
                    } break;
            }
        }

        /// <summary>
        /// Hook for subclasses to route the update to another handler of the message.
        /// </summary>
        protected virtual void MessageUpdate(CMessageData msg, object value, bool bAvailable)
        {
            msg.Update(value, bAvailable);
        }
    }

}
