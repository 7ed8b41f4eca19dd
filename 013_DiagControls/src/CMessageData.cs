using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using System.Windows.Forms;

using CWGenericSDKModule;
using SDKTYPELIBLib;
using STDGUITYPELIBLib;

namespace DiagControls
{
	/// <summary>
	/// message data
	/// </summary>
	public class CMessageData : IComparable
	{
		// member
		private string								_sLangId = string.Empty;

		private uint								_uiOrderId = 0;

		private bool								_bFirstUpdate = true;
		private bool								_bActive = false;
		private bool								_bLastAvailable = false;		// old var status that is used for compare
		private bool								_bLastAvailableCategory = false;// old var status that is used for compare
		private bool								_bExpanded = false;

		private string								_sVarId = null;
		private string								_sCategoryId = null;
		private CMessageData.enumParamDataType		_enDataType = CMessageData.enumParamDataType.ENUM;
		private object								_oSubId = (object)0;
		private bool								_bInvertBit = false;
		
		private CCategoryData						_pCurrentCategory = null;	// this is the category the message is making
		private CCategoryData						_pDefaultCategory = null;	// the message can not determine the category, display the default one

		private uint								_uiPriority = 0;		// displayed order

		private string								_sLabel = null;
		private string								_sCause = null;
		private string								_sRemedy = null;

		public CMessageData()
		{}
		
		/// <summary>
		/// initialize the instance
		/// </summary>
		/// <param name="node">xml node</param>
		/// <param name="sLangId">current language</param>
		/// <returns></returns>
		internal bool Initialize(XmlNode node, XmlNamespaceManager nsm, Hashtable htCategories, string sLangId, CLogger log)
		{
			// set language
			_sLangId = sLangId;

			// Only an XmlElement with a namespace manager can be read; the failure is logged and
			// the whole message is rejected.
			if (!((node is XmlElement) && nsm != null))
			{
				log.Add("Message failed(node is XmlElement) && (nsm != null). node : nsm", node, nsm);
				return false;
			}

			XmlElement elem = node as XmlElement;

			// VARID, TYPE, PRIORITY and LABEL are required; the first missing one stops the parse
			// and later out values stay unread.
			if (!CDiagnosticData.GetAttrString(elem, "VARID", out _sVarId) ||
				!GetAttrType(elem, "TYPE", out _enDataType) ||
				!CDiagnosticData.GetAttrUInt(elem, "PRIORITY", out _uiPriority) ||
				!CDiagnosticData.GetAttrString(elem, "LABEL", out _sLabel))
			{
				log.Add(elem, "Message attribute VARID, TYPE, PRIOTITY or LABEL failed. VARID", _sVarId);
				return false;
			}
			// The default category must name a key already present in htCategories, so categories
			// have to be loaded before messages.
			if (!GetAttrCategoryId(elem, "DEFAULTCATEGORY", htCategories, out _pDefaultCategory))
			{
				log.Add(elem, "Message attribute DEFAULTCATEGORY failed. VARID", _sVarId);
				return false;
			}
			// A message starts in its default category until UpdateCategory moves it.
			_pCurrentCategory = _pDefaultCategory;

			// different per enum-type
			if (_enDataType == enumParamDataType.STRING)
			{
				string sSubId = null;
				bool bSubIdFound = CDiagnosticData.GetAttrString(elem, "SUBID", out sSubId);
				_oSubId = (object)sSubId;
				if (!bSubIdFound)
				{
					log.Add(elem, "Message attribute SUBID failed. VARID", _sVarId);
					return false;
				}
			}
			else // UINT (ENUM, BIT)
			{
				uint uiSubId = 0;
				bool bSubIdFound = CDiagnosticData.GetAttrUInt(elem, "SUBID", out uiSubId);
				_oSubId = (object)uiSubId;
				if (!bSubIdFound)
				{
					log.Add(elem, "Message attribute SUBID failed. VARID", _sVarId);
					return false;
				}
			}

			// second
			{
				// These attributes are optional, so their return values are ignored and missing
				// ones keep the getter's out value.
				CDiagnosticData.GetAttrString(elem, "CATEGORYID", out _sCategoryId);
				CDiagnosticData.GetAttrBool(elem, "INVERT", out _bInvertBit);
				CDiagnosticData.GetAttrString(elem, "CAUSE", out _sCause);
				CDiagnosticData.GetAttrString(elem, "REMEDY", out _sRemedy);
			}

			// pre-set bit value
			if (_enDataType == CMessageData.enumParamDataType.BIT)
			{
				uint uiBit = Convert.ToUInt32(_oSubId);
				// Bit numbers above 31 would not fit a 32 bit mask and are rejected.
				if (uiBit <= 31)
				{
					_oSubId = (uint)(1 << (int)uiBit);

					// A resulting mask of 0 is rejected.
					if (Convert.ToUInt32(_oSubId) == 0)
					{
						log.Add(elem, "Message error: SUBID result 0. SUBID : VARID", _oSubId, _sVarId);
						return false;
					}
				}
				else
				{
					log.Add(elem, "Message error: SUBID > 31 which is to big for a bit enum. SUBID : VARID", _oSubId, _sVarId);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// update the current category
		/// </summary>
		/// <param name="varValue">variable value</param>
		/// <param name="available">available</param>
		internal void UpdateCategory(object varValue, bool available)
		{
			uint uiNewCategory;
			CCategoryData pCategory = null;

			// The availability is recorded even when it is false, and in that case the category is
			// left unchanged.
			_bLastAvailableCategory = available;
			if (available)	// do not update the message category, when

			{
				uiNewCategory = Convert.ToUInt32(varValue);

				// Nothing moves while the variable still reports the current category's DynamicId.
				if (uiNewCategory != _pCurrentCategory.DynamicId)
				{
					// list message only when it is in the current category
					for (int i = 0; i < _pCurrentCategory.DiagnosticData.Categories.Length; ++i)
					{
						if (_pCurrentCategory.DiagnosticData.Categories[i].DynamicId == uiNewCategory)
						{
							pCategory = _pCurrentCategory.DiagnosticData.Categories[i];
							break;
						}
					}

					// An id that matches no configured category sends the message to the good
					// category.
					if (pCategory == null)	// default category
					{
						pCategory = _pCurrentCategory.DiagnosticData.CategoryGood;
					}

					if (_pCurrentCategory != pCategory)
					{
						// The target category is asked to move the message; this method does not
						// set _pCurrentCategory itself.
						pCategory.ChangeMessageCategory(this);
					}
				}
			}
		}

		/// <summary>
		/// Evaluate variable and update message
		/// </summary>
		/// <param name="varValue">variable value</param>
		/// <param name="available">variable available</param>
		internal void Update(object varValue, bool available)
		{
			// value
			bool bNewActive = false;

			// store last active and available
			bool bLastActive = _bLastAvailable;
			_bLastAvailable = available;

			// calculate activation
			switch (_enDataType)
			{
				case CMessageData.enumParamDataType.ENUM :  
					bNewActive = (Convert.ToUInt32(varValue) == Convert.ToUInt32(_oSubId));
					break;

				case CMessageData.enumParamDataType.BIT :  
					// A BIT message is active when any bit of its mask is set in the value.
					bNewActive = (Convert.ToUInt32(varValue) & Convert.ToUInt32(_oSubId)) != 0;
					break;

				case CMessageData.enumParamDataType.STRING :  
					// A STRING message is active when its SUBID pattern matches anywhere in the
					// value, ignoring case.
					bNewActive = !Match.Empty.Equals(System.Text.RegularExpressions.Regex.Match(varValue.ToString(), _oSubId.ToString(), RegexOptions.IgnoreCase));
					break;
			}
			
			// invert if necessary
			if (_bInvertBit)
			{
				bNewActive = !bNewActive;
			}

			// update category and message status
			{
				// activation chanced or first update
				if (bNewActive != _bActive || bLastActive != _bLastAvailable || _bFirstUpdate)
				{
					_bFirstUpdate = false;
					_bActive = bNewActive;

					// message activation changed
					_pCurrentCategory.MessageActivationChanged(this, bNewActive);
				}
			}
		}

		#region Properties

		/// <summary>
		/// property, ordinal position in message list
		/// </summary>
		public uint OrderId
		{
			get { return _uiOrderId; }
			set { _uiOrderId = value; }
		}
		
		/// <summary>
		/// property, is message active ?
		/// </summary>
		public bool Active
		{
			get { return _bActive; }
		}

		/// <summary>
		/// property, does this message handles expandable texts ?
		/// </summary>
		public bool Expanded
		{
			get { return _bExpanded; }
			set { _bExpanded = value; }
		}

		/// <summary>
		/// get label
		/// </summary>
		public string Label
		{
			get { return _sLabel; }
		}

		/// <summary>
		/// get variable id
		/// </summary>
		public string VarId
		{
			get { return _sVarId; }
		}

		/// <summary>
		/// get category id
		/// </summary>
		public string CategoryId
		{
			get { return _sCategoryId; }
		}

		/// <summary>
		/// property : cause
		/// </summary>
		public string Cause
		{
			get { return _sCause; }
		}

		/// <summary>
		/// property : remedy
		/// </summary>
		public string Remedy
		{
			get { return _sRemedy; }
		}

		/// <summary>
		/// property : invert output
		/// </summary>
		public bool Invert
		{
			get { return _bInvertBit; }
		}

		/// <summary>
		/// get subid
		/// </summary>
		public object SubId
		{
			get { return _oSubId; }
		}

		/// <summary>
		/// property : current category the message belongs to
		/// </summary>
		public CCategoryData Category
		{
			get { return _pCurrentCategory; }
			set { _pCurrentCategory = value; }
		}
		#endregion

		#region get values from xml

		/// <summary>
		/// class enum
		/// </summary>
		public enum enumParamDataType { ENUM = 0, BIT = 1, STRING = 2 };

		/// <summary>
		/// get attribute type
		/// </summary>
		/// <param name="elem">xml element</param>
		/// <param name="sattr">attribute</param>
		/// <returns></returns>
		internal static bool GetAttrType(XmlElement elem, string sattr, out CMessageData.enumParamDataType enType)
		{
			string sValue = null;
			enType = CMessageData.enumParamDataType.ENUM;

			if (CDiagnosticData.GetAttrString(elem, sattr, out sValue))
			{
				// The comparison is ordinal and case sensitive, so for example "bit" is rejected.
				if (sValue == CMessageData.enumParamDataType.ENUM.ToString())
				{
					enType = CMessageData.enumParamDataType.ENUM;
				}
				else if (sValue == CMessageData.enumParamDataType.BIT.ToString())
				{
					enType = CMessageData.enumParamDataType.BIT;
				}
				else if (sValue == CMessageData.enumParamDataType.STRING.ToString())
				{
					enType = CMessageData.enumParamDataType.STRING;
				}
				else
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// get attribute category
		/// </summary>
		internal static bool GetAttrCategoryId(XmlElement elem, string sattr, Hashtable htCategories, out CCategoryData cat)
		{
			string sValue = null;
			cat = null;			

			if (CDiagnosticData.GetAttrString(elem, sattr, out sValue))
			{
				// A category id that is missing, or not present in htCategories, makes the lookup
				// fail.
				if (!(sValue == null || !htCategories.Contains(sValue)))
				{
					cat = (CCategoryData) htCategories[sValue];
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Default interface function

		/// <summary>
		/// compare messages
		/// </summary>
		/// <param name="obj">other CMessageData object</param>
		/// <returns>comparison result</returns>
		public int CompareTo(object obj)
		{
			int i = 0;

			if (obj is CMessageData)
			{
				if (this._uiPriority > ((CMessageData) obj)._uiPriority)
				{
					i = -1;
				}
				else if (this._uiPriority < ((CMessageData) obj)._uiPriority)
				{
					i = 1;
				}
			}

			return i;
		}

		#endregion
	}
}
