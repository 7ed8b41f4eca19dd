using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using SDKTYPELIBLib;

using ZenbeFen.JobManager;

namespace DiagControls
{
	/// <summary> 
	/// Summary description for CDiagDisplayControl.
	/// </summary>
	public class CDiagDisplayControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Fallback language used by LangText when the requested language has no entry in a text.
		/// </summary>
		internal const string _csLangIdDefault = "en";
		/// <summary>
		/// Marks language ids inside a text, as in "|en|Ready|de|Bereit". A text with no separator
		/// at all is returned whole by LangText.
		/// </summary>
		internal const string _csLangIdSeparator = "|";
		/// <summary>
		/// Category observers share _htObservers with parameter observers, which are keyed by
		/// VarId. This prefix keeps a category id from colliding with a VarId of the same name.
		/// </summary>
		private const string _csCategoryIdPrefix = "__Category_Id_Prefix_";
		internal delegate void InnerSizeChanged(System.Drawing.Size	size);
		internal event InnerSizeChanged OnInnerSizeChanged;

		/// <summary>
		/// Lifecycle of the message job handling. Initial moves to Build on the first job, Build
		/// moves to Runs once every observer has delivered a value, and Released drops all later
		/// jobs.
		/// </summary>
		private enum enumState:int
		{
			enStateInitial = 0,
			enStateBuild,
			enStateRuns,
			enStateReleased
		};

		private bool				_bSDKConnected = true;
		private bool				_bParameterConnected = true;
		string						_sLangId = string.Empty;
		enumState					_enState = enumState.enStateInitial;
		clsJobManager				_JobManager = null;
		delAsyncJobExecute			_FdtJobExecuter = null;
		CDiagnosticData				_CDiagData = null;
		ArrayList					_alCategories = new ArrayList();
		Hashtable					_htCategories = new Hashtable();
		Hashtable					_htObservers = new Hashtable();
		CDiagCategoryControl		_CCatGood;
		CConnectedObserver			_connectedObserver = null;
		bool						_bGoodActive = true;
		bool						_bInitialized = false;
		ISDKManager					_SdkManager = null;
		enumSDKAccessType			_eOnOffline = enumSDKAccessType.siOnline;
		Hashtable					_htParameterStatusError = new Hashtable();

		#region ### Variablen / Verwalteter Code ###
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.Windows.Forms.Panel panelHead;
		private System.Windows.Forms.Label labelHead;

		private System.ComponentModel.Container components = null;
		#endregion

		#region ### Konstruktor, Destruktoren / Verwalteter Code ###
		public CDiagDisplayControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// The IsDisposed check keeps Release and the observer shutdown from running a second
			// time.
			if(disposing && !IsDisposed)
			{
				if(components != null)
				{
					components.Dispose();
					components = null;
				}
				Release(disposing);
			}

			base.Dispose( disposing );
		}
		#endregion

		#region ### Methoden (private, public) / Verwalteter Code ###
		internal void Release(bool disposing)
		{
			// Set first, so that jobs still queued in the job manager are ignored by
			// ExecuteJobMessageUpdate.
			_enState = enumState.enStateReleased;

			if(disposing)
			{
				StopObservers();

				if(_JobManager != null)
				{
					_JobManager = null;
				}

				if(_FdtJobExecuter != null)
				{
					_FdtJobExecuter = null;
				}

				if(_connectedObserver != null)
				{
					_connectedObserver.Release();
					_connectedObserver = null;
				}

				_htParameterStatusError.Clear();
			}

			_SdkManager = null;
		}

		public bool Initialize(SDKTYPELIBLib.ISDKManager sdkManager, SDKTYPELIBLib.enumSDKAccessType eonOffline, 
					string sPath, string sXmlConfigFileName, string sXmlConfigSchemaFileName, string sLangId, CLogger log)
		{
			bool bRetVal = false;
			CCategoryData catData;
			CDiagCategoryControl catControl;

			// Stored so that HandleConnectState can rebuild the observers after a reconnect.
			_SdkManager = sdkManager;
			_eOnOffline = eonOffline;
			_sLangId = sLangId;

			_CDiagData = new CDiagnosticData();

			// initialize the diagnostic data
			bRetVal = _CDiagData.Initialize(sPath, sXmlConfigFileName, sXmlConfigSchemaFileName, sLangId, log);

			// When the diagnostic data fails to load, nothing is built and the header keeps its
			// designer text.
			if(bRetVal)
			{
				_JobManager = new clsJobManager(false, -1, this.GetType(), this.ToString());
				_FdtJobExecuter = new delAsyncJobExecute(ExecuteCall);

				labelHead.ForeColor		= Color.FromArgb(_CDiagData.HeaderColorFG);
				labelHead.BackColor		= Color.FromArgb(_CDiagData.HeaderColorBG);
				panelHead.BackColor		= Color.FromArgb(_CDiagData.HeaderColorBG);

				// create the good category
				catData = _CDiagData.CategoryGood;
				catControl = new CDiagCategoryControl();
				catControl.Initialize(catData, sLangId);
				catControl.Visible = true;
				this.Controls.Add(catControl);

				catControl.OnCategoryMessageExpand += new CDiagCategoryControl.CategoryMessageExpand(CategoryMessageExpand);

				_CCatGood = catControl;

				// create the other categories
				foreach(CCategoryData data in _CDiagData.Categories)
				{
					catControl = new CDiagCategoryControl();
					catControl.Initialize(data, sLangId);
					catControl.Visible = false;
					this.Controls.Add(catControl);

					catControl.OnCategoryMessageExpand += new CDiagCategoryControl.CategoryMessageExpand(CategoryMessageExpand);

					_alCategories.Add(catControl);
					// Hashtable.Add throws on a duplicate key, so category ids in the setup must
					// be unique.
					_htCategories.Add(data.Id, catControl);
				}

				//Start the relevant observers
				StartObservers(sdkManager, eonOffline);

				// if a connection parameter was configured, create a connected observer
				if(_CDiagData.ConnectionStatusParameter)
				{
					_connectedObserver = new CConnectedObserver(sdkManager, eonOffline, _CDiagData.ConnectionStatusParameterVarId, 
												_CDiagData.ConnectionStatusParameterType, _CDiagData.ConnectionStatusParameterSubId, 
												_CDiagData.ConnectionStatusParameterInvert, new CConnectedObserver.delConnected(ParameterConnectionStatus));

				}

				// language texts are applied to controls
				LangTextUpdate();

				// position the inner controls
				MoveSubControls();
			}

			// CatGoodRuns and Running both stay false after a failed Initialize.
			_bInitialized = bRetVal;

			return bRetVal;
		}

		internal void OnLanguageIdChanged(string sLangId)
		{
			_sLangId = sLangId;
			LangTextUpdate();
			
			if(_CCatGood != null)
			{
				_CCatGood.OnLanguageIdChanged(sLangId);
			}

			if(_alCategories != null)
			{
				foreach(CDiagCategoryControl cat in _alCategories)
				{
					if(cat != null)
					{
						cat.OnLanguageIdChanged(sLangId);
					}
				}
			}

			// position the inner controls
			MoveSubControls();
		}

		/// <summary>
		/// Callback of the connected observer. The state before the change is captured so that
		/// HandleConnectState acts only on a real transition.
		/// </summary>
		private void ParameterConnectionStatus(bool bConnected)
		{
			bool bOld = ConnectState();
			_bParameterConnected = bConnected;
			HandleConnectState(bOld);
		}

		internal void OnConnectionStateChange(enumSDKConnectionState newstate)
		{
			bool bOld = ConnectState();
			_bSDKConnected = (newstate == enumSDKConnectionState.csConnected) ? true : false;
			HandleConnectState(bOld);
		}

		/// <summary>
		/// Collects the ids of parameters that report an error status. While
		/// MonitorStatusAttributes is set, any entry here makes ConnectState false.
		/// </summary>
		private void OnErrorStatus(string sParamId, bool bError)
		{
			bool bOld = ConnectState();

			if(bError)
			{
				if(!_htParameterStatusError.ContainsKey(sParamId))
				{
					_htParameterStatusError.Add(sParamId, null);
				}
			}
			else
			{
				if(_htParameterStatusError.ContainsKey(sParamId))
				{
					_htParameterStatusError.Remove(sParamId);
				}
			}

			HandleConnectState(bOld);
		}

		/// <summary>
		/// Only a change of ConnectState has an effect. On reconnect the observers are recreated,
		/// so the display waits for fresh values again. On loss every category is greyed.
		/// </summary>
		void HandleConnectState(bool bOld)
		{
			if(bOld != ConnectState())
			{
				bool bGrey = false;

				if(ConnectState())
				{
					StopObservers();
					StartObservers(_SdkManager, _eOnOffline);
				}
				else
				{
					// grey control
					bGrey = true;
				}

				foreach(CDiagCategoryControl catC in _alCategories)
				{
					catC.GreyControl = bGrey;
				}

				_CCatGood.GreyControl = bGrey;

				// position the inner controls
				MoveSubControls();
			}
		}

		/// <summary>
		/// Each condition counts only when its option is configured. With no option set, the
		/// control always counts as connected.
		/// </summary>
		public bool ConnectState()
		{
			return ((_CDiagData.SdkOnConnectionStausChange 	== false ||  _bSDKConnected) 
					&& (_CDiagData.ConnectionStatusParameter == false ||  _bParameterConnected)
					&& (_CDiagData.MonitorStatusAttributes 	== false ||  _htParameterStatusError.Count == 0))
					? true : false;
		}

		/// <summary>
		/// Lookup order: the requested language, then "en", then the text read from its start.
		/// </summary>
		internal static string LangText(string sText, string sLang)
		{
			string sRetVal = GetLangText(sText, sLang);

			if(sRetVal == string.Empty)
			{
				sRetVal = GetLangText(sText, CDiagDisplayControl._csLangIdDefault);

				if(sRetVal == string.Empty)
				{
					sRetVal = GetLangTextFrom(sText, 0);
				}
			}

			return sRetVal;
		}

		/// <summary>
		/// Falls back to the good category while the display is not running or no non-good message
		/// is active.
		/// </summary>
		public CCategoryData GetHighestActiveCategory()
		{
			CCategoryData ret = _CCatGood.CategoryData;

			if(CatGoodRuns)
			{
				CMessageData msg = GetHighestCategoryMessage();
				if(msg != null)
				{
					ret = msg.Category;
				}
			}

			return ret;
		}

		public bool CatGoodRuns
		{
			get
			{
				return (_bInitialized && _CCatGood != null && _CCatGood.Runs);
			}
		}

		public bool Running
		{
			get { return (_bInitialized && _enState == enumState.enStateRuns); }
		}

		public string LangId
		{
			get { return _sLangId; }
		}

		public string HeaderText
		{
			get { return _CDiagData.HeaderText; }
		}

		public bool StatusBackColorDefined
		{
			get { return _CDiagData.StatusBackColorDefined; }
		}

		public string StatusText
		{
			get { return _CDiagData.StatusText; }
		}

		public int StatusColorFG
		{
			get { return _CDiagData.StatusColorFG; }
		}

		public int StatusColorBG
		{
			get { return _CDiagData.StatusColorBG; }
		}

		/// <summary>
		/// Observer callbacks only queue jobs. The real work runs through ExecuteCall, in the order
		/// the job manager runs them.
		/// </summary>
		void CategoryMessageUpdateCall(CCategoryData cat, CMessageData msg, bool bActivated)
		{
			if(_JobManager != null)
			{
				_JobManager.QueueJob(new CJobMessageUpdate(_FdtJobExecuter, cat, msg, bActivated));
			}
		}

		void CategoryMessageExpand(CCategoryData cat, CMessageData msg, bool bExpand)
		{
			if(_JobManager != null)
			{
				_JobManager.QueueJob(new CJobMessageExpand(_FdtJobExecuter, cat, msg, bExpand));
			}
		}

		void MessageChangesCategory(CCategoryData cat, CMessageData msg)
		{
			if(_JobManager != null)
			{
				_JobManager.QueueJob(new CJobMessageChangesCategory(_FdtJobExecuter, cat, msg));
			}
		}

		void LangTextUpdate()
		{
			if(labelHead != null)
			{
				labelHead.Text = LangText(_CDiagData.HeaderText, _sLangId);
			}
		}

		/// <summary>
		/// The language id is wrapped in separators, so "en" matches "|en|" and not a longer id
		/// that starts with "en".
		/// </summary>
		static string GetLangText(string sText, string sLang)
		{
			string sRetVal = string.Empty;
			sLang = _csLangIdSeparator + sLang + _csLangIdSeparator;
			
			int idx = sText.IndexOf(sLang);

			if(idx >= 0)
			{
				sRetVal = GetLangTextFrom(sText, idx + sLang.Length);
			}

			return sRetVal;
		}

		/// <summary>
		/// The search for the end of the text starts one character past idx. When no further
		/// separator is found, the text runs to the end of sText.
		/// </summary>
		static string GetLangTextFrom(string sText, int idx)
		{
			bool bContinue = true;

			int endIdx = idx + _csLangIdSeparator.Length;	// 1 = Länge von _csLangIdSeparator

			while(bContinue && endIdx < sText.Length)
			{
				int endIdxNew = sText.IndexOf(_csLangIdSeparator, endIdx);

				if(endIdxNew < 0)
				{
					bContinue = false;
					endIdx = sText.Length;
				}
				else
				{
					endIdx = endIdxNew;
					if((endIdxNew + _csLangIdSeparator.Length) < sText.Length && sText.Substring(endIdxNew + _csLangIdSeparator.Length, _csLangIdSeparator.Length) == _csLangIdSeparator)
					{
						// an escaped (doubled) separator: search on past the pair
						endIdx += 2 * _csLangIdSeparator.Length;
					}
					else
					{
						bContinue = false;
					}
				}
			}

			if(bContinue)
			{
				endIdx = sText.Length;
			}

			string sRetVal = sText.Substring(idx, endIdx - idx);
			sRetVal = sRetVal.Replace(_csLangIdSeparator + _csLangIdSeparator, _csLangIdSeparator);
			
			return sRetVal;
		}

		/// <summary>
		/// Lower category index wins first when PriorityCategorized is set, then lower OrderId. A
		/// message tying with another active message still counts as highest, because only strictly
		/// lower values disqualify it.
		/// </summary>
		bool IsHighestMessage(CMessageData msg)
		{
			bool bRetVal = true;
			bool bPriCat = _CDiagData.PriorityCategorized;

			foreach(CMessageData forMsg in _CDiagData.Messages)
			{
				if(forMsg.Active)
				{
					if(!bPriCat && forMsg.OrderId < msg.OrderId 
						|| bPriCat && (forMsg.Category.Index < msg.Category.Index
						||			   forMsg.Category.Index == msg.Category.Index && forMsg.OrderId < msg.OrderId))
					{
						bRetVal = false;
						break;
					}
				}
			}

			return bRetVal;
		}

		/// <summary>
		/// Same ordering as IsHighestMessage, but messages of the good category are skipped.
		/// Returns null when no other message is active.
		/// </summary>
		CMessageData GetHighestCategoryMessage()
		{
			CMessageData ret = null;
			bool bPriCat = _CDiagData.PriorityCategorized;

			uint nIsHighestId = uint.MaxValue;
			int nIsHighestCatIndex = int.MaxValue;

			foreach(CMessageData msg in _CDiagData.Messages)
			{
				if(msg.Active)
				{
					if(!msg.Category.IsGood)
					{
						if(!bPriCat && msg.OrderId < nIsHighestId 
							|| bPriCat && (msg.Category.Index < nIsHighestCatIndex
										   ||msg.Category.Index == nIsHighestCatIndex && msg.OrderId < nIsHighestId))
						{
							nIsHighestId = msg.OrderId;
							nIsHighestCatIndex = msg.Category.Index;
							ret = msg;
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Unknown job types are ignored. The result is always true.
		/// </summary>
		bool ExecuteCall(clsAsyncJob job, bool bSynchronous)
		{
			if(job is CJobMessageUpdate)
			{
				CJobMessageUpdate jUpd = (CJobMessageUpdate)job;
				ExecuteJobMessageUpdate(jUpd.Message, jUpd.Activated);
			}
			else if(job is CJobMessageExpand)
			{
				CJobMessageExpand jMExp = (CJobMessageExpand)job;
				ExecuteJobMessageExpand(jMExp.Category, jMExp.Message, jMExp.Expand);
			}
			else if(job is CJobMessageChangesCategory)
			{
				CJobMessageChangesCategory jMChCat = (CJobMessageChangesCategory)job;
				ExecuteJobMessageChangesCategory(jMChCat.Category, jMChCat.Message);
			}
			return true;
		}


		void ExecuteJobMessageUpdate(CMessageData msg, bool bActivated)
		{
			if(_enState != enumState.enStateReleased)
			{
				CCategoryData cat = msg.Category;

			// The first job after Initialize or a reconnect starts the build phase.
			if(_enState == enumState.enStateInitial)
			{
				_enState = enumState.enStateBuild;
			}

			switch(_enState)
			{
			case enumState.enStateBuild:
				if(_CCatGood != null)
				{
					bool bDaten = true;

					// Categories start running only when every observer has had an update. Until
					// then partial values would show wrong messages.
					foreach(CParameterObserver obs in _htObservers.Values)
					{
						if(!obs.HadUpdate)
						{
							bDaten = false;
							break;
						}
					}

					if(bDaten)
					{
						// Each category is first collapsed message by message and then as a whole,
						// so the run starts with only the good category expanded.
						foreach(CDiagCategoryControl catControl in _alCategories)
						{
							catControl.Runs = true;

							foreach(CMessageData forMsg in _CDiagData.Messages)
							{
								if(forMsg.Category.Id == catControl.CategoryData.Id)
								{
									catControl.ExecuteExpand(forMsg, false);
								}
							}
							catControl.ExecuteExpand(null, false);
						}

						_CCatGood.Runs = true;
						_CCatGood.ExecuteExpand(null, true);
						_enState = enumState.enStateRuns;
					}
				}
				break;

			case enumState.enStateRuns:
				if(_CCatGood != null)
				{
					bool bRuns = true;

					// A running display drops back to not running when an observer has not had an
					// update, for example after its observers were recreated.
					foreach(CParameterObserver obs in _htObservers.Values)
					{
						if(!obs.HadUpdate)
						{
							bRuns = false;
							break;
						}
					}

					if(bRuns != _CCatGood.Runs)
					{
						foreach(CDiagCategoryControl catControl in _alCategories)
						{
							catControl.Runs = bRuns;
						}

						_CCatGood.Runs = bRuns;
					}
				}
				break;
			}


				if(bActivated)
				{
					if(_htCategories.Contains(cat.Id))
					{
						CDiagCategoryControl catControl = (CDiagCategoryControl)_htCategories[cat.Id];
						// Visibility and expansion change only when the category control reports a
						// change.
						if(catControl.CategoryMessageUpdate(msg, bActivated))
						{
							if(_bGoodActive)
							{
								_bGoodActive = false;
								_CCatGood.Visible = false;
							}

							foreach(CDiagCategoryControl ac in _alCategories)
							{
								ac.Visible = (ac.ShowInactive || ac.Active);
							}

							if(catControl.Active)
							{
								// expand the category itself
								CategoryMessageExpand(cat, (CMessageData)null, true);

								// if the message is the highest, expand it
								if(IsHighestMessage(msg))
								{
									CategoryMessageExpand(cat, msg, true);
								}
							}
						}
					}
				}
				else
				{
					if(_htCategories.Contains(cat.Id))
					{
						CDiagCategoryControl catControl = (CDiagCategoryControl)_htCategories[cat.Id];
						catControl.CategoryMessageUpdate(msg, bActivated);
					}

					// When no category is left active, the good category replaces all others.
					if(!_bGoodActive)
					{
						bool bMsgAct = false;
						foreach(CDiagCategoryControl ac in _alCategories)
						{
							if(ac.Active)
							{
								bMsgAct = true;
								break;
							}
						}

						if(!bMsgAct)
						{
							_bGoodActive = true;
							_CCatGood.Visible = true;

							foreach(CDiagCategoryControl ac in _alCategories)
							{
								ac.Visible = false;
							}
						}
						else
						{
							foreach(CDiagCategoryControl ac in _alCategories)
							{
								ac.Visible = (ac.ShowInactive || ac.Active);
							}
							
							// if the removed message was the highest, expand the next highest
							if(IsHighestMessage(msg))
							{
								CMessageData highMsg = GetHighestCategoryMessage();

								if(highMsg != null)
								{
									CategoryMessageExpand(highMsg.Category, (CMessageData)null, true);
									CategoryMessageExpand(highMsg.Category, highMsg, true);
								}
							}
						}
					}
				}

				// position the inner controls
				MoveSubControls();
			}
		}

		void ExecuteJobMessageExpand(CCategoryData cat, CMessageData msg, bool bExpand)
		{
			if(_htCategories.Contains(cat.Id))
			{
				CDiagCategoryControl catControl = (CDiagCategoryControl)_htCategories[cat.Id];
				if(catControl.ExecuteExpand(msg, bExpand))
				{
					// position the inner controls
					MoveSubControls();
				}
			}
		}

		/// <summary>
		/// Order matters here. The message is collapsed and deactivated while it still belongs to
		/// its old category, so the old control lets it go. Then it is moved, and its former active
		/// and expanded states are restored under the new category.
		/// </summary>
		void ExecuteJobMessageChangesCategory(CCategoryData cat, CMessageData msg)
		{
			bool bExpanded = msg.Expanded;
			bool bActive = msg.Active;

			// expanded -> false
			ExecuteJobMessageExpand(msg.Category, msg, false);

			// not active -> false
			ExecuteJobMessageUpdate(msg, false);

			// change the category
			msg.Category = cat;

			// active -> true
			if(bActive)
			{
				ExecuteJobMessageUpdate(msg, true);
			}

			// expanded -> true
			if(bExpanded)
			{
				ExecuteJobMessageExpand(msg.Category, msg, true);
			}
		}

		/// <summary>
		/// Stacks the visible set of category controls under the header and sizes the control to
		/// fit. Example: a 96 px header and two categories of 40 px give a height of 176.
		/// </summary>
		void MoveSubControls()
		{
			SuspendLayout();

			int nWidth = Width;
			int nMaxHeight = panelHead.Height;

			if(_bGoodActive)
			{
				if(_CCatGood != null)
				{
					_CCatGood.Size = new Size(nWidth, _CCatGood.Height);
					_CCatGood.Location = new Point(0, nMaxHeight);
					nMaxHeight += _CCatGood.Height;
				}
			}
			else
			{
				foreach(CDiagCategoryControl catControl in _alCategories)
				{
					catControl.Size = new Size(nWidth, catControl.Height);
					catControl.Location = new Point(0, nMaxHeight);
					if(catControl.ShowInactive || catControl.Active) nMaxHeight += catControl.Height;
				}
			}

			Height = nMaxHeight;

			ResumeLayout();

			// Raised after ResumeLayout, so listeners see the final size.
			if(OnInnerSizeChanged != null)
			{
				OnInnerSizeChanged(new Size(nWidth, nMaxHeight));
			}
		}

		void StartObservers(ISDKManager obsInterface, enumSDKAccessType eonOffline)
		{
			CCategoryData[] cats = _CDiagData.Categories;

			// for all categories register on the message update
			foreach(CCategoryData cat in cats)
			{
				cat.OnCategoryMessageUpdate += new CCategoryData.CategoryMessageUpdate(CategoryMessageUpdateCall);
				cat.OnMessageChangesCategory+= new CCategoryData.MessageChangesCategory(MessageChangesCategory);
			}

			_CCatGood.CategoryData.OnCategoryMessageUpdate += new CCategoryData.CategoryMessageUpdate(CategoryMessageUpdateCall);
			_CCatGood.CategoryData.OnMessageChangesCategory+= new CCategoryData.MessageChangesCategory(MessageChangesCategory);

			CMessageData[] msgs = _CDiagData.Messages;

			foreach(CMessageData msg in msgs)
			{
				// One observer serves all messages that share a VarId.
				if(_htObservers.Contains(msg.VarId))
				{
					(_htObservers[msg.VarId] as CParameterObserver).AddMessage(msg);
				}
				else
				{
					CParameterObserver obs = new CParameterObserver(obsInterface, eonOffline, msg.VarId, 
																	msg, new CParameterObserver.delErrorStatus(OnErrorStatus));
					_htObservers.Add(msg.VarId, obs);
				}

				if(msg.CategoryId != null && msg.CategoryId != string.Empty)
				{
					if(_htObservers.Contains(_csCategoryIdPrefix + msg.CategoryId))
					{
						(_htObservers[_csCategoryIdPrefix + msg.CategoryId] as CParameterObserver).AddMessage(msg);
					}
					else
					{
						// create an observer
						CCategoryObserver obs = new CCategoryObserver(obsInterface, eonOffline, msg.CategoryId, 
																		msg, new CParameterObserver.delErrorStatus(OnErrorStatus));

						_htObservers.Add(_csCategoryIdPrefix + msg.CategoryId, obs);
					}
				}
			}
		}

		/// <summary>
		/// Handlers are removed as well, so that StartObservers after a reconnect does not register
		/// them a second time.
		/// </summary>
		void StopObservers()
		{
			// stop updates
			if(_htObservers != null)
			{
				foreach(CParameterObserver obs in _htObservers.Values)
				{
					obs.Release();
				}

				_htObservers.Clear();
				// A new table is used, so enumerations over the old one are not affected.
				_htObservers = new Hashtable();
			}

			// for all categories unregister from the message update
			if(_CDiagData != null)
			{
				CCategoryData[] cats = _CDiagData.Categories;

				if(cats != null)
				{
					foreach(CCategoryData cat in cats)
					{
						if(cat != null)
						{
							cat.OnCategoryMessageUpdate -= new CCategoryData.CategoryMessageUpdate(CategoryMessageUpdateCall);
							cat.OnMessageChangesCategory-= new CCategoryData.MessageChangesCategory(MessageChangesCategory);
						}
					}
				}

				if(_CCatGood != null)
				{
					_CCatGood.CategoryData.OnCategoryMessageUpdate -= new CCategoryData.CategoryMessageUpdate(CategoryMessageUpdateCall);
					_CCatGood.CategoryData.OnMessageChangesCategory-= new CCategoryData.MessageChangesCategory(MessageChangesCategory);
				}
			}
		}

		internal void CDiagDisplayControl_SizeChanged(object sender, System.EventArgs e)
		{
			MoveSubControls();
		}
		#endregion

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelHead = new System.Windows.Forms.Panel();
			this.labelHead = new System.Windows.Forms.Label();
			this.panelHead.SuspendLayout();
			this.SuspendLayout();
			//
			// panelHead
			//
			this.panelHead.Anchor = ((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.panelHead.Controls.Add(this.labelHead);
			this.panelHead.Location = new System.Drawing.Point(0, 0);
			this.panelHead.Name = "panelHead";
			this.panelHead.Size = new System.Drawing.Size(560, 96);
			this.panelHead.TabIndex = 0;
			//
			// labelHead
			//
			this.labelHead.Anchor = ((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.labelHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelHead.Location = new System.Drawing.Point(8, 16);
			this.labelHead.Name = "labelHead";
			this.labelHead.Size = new System.Drawing.Size(544, 72);
			this.labelHead.TabIndex = 0;
			this.labelHead.Text = "Control failed to initialize";
			this.labelHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// CDiagDisplayControl
			//
			this.Controls.Add(this.panelHead);
			this.Name = "CDiagDisplayControl";
			this.Size = new System.Drawing.Size(552, 96);
			this.SizeChanged += new System.EventHandler(this.CDiagDisplayControl_SizeChanged);
			this.panelHead.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
