/*
 * Keeps a set of label-module observations for one parameter, at most one per
 * enumLabelModuleObserverType, and relays their updates to an IXPLabelModuleObserverCallback
 * tagged with the variable id. Entries live in a Hashtable keyed by type, each holding the handle
 * of its running observation. Attaching starts the matching observation on the inherited
 * SDKLabelModule and stores the handle, and detaching stops it and resets the handle to 0. Types
 * that cannot attach yet are retried in Initialize. A language change restarts every observation,
 * and Release stops them all and empties the table before the base release.
 */
using System;
using System.Collections;
using SDKTYPELIBLib;

namespace CWGenericSDKModule
{
	public class CWLabelModuleObserver : CWGenericObserver
	{
		/// <summary>
		/// Fields are assigned before the list is built because AddLabelModuleObserver attaches at
		/// once and reads access type, parameter name and scope; a type repeated in the params list
		/// is added only once.
		/// </summary>
		public CWLabelModuleObserver (enumSDKAccessType enAccess, string scope, string ParameterName, IXPLabelModuleObserverCallback pCallback, int variableid, params enumLabelModuleObserverType[] listLabelModuleObserverType)
			:base(pCallback)
		{
			m_ParameterName = ParameterName;
			m_enAccess = enAccess;
			m_Callback = pCallback;
			m_VariableId = variableid;
			m_Scope = scope;

			m_LabelModuleObserverList = new Hashtable ();

			foreach (enumLabelModuleObserverType enObs in listLabelModuleObserverType)
				AddLabelModuleObserver (enObs);

		}

		System.Collections.Hashtable m_LabelModuleObserverList;
		string m_ParameterName = "";
		enumSDKAccessType m_enAccess = (enumSDKAccessType) (-1);
		IXPLabelModuleObserverCallback m_Callback = null;
		int m_VariableId = 0;
		/// <summary>
		/// Default for the scope argument of the start calls; the constructor always overwrites it.
		/// </summary>
		string m_Scope = "GLOBAL";

		/// <summary>
		/// Set by Initialize: true only when every entry without a live handle attached
		/// successfully.
		/// </summary>
		bool _bRequiredObserversAttached = false;
		public bool RequiredObserversAttached
		{
			get
			{
				return _bRequiredObserversAttached;
			}
		}

		/// <summary>
		/// Returns false only for a type already present; a new type returns true even if the
		/// attach fails, leaving Handle at -1 for Initialize to retry.
		/// </summary>
		public bool AddLabelModuleObserver (enumLabelModuleObserverType enObserver)
		{
			bool bResult = false;

			if (!m_LabelModuleObserverList.Contains(enObserver))
			{
				LabelModuleObserverData data = new LabelModuleObserverData (enObserver);
				m_LabelModuleObserverList.Add (enObserver, data);

				AttachLabelModuleObserver (data);
				bResult = true;
			}

			return bResult;
		}

		/// <summary>
		/// Stops the observation before dropping the entry; returns false when the type was never
		/// added.
		/// </summary>
		public bool RemoveLabelModuleObserver (enumLabelModuleObserverType enObserver)
		{
			bool bResult = false;

			if (m_LabelModuleObserverList.Contains(enObserver))
			{
				DetachLabelModuleObserver ((LabelModuleObserverData)m_LabelModuleObserverList[enObserver]);
				m_LabelModuleObserverList.Remove (enObserver);
				bResult = true;
			}

			return bResult;
		}

		/// <summary>
		/// Every case starts only when Handle is not positive, so a live observation is never
		/// started twice. Label uses the plain ISDKLabelModule and keeps whatever handle comes
		/// back; the other types need ISDKLabelModule2 and accept the handle only when the start
		/// call returns 0. The type's integer value is passed to the start call, and Update casts
		/// its hObserver argument back to this enum.
		/// </summary>
		private bool AttachLabelModuleObserver (LabelModuleObserverData obsData)
		{
			int hObserverHandle = 0;
			ISDKLabelModule2 lblModule2 = null;
			bool bResult = false;

			switch (obsData.ObserverType)
			{
				case enumLabelModuleObserverType.Label:
				{
					if (SDKLabelModule != null && obsData.Handle <= 0)
					{
						// The 0 passed here equals the integer value of
						// enumLabelModuleObserverType.Label.
						SDKLabelModule.StartLabelObservation (LabelModuleHandle, 
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							0, 
							out hObserverHandle);
						obsData.Handle = hObserverHandle;

						bResult = true;
					}
					break;
				}

				case enumLabelModuleObserverType.EnumItemList:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						int iResult = lblModule2.StartEnumListObservation (LabelModuleHandle, 
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							(int)obsData.ObserverType, 
							out hObserverHandle);

						// A non-zero result leaves Handle at -1 or 0, so this returns false and
						// Initialize can retry the entry later.
						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}

				case enumLabelModuleObserverType.ValidEnumItemList:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						int iResult = lblModule2.StartValidEnumListObservation (LabelModuleHandle, 
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							false,
							(int)obsData.ObserverType, 
							out hObserverHandle);

						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}

				case enumLabelModuleObserverType.Tooltip:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						int iResult = lblModule2.StartTooltipObservation (LabelModuleHandle, 
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							(int)obsData.ObserverType, 
							out hObserverHandle);

						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}

				case enumLabelModuleObserverType.HelpFile:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						// Help-file observation takes only the module handle, language and type;
						// parameter, access and scope are not passed.
						int iResult = lblModule2.StartHelpFileObservation (LabelModuleHandle, 
							CurrentLanguage, 
							(int)obsData.ObserverType, 
							out hObserverHandle);

						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}

				case enumLabelModuleObserverType.HelpTopic:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						int iResult = lblModule2.StartHelpTopicObservation (LabelModuleHandle,
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							(int)obsData.ObserverType, 
							out hObserverHandle);

						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}

				case enumLabelModuleObserverType.CurrentEnumItem:
				{
					lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle <= 0)
					{
						int iResult = lblModule2.StartCurrentEnumItemObservation (LabelModuleHandle,
							m_enAccess, 
							m_ParameterName, 
							CurrentLanguage, 
							m_Scope, 
							true,
							(int)obsData.ObserverType, 
							out hObserverHandle);

						if (iResult == 0)
						{
							obsData.Handle = hObserverHandle;
							bResult = true;
						}
					}
					break;
				}
			}

			return bResult;
		}

		/// <summary>
		/// Handle is reset to 0 after stopping, and non-positive handles are skipped, so a second
		/// detach issues no second stop.
		/// </summary>
		private void DetachLabelModuleObserver (LabelModuleObserverData obsData)
		{
			switch (obsData.ObserverType)
			{
				case enumLabelModuleObserverType.Label:
				{
					if (SDKLabelModule != null && obsData.Handle > 0)
					{
						SDKLabelModule.StopObservation (obsData.Handle);
						obsData.Handle = 0;
					}
					break;
				}

				// All types other than Label stop through ISDKLabelModule2; without that interface
				// the handle is left as it is.
				case enumLabelModuleObserverType.EnumItemList:
				case enumLabelModuleObserverType.ValidEnumItemList:
				case enumLabelModuleObserverType.Tooltip:
				case enumLabelModuleObserverType.HelpFile:
				case enumLabelModuleObserverType.HelpTopic:
				case enumLabelModuleObserverType.CurrentEnumItem:
				{
					ISDKLabelModule2 lblModule2 = SDKLabelModule as ISDKLabelModule2;
					if (lblModule2 != null && obsData.Handle > 0)
					{
						lblModule2.StopObservation (obsData.Handle);
						obsData.Handle = 0;
					}
					break;
				}
			}
		}

		public override bool Initialize (IXPComponentManager pComponentManager, ISDKManager pManager, ISDKLabelModule pLabelModule, string strLangID)
		{
			// Attaching is tried only when the base initialization returns true.
			bool bResult = base.Initialize (pComponentManager, pManager, pLabelModule, strLangID);
			if (bResult)
			{
				_bRequiredObserversAttached = true;
				// Hashtable.Clone is shallow, so the entries iterated are the stored objects and
				// handles set by attach land in the table.
				Hashtable htObservers = (Hashtable)m_LabelModuleObserverList.Clone ();

				foreach (DictionaryEntry kvObserver in htObservers)
				{
					LabelModuleObserverData data = (LabelModuleObserverData)kvObserver.Value;
					// Entries with Handle <= 0 (never attached, failed or detached) are attached;
					// any single failure makes RequiredObserversAttached false.
					if (data.Handle <= 0)
					{
						if (!AttachLabelModuleObserver (data))
							_bRequiredObserversAttached = false;
					}
				}
			}
			return bResult;
		}

		/// <summary>
		/// Each observation is stopped before the table is cleared; afterwards the table is empty,
		/// so a later Initialize attaches nothing.
		/// </summary>
		public override void Release ()
		{
			foreach (DictionaryEntry kvObserver in m_LabelModuleObserverList)
			{
				LabelModuleObserverData data = (LabelModuleObserverData)kvObserver.Value;
				DetachLabelModuleObserver (data);
			}

			m_LabelModuleObserverList.Clear ();

			base.Release ();
		}

		/// <summary>
		/// The base runs first, then each entry is stopped and restarted, and the restart reads
		/// CurrentLanguage; a restart that fails leaves Handle at 0 and is not retried here.
		/// </summary>
		public override void OnLanguageIDChange (string strLangID)
		{
			base.OnLanguageIDChange (strLangID);

			if (SDKLabelModule != null)
			{
				foreach (DictionaryEntry kvObserver in m_LabelModuleObserverList)
				{
					LabelModuleObserverData data = (LabelModuleObserverData)kvObserver.Value;

					DetachLabelModuleObserver (data);
					AttachLabelModuleObserver (data);
				}
			}
		}

		/// <summary>
		/// hObserver is cast straight to the enum, so a value of 3 arrives at the callback as
		/// Tooltip, paired with m_VariableId.
		/// </summary>
		public override void Update (int hObserver, object varNewValue)
		{
			if (m_Callback != null)
			{
				m_Callback.OnUpdate (m_VariableId, (enumLabelModuleObserverType)hObserver, varNewValue);
			}
		}
		/// <summary>
		/// Label text goes through the same object-typed OnUpdate as other values.
		/// </summary>
		public override void Update (int hObserver, string bstrCurrentLabel)
		{
			if (m_Callback != null)
			{
				m_Callback.OnUpdate (m_VariableId, (enumLabelModuleObserverType)hObserver, bstrCurrentLabel);
			}
		}

		/// <summary>
		/// Private classes to work with observers
		/// </summary>
		private class LabelModuleObserverData
		{
			private enumLabelModuleObserverType m_enObserver = enumLabelModuleObserverType.Label;
			/// <summary>
			/// -1 means never attached and detaching sets 0; attach treats both as not started.
			/// </summary>
			private int m_iHandle = -1;

			public LabelModuleObserverData (enumLabelModuleObserverType enObserver)
			{
				m_enObserver = enObserver;
			}

			public enumLabelModuleObserverType ObserverType
			{
				get { return m_enObserver; }
			}

			public int Handle
			{
				get { return m_iHandle; }
				set { m_iHandle = value; }
			}
		}
	}
}
