/*
 * Observes standard attributes of one parameter's SDK object and forwards each change to an
 * IXPObserverCallback together with the configured index. Attributes are kept in a Hashtable keyed
 * by attribute type. Initialize resolves the object observer from the manager, then attaches each
 * attribute by fetching its standard observer and attaching a shared CSDKObserverCallbackWrapper
 * around this instance, so SDK updates come back through Update. The attribute equal to
 * LabelObserverType is started on the label module instead when one exists, and its handle is kept
 * in a separate field. Release detaches everything and drops its references before the base
 * release.
 */
using System;
using System.Collections;
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
    /// <summary>
    /// This is a generic base class for single-attribute observers.
    /// </summary>
    public class CWSingleObserver : CWGenericObserver
    {
		/// <summary>
		/// Observer stays null until attached; Handle starts at -1 and then holds the handle
		/// returned by Attach.
		/// </summary>
		public class AttrObserverData
        {
			private ISDKObserver _Observer;
            private enumSDKStdAttributeObserver _enObserver;
			private int _iHandle;

            public ISDKObserver Observer
            {
                get { return _Observer; }
				set { _Observer = value; }

            }

			public enumSDKStdAttributeObserver ObserverType
            {
                get { return _enObserver; }
            }

			public int Handle
			{
				get { return _iHandle; }
				set { _iHandle = value; }
			}

			public AttrObserverData (enumSDKStdAttributeObserver enObserver)
			{
				_enObserver = enObserver;
				_Observer = null;
				_iHandle = -1;
			}
		}

		/// <summary>
		/// An attribute of this type is routed to the label module whenever one is available
		/// instead of the object observer.
		/// </summary>
		const enumSDKStdAttributeObserver LabelObserverType = (enumSDKStdAttributeObserver)31;

		string _ParameterName;
		enumSDKAccessType _enAccess;
		IXPObserverCallback _Callback;
		int _Index;
		ISDKObjectObserver _ObjectObserver;
		Hashtable _htAttrObservers;
		/// <summary>
		/// Handle of the label-module observation, -1 when none is running.
		/// </summary>
		int _LabelObservationHandle = -1;

		CSDKObserverCallbackWrapper _SDKObserverCallbackWrapper = null;

		//
		//	constructor for internal use
		//
		protected CWSingleObserver (enumSDKAccessType enAccess, string ParameterName, params enumSDKStdAttributeObserver[] listAttrObserver)
		{
			_ParameterName = ParameterName;
			_enAccess = enAccess;
			_Callback = null;
			_Index = -1;

			_htAttrObservers = new Hashtable ();

			//
			//	Add Attributes specified in the attribute array
			//
			foreach (enumSDKStdAttributeObserver anAttributeObserver in listAttrObserver)
				AddAttribute (anAttributeObserver);

			//
			// Initialize the callback interface
			//
			_SDKObserverCallbackWrapper = new CSDKObserverCallbackWrapper (null, this);
    	}

		/// <summary>
		/// default constructor for Public Extention
		/// </summary>
		public CWSingleObserver (enumSDKAccessType enAccess, string ParameterName, IXPObserverCallback pCallback, int index, params enumSDKStdAttributeObserver[] listAttrObserver)
		:base(pCallback)
		{
			_ParameterName = ParameterName;
			_enAccess = enAccess;
			_Callback = pCallback;
			_Index = index;

			_htAttrObservers = new Hashtable ();

			//
			//	Add Attributes specified in the attribute array
			//
			foreach (enumSDKStdAttributeObserver anAttributeObserver in listAttrObserver)
				AddAttribute (anAttributeObserver);

			
			//
			// Initialize the callback interface
			//
			_SDKObserverCallbackWrapper = new CSDKObserverCallbackWrapper (pCallback, this);
		}

		bool _bRequiredObserversAttached = false;
		public bool RequiredObserversAttached
		{
			get
			{
				return _bRequiredObserversAttached;
			}
		}

		/// <summary>
		/// Unlike the label-module version, this returns the attach result, so a new attribute that
		/// cannot attach yet returns false but stays in the table for Initialize.
		/// </summary>
		public bool AddAttribute (enumSDKStdAttributeObserver enObserver)
		{
			bool bResult = false;

			if (!_htAttrObservers.Contains (enObserver))
			{
				AttrObserverData data = new AttrObserverData (enObserver);
				_htAttrObservers.Add (enObserver, data);

				bResult = AttachAttribute (data);
			}
			return bResult;
		}

		public bool RemoveAttribute (enumSDKStdAttributeObserver enObserver)
		{
			bool bResult = false;

			if (_htAttrObservers.Contains (enObserver))
			{
				DetachAttribute ((AttrObserverData)_htAttrObservers[enObserver]);
				_htAttrObservers.Remove (enObserver);
				bResult = true;
			}
			return bResult;
		}

		/// <summary>
		/// Initialize the Observer...
		/// </summary>
		/// <param name="pManager">The ISDKManager ptr.</param> 
		/// <returns> True on success, False on failure.</returns>

		public override bool Initialize(IXPComponentManager pComponentManager, ISDKManager pManager, ISDKLabelModule pLabelModule, string strLangID)
		{
			bool bResult = base.Initialize (pComponentManager, pManager, pLabelModule, strLangID);
			if (bResult)
			{
				// The object id comes from access type and parameter name; when it is null,
				// _ObjectObserver keeps its previous value and non-label attributes cannot attach.
				ISDKDDObjectID objectID = pManager.GetObjectID (_enAccess, _ParameterName);

				if (objectID != null)
				{
					_ObjectObserver = pManager.GetObjectObserver (objectID);
					bResult = true;
				}

				// Starts true and becomes false on any failed attach of an entry whose Observer is
				// still null.
				_bRequiredObserversAttached = true;

				// attach observers
				Hashtable htObserversWork = (Hashtable)_htAttrObservers.Clone ();
				foreach (DictionaryEntry de in htObserversWork)
				{
					AttrObserverData data = (AttrObserverData)de.Value;
					if (data.Observer == null)
						if (!AttachAttribute (data))
							_bRequiredObserversAttached = false;
				}
			}

			return bResult;
		}

		/// <summary>
		/// A label attribute uses the label module when one exists, passing the attribute's integer
		/// value and writing the handle into _LabelObservationHandle; success is reported without
		/// checking a result. Without a label module it falls back to the object observer like any
		/// other attribute.
		/// </summary>
		private bool AttachAttribute (AttrObserverData obsData)
		{
			bool bReturn = false;

			//handle the Label observer which will not be turned on by the other STDObservers 
			if (obsData.ObserverType != LabelObserverType)
			{
				bReturn = AttachAttrObserverRoutine (obsData);
			}
			else //special procedure for Label Observation
			{
				if (SDKLabelModule != null)
				{
					SDKLabelModule.StartLabelObservation (
						LabelModuleHandle, _enAccess, _ParameterName,
						CurrentLanguage, "GLOBAL", (int)obsData.ObserverType, 
						out _LabelObservationHandle);
					bReturn = true;
				}
				else
				{
					bReturn = AttachAttrObserverRoutine (obsData);
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Needs a resolved object observer and an unattached entry. It attaches the shared
		/// wrapper, records observer and handle, and only then enables the handle; the attribute's
		/// integer value passed to Attach is what Update later casts back to
		/// enumSDKStdAttributeObserver.
		/// </summary>
		private bool AttachAttrObserverRoutine(AttrObserverData obsData)
		{
			bool bReturn = false;
			if (_ObjectObserver != null && obsData.Observer == null)
			{
				ISDKObserver obs = _ObjectObserver.GetStdAttributeObserver (obsData.ObserverType);

				if (obs != null)
				{
					int hHandle = obs.Attach ((int)obsData.ObserverType, (ISDKObserverCallback)_SDKObserverCallbackWrapper);

					obsData.Observer = obs;
					obsData.Handle = hHandle;

					obs.Enable (hHandle);
					bReturn = true;
				}
			}
			return bReturn;
		}

		private void DetachAttribute (AttrObserverData obsData)
		{
			// Mirrors AttachAttribute's routing: the object observer path serves non-label
			// attributes, and label ones only when no label module exists.
			if (obsData.ObserverType != LabelObserverType || SDKLabelModule == null)
			{
				if (obsData.Observer != null)
				{
					// Disabled before detached, the same order Release uses.
					obsData.Observer.Disable (obsData.Handle);
					obsData.Observer.Detach (obsData.Handle);
				}
			}
			else // special procedure for the label observer
			{
				if (SDKLabelModule != null)
				{
					SDKLabelModule.StopObservation (_LabelObservationHandle);
					_LabelObservationHandle = -1;
				}
			}
		}

		/// <summary>
		/// Ends our use of the Observer...
		/// </summary>
		public override void Release()
		{
			// Release must be the last call: the table is set to null, so AddAttribute,
			// RemoveAttribute or Initialize afterwards would throw NullReferenceException.
			if (_htAttrObservers != null)
			{
				foreach (DictionaryEntry kvObserver in _htAttrObservers)
				{
					AttrObserverData data = (AttrObserverData) kvObserver.Value;
					if (data.Observer != null)
					{
						data.Observer.Disable (data.Handle);
						data.Observer.Detach (data.Handle);
					}
				}
				_htAttrObservers.Clear ();
				_htAttrObservers = null;
			}
			// The label observation is not tracked in the table, so it is stopped here separately.
			if (SDKLabelModule != null && _LabelObservationHandle != -1)
			{
				SDKLabelModule.StopObservation (_LabelObservationHandle);
				_LabelObservationHandle = -1;
			}
			_ObjectObserver = null;

			_SDKObserverCallbackWrapper = null;

			base.Release ();
		}

		/// <summary>
		/// Propagate the language ID change...
		/// </summary>
		/// <param name="strLangID">The new Language ID</param> 
		public override void OnLanguageIDChange(string strLangID)
		{
			base.OnLanguageIDChange (strLangID);
			// Restarts only a live label observation, passing the new strLangID directly instead
			// of reading CurrentLanguage; object-observer attributes are left untouched.
			if (SDKLabelModule != null && _LabelObservationHandle > 0)
			{
				SDKLabelModule.StopObservation (_LabelObservationHandle);
				SDKLabelModule.StartLabelObservation (
					LabelModuleHandle, _enAccess, _ParameterName,
					strLangID, "GLOBAL", (int) LabelObserverType, 
					out _LabelObservationHandle);
			}
		}

	//
	//	Override the update routine...
	//	
		public override void Update(int hObserver, object varNewValue)
		{
			//
			//	Notify the generic callback to the module
			//
			if (_Callback != null)
			{
				// hObserver is cast straight to enumSDKStdAttributeObserver and sent with _Index.
				_Callback.OnUpdate (_Index, (enumSDKStdAttributeObserver)hObserver, varNewValue);
			}
		}
		public override void Update(int hObserver, string bstrCurrentLabel)
		{
			//
			//	Notify the generic callback to the module
			//
			if (_Callback != null)
			{
				// Label text arrives through this overload and is passed on as the object value.
				_Callback.OnUpdate (_Index, (enumSDKStdAttributeObserver)hObserver, bstrCurrentLabel);
			}
		}
    }
}
