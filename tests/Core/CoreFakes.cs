/*
 * Provides the fakes the core tests share. FakeHost answers RequestModule synchronously with
 * whatever LabelModule holds. Its object ids carry nothing but a name, and every observer lookup
 * for a name and attribute lands in its own keyed table, so Fire can push a value to whatever a
 * module attached there. LabelCB records each push a label module makes to its client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SDKTYPELIBLib;
using ZenbeFen.SDKModule.LabelModule;

namespace Tests.Core
{
	/// <summary>
	/// Test SDK manager for the core parts: its data path is TestData/Core, DD processing calls are
	/// logged, and attribute observers are kept per object name and attribute; Fire pushes a value
	/// to the enabled ones.
	/// </summary>
	class FakeHost : ISDKManager, ISDKDDInformation, ISDKDDProcessing
	{
		/// <summary>
		/// Tests that build their own data folders copy the schema file from here.
		/// </summary>
		public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Core");
		public string DataPath { get; set; } = Data;
		public string LanguageIdentifier => "en";
		public object LabelModule;
		public readonly List<string> Log = new List<string>();
		readonly Dictionary<string, Obs> _Observers = new Dictionary<string, Obs>();

		public static LabelModuleBase NewLabelModule(FakeHost host)
		{
			var lm = new LabelModuleBase();
			// Hands this host to the label module as its SDK manager, with an empty init string.
			lm.Initialize("LabelModule", 0, "", host);
			return lm;
		}

		public ISDKDDProcessing DDProcessing => this;
		public ISDKDDInformation DDInformation => this;
		public void RequestModule(string name, ISDKAsyncStatus st)
		{
			Log.Add("Request " + name);
			// Completes the request before returning, so the status holds the result and SUCCESS
			// at once. A null LabelModule is passed on as the result.
			st.Result = LabelModule;
			st.Status = enumSDKAsyncStatus.enumSDKAsyncStatus_SUCCESS;
		}
		public void DestroyModule(string id) { }
		public ISDKCommServer CreateCommunicationObject() => null;
		public ISDKDDObjectID GetObjectID(enumSDKAccessType access, string name) => new Id { Name = name };
		public ISDKObjectObserver GetObjectObserver(ISDKDDObjectID id) => new ObjObs { Host = this, Name = ((Id)id).Name };
		public void Fire(string name, enumSDKStdAttributeObserver attr, object value) => Observer(name, attr).Fire(value);
		Obs Observer(string name, enumSDKStdAttributeObserver attr)
		{
			// The key joins the object name and the attribute's numeric value. The same pair
			// always leads to the same Obs, whether it is reached through Fire or through an
			// ObjObs.
			string key = name + "/" + (int)attr;
			// Created on first use, so Fire on a pair nobody watches makes an empty observer and
			// calls nothing.
			if (!_Observers.ContainsKey(key)) _Observers[key] = new Obs();
			return _Observers[key];
		}

		/// <summary>
		/// Casts to the fake Id, so only ids made by GetObjectID may be passed in.
		/// </summary>
		static string N(ISDKDDObjectID id) => ((Id)id).Name;
		public void StartMenu(ISDKDDObjectID m, ISDKAsyncStatus st) => Log.Add("StartMenu " + N(m));
		public void EnterMenuObject(ISDKDDObjectID m, ISDKDDObjectID o, ISDKAsyncStatus st) => Log.Add("EnterMenuObject " + N(m) + " " + N(o));
		public void ExecuteMenuObject(ISDKDDObjectID m, ISDKDDObjectID o, object v, ISDKAsyncStatus st) => Log.Add("ExecuteMenuObject " + N(m) + " " + N(o) + " " + v);
		public void ExitMenuObject(ISDKDDObjectID m, ISDKDDObjectID o, ISDKAsyncStatus st) => Log.Add("ExitMenuObject " + N(m) + " " + N(o));
		public void ExitMenu(ISDKDDObjectID m, ISDKAsyncStatus st) => Log.Add("ExitMenu " + N(m));

		class Id : ISDKDDObjectID { public string Name; }
		class ObjObs : ISDKObjectObserver
		{
			public FakeHost Host; public string Name;
			public ISDKObserver GetStdAttributeObserver(enumSDKStdAttributeObserver attr) => Host.Observer(Name, attr);
		}
		class Obs : ISDKObserver
		{
			class Att { public int Cookie; public ISDKObserverCallback Cb; public bool On; }
			readonly Dictionary<int, Att> _Att = new Dictionary<int, Att>();
			int _Next;
			/// <summary>
			/// Handles start at 1 and grow by one with each attach. The caller's cookie is stored
			/// and handed back with every update, and a new attachment stays disabled until Enable
			/// is called.
			/// </summary>
			public int Attach(int cookie, ISDKObserverCallback cb) { _Att[++_Next] = new Att { Cookie = cookie, Cb = cb }; return _Next; }
			public void Enable(int h) => _Att[h].On = true;
			public void Disable(int h) => _Att[h].On = false;
			public void Detach(int h) => _Att.Remove(h);
			/// <summary>
			/// Iterates over a copy so that a callback may attach or detach during the push. Only
			/// enabled attachments are called.
			/// </summary>
			public void Fire(object v) { foreach (var a in new List<Att>(_Att.Values)) if (a.On) a.Cb.Update(a.Cookie, v); }
		}
	}

	/// <summary>Records the label module's pushes as "cookie:text".</summary>
	class LabelCB : ISDKLabelModuleCB
	{
		public readonly List<string> Got = new List<string>();
		public void Update(int cookie, string text) => Got.Add(cookie + ":" + text);
		public void ReleaseLabelModule() => Got.Add("release");
	}
}
