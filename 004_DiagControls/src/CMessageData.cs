using System ;
using System.Xml ;
using System.Text.RegularExpressions ;

namespace DiagControls
{
	/// <summary>
	/// One diagnostic message read from XML; it turns a live device value into active or inactive
	/// and reports changes to the category it currently belongs to.
	/// </summary>
	public class CMessageData : IComparable
	{
		private string         _sLangId        = string.Empty ;
		private uint	       _uiOrderId      = 0 ;
		private bool           _bFirstUpdate   = true ;
		private bool           _bActive        = false ;
		private bool           _bLastAvailable = false ;
		private bool           _bLastAvailableCategory = false ;
		private bool           _bExpanded      = false ;
		private string         _sVarId         = null ;
		private string         _sCategoryId    = null ;
		private enumParamDataType _enDataType  = enumParamDataType.ENUM ;
		private object         _oSubId         = 0 ;
		private bool           _bInvertBit     = false ;
		private CCategoryData  _pCurrentCategory = null ;
		private CCategoryData  _pDefaultCategory = null ;
		private uint           _uiPriority     = 0 ;
		private string         _sLabel         = null ;
		private string         _sCause         = null ;
		private string         _sRemedy        = null ;

		public CMessageData()
		{
		}

		/// <summary>
		/// Returns false and logs with XML context on the first missing or bad mandatory attribute.
		/// CATEGORYID, INVERT, CAUSE and REMEDY are optional and never make it fail.
		/// </summary>
		internal bool Initialize(XmlNode node, XmlNamespaceManager nsm, System.Collections.Hashtable htCategories, string sLangId, CLogger log)
		{
			_sLangId = sLangId ;
			bool bRet = (node is XmlElement) && (nsm != null) ;
			if (!bRet)
			{
				log.Add("Message failed(node is XmlElement) && (nsm != null). node : nsm", node, nsm) ;
			}
			else
			{
				XmlElement elem = node as XmlElement ;
				bRet = CDiagnosticData.GetAttrString(elem, "VARID", out _sVarId)     && GetAttrType   (elem, "TYPE",            out _enDataType)       && 
					CDiagnosticData.GetAttrUInt  (elem, "PRIORITY",      out _uiPriority)    && 
					CDiagnosticData.GetAttrString(elem, "LABEL",         out _sLabel) ;
				if (!bRet)
				{
					log.Add(elem, "Message attribute VARID, TYPE, PRIOTITY or LABEL failed. VARID", _sVarId) ;
				}
				else
				{
					if (!GetAttrCategoryId(elem, "DEFAULTCATEGORY", htCategories, out _pDefaultCategory))
					{
						bRet = false ;
						log.Add(elem, "Message attribute DEFAULTCATEGORY failed. VARID", _sVarId) ;
					}
					else
					{
						// The current category starts at the default and may later move through
						// UpdateCategory.
						_pCurrentCategory = _pDefaultCategory ;

						// SUBID is read as a string pattern for STRING messages and as an unsigned
						// number for ENUM and BIT messages.
						if (_enDataType == enumParamDataType.STRING)
						{
							string sSubId ;
							bRet = CDiagnosticData.GetAttrString(elem, "SUBID", out sSubId) ;
							_oSubId = sSubId ;
						}
						else
						{
							uint uiSubId ;
							bRet = CDiagnosticData.GetAttrUInt(elem, "SUBID", out uiSubId) ;
							_oSubId = uiSubId ;
						}
						if (!bRet)
						{
							log.Add(elem, "Message attribute SUBID failed. VARID", _sVarId) ;
						}
						else
						{
							// optional attributes :
							CDiagnosticData.GetAttrString(elem, "CATEGORYID", out _sCategoryId) ;
							CDiagnosticData.GetAttrBool  (elem, "INVERT",     out _bInvertBit) ;
							CDiagnosticData.GetAttrString(elem, "CAUSE",      out _sCause) ;
							CDiagnosticData.GetAttrString(elem, "REMEDY",     out _sRemedy) ;
							if (_enDataType == enumParamDataType.BIT)
							{
								// For BIT messages SUBID is a bit position from 0 to 31 and is
								// stored as a mask, so SUBID 3 becomes 0x08.
								uint uiSubId = Convert.ToUInt32(_oSubId) ;
								if (uiSubId > 31)
								{
									log.Add(elem, "Message error: SUBID > 31 which is to big for a bit enum. SUBID : VARID",
											_oSubId, _sVarId) ;
									bRet = false ;
								}
								else
								{
										// The shift is done in 64 bits and then cut to uint, so
										// position 31 gives 0x80000000.
										_oSubId = (uint) (0x01L << (int) uiSubId) ;
									// A mask of zero is refused; positions 0 to 31 all give a
									// nonzero mask.
									if ((uint) _oSubId == 0)
									{
										bRet = false ;
										log.Add(elem, "Message error: SUBID result 0. SUBID : VARID", _oSubId, _sVarId) ;
									}
								}

							}
						}
					}
				}
			}
			return bRet ;
		}


		/// <summary>
		/// Moves the message to the category whose DynamicId equals the value. An unknown id falls
		/// back to CategoryGood. No move happens while the value is unavailable.
		/// </summary>
		internal void UpdateCategory(object varValue, bool available)
		{
			_bLastAvailableCategory = available;

			if (available)
			{
				uint uiCatId = Convert.ToUInt32(varValue) ;
				if (uiCatId != _pCurrentCategory.DynamicId)
				{
					CCategoryData newCat = null ;
					for (int i = 0; i < _pCurrentCategory.DiagnosticData.Categories.Length; i++)
					{
						if (_pCurrentCategory.DiagnosticData.Categories[i].DynamicId == uiCatId)
						{
							newCat = _pCurrentCategory.DiagnosticData.Categories[i] ;
							break;
						}
					}
					if (newCat == null)
					{
						newCat = _pCurrentCategory.DiagnosticData.CategoryGood ;
					}

					if (_pCurrentCategory != newCat)
					{
						// The move goes through the target category, which is expected to update
						// this message's Category.
						newCat.ChangeMessageCategory(this) ;
					}
				}
			}
		}

		/// <summary>
		/// Works out activity from the value and notifies the category only on the first call, when
		/// activity changes, or when availability changes.
		/// </summary>
		internal void Update(object varValue, bool available)
		{
			bool bActive = false ;

			bool bLastAvailability = _bLastAvailable ;
			_bLastAvailable = available ;

			switch(this._enDataType)
			{
				case enumParamDataType.ENUM:
					// ENUM is active when the value equals SUBID exactly.
					bActive = Convert.ToUInt32(varValue) == Convert.ToUInt32(_oSubId) ;
					break ;
				case enumParamDataType.BIT:
					// BIT is active when any bit of the stored mask is set in the value.
					bActive = (Convert.ToUInt32(varValue) &  Convert.ToUInt32(_oSubId)) != 0;
					break ;
				case enumParamDataType.STRING:
					// STRING treats SUBID as a case-insensitive regular expression searched within
					// the value's text.
					bActive = Match.Empty != Regex.Match(varValue.ToString(), _oSubId.ToString(), RegexOptions.IgnoreCase) ;
					break ;
			}

			// Inversion is applied after matching, so an inverted message is active when the
			// pattern does not match.
			if (_bInvertBit)
			{
				bActive = !bActive ;
			}				

			if ( (bActive != _bActive) || (bLastAvailability != _bLastAvailable) || _bFirstUpdate )
			{
				_bFirstUpdate = false ;
				_bActive = bActive ;
				_pCurrentCategory.MessageActivationChanged(this, bActive) ;
			}
		}

		public uint OrderId
		{
			get {return _uiOrderId ;}
			set {_uiOrderId = value ;}
		}

		public bool Active
		{
			get {return _bActive ;}
		}

		public bool Expanded
		{
			get {return _bExpanded ;}
			set {_bExpanded = value ;}
		}


		public string Label
		{
			get {return _sLabel ;}
		}

		public string VarId
		{
			get {return _sVarId ;}
		}

		public string CategoryId
		{
			get {return _sCategoryId ;}
		}

		public string Cause
		{
			get {return _sCause ;}
		}

		public string Remedy
		{
			get {return _sRemedy ;}
		}


		public bool Invert
		{
			get {return _bInvertBit ;}
		}

		public object SubId
		{
			get	{return _oSubId ;}
		}

		public CCategoryData Category
		{
			get {return _pCurrentCategory ;}
			set {_pCurrentCategory = value ;}
		}

		public enum enumParamDataType
		{ 
			ENUM  = 0,
			BIT   = 1,
			STRING= 2,
		}
		internal static bool GetAttrType(XmlElement elem, string sattr, out enumParamDataType enType)
		{
			string sType = null ;
			enType = enumParamDataType.ENUM ;
			bool bRet = CDiagnosticData.GetAttrString(elem, sattr, out sType) ;
			if (bRet)
			{
				// The TYPE text must match the enum name exactly and case-sensitively ("ENUM",
				// "BIT" or "STRING"). Any other text fails.
				if (sType == enumParamDataType.ENUM.ToString())
				{
					enType = enumParamDataType.ENUM ;
				}
				else if (sType == enumParamDataType.BIT.ToString())
				{
					enType = enumParamDataType.BIT ;
				}
				else if (sType == enumParamDataType.STRING.ToString())
				{
					enType = enumParamDataType.STRING ;
				}
				else
				{
					bRet = false ;
				}
			}
			return bRet ;
		}

		internal static bool GetAttrCategoryId (XmlElement elem, string sattr, System.Collections.Hashtable htCategories, out CCategoryData cat)
		{
			string sVal = null ;
			cat = null ;
			bool bRet = CDiagnosticData.GetAttrString(elem, sattr, out sVal) ;
			if (bRet)
			{
				// Fails when the id is not a key of the category table, so DEFAULTCATEGORY must
				// name a category that was loaded before.
				bRet = (sVal != null) && htCategories.Contains(sVal) ;
				if (bRet)
				{
					cat = htCategories[sVal] as CCategoryData ;
				}
			}
			return bRet ;
		}

		#region IComparable Members

		/// <summary>
		/// Orders by descending priority, so higher priority sorts first. Equal priorities and
		/// objects that are not messages compare as equal.
		/// </summary>
		public int CompareTo(object obj)
		{
			int iRet = 0 ;
			if (obj is CMessageData)
			{
				if (_uiPriority > ((CMessageData) obj)._uiPriority)
				{
					iRet = -1 ;
				}
				else if (_uiPriority < ((CMessageData) obj)._uiPriority)
				{
					iRet = 1 ;
				}
			}
			return iRet ;
		}

		#endregion
	}
}
