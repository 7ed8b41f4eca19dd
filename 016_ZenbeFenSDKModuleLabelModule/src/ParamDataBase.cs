using System;
using System.Collections;
using SDKTYPELIBLib ;

namespace ZenbeFen.SDKModule.LabelModule
{
	/// <summary>
	/// Base for parameter text data; an optional fallback object answers whatever this object
	/// cannot.
	/// </summary>
	public abstract class ParamDataBase : IParamData
	{
		private string _strParamID;
		private string _strHelpTopic;

		private System.Collections.ArrayList   _alEnumList;
		private System.Collections.Hashtable _htEnumItems;

		private ParamDataBase _FallbackParamData;

		internal string ParamID
		{
			get { return _strParamID; }
		}

		/// <summary>
		/// Created lazily, so reading the property after OnRelease creates a new empty table.
		/// </summary>
		internal Hashtable EnumItems
		{
			get 
			{ 
				if (_htEnumItems == null)
				{
					_htEnumItems = new Hashtable();
				}
				return _htEnumItems;
			}
		}

		internal ArrayList EnumList
		{
			get 
			{ 
				if (_alEnumList == null)
				{
					_alEnumList = new ArrayList();
				}
				return _alEnumList;
			}
		}

      internal ParamDataBase FallbackParamData
      {
         get
         {
            return _FallbackParamData;
         }
         set
         {
            _FallbackParamData = value;
         }
      }

      public ParamDataBase (string strParamID)
      {
			_strParamID = strParamID;
      }

		public virtual void OnRelease()
		{
			if (_htEnumItems != null)
			{
				_htEnumItems.Clear();
				_htEnumItems = null;
			}
			if (_alEnumList != null)
			{
				_alEnumList.Clear();
				_alEnumList = null;
			}
		}

		public virtual string GetHelpTopic()
		{
			return _strHelpTopic;
		}

		public virtual string GetIdentifier()
		{
			return _strParamID;
		}

		/// <summary>
		/// Returns null when neither this object nor its fallback holds enum items. Without a
		/// fallback, own IDs keep insertion order; with both, the result is sorted.
		/// </summary>
		public virtual long[] GetEnumItemIndices()
		{
			// If a fallback exists, its enum items are merged with our own:
			long[] arEnumItems = null;

			if (_alEnumList != null)
			{
				arEnumItems = new long[_alEnumList.Count];
				int iCount = 0;
				foreach (long eiItem in _alEnumList)
				{
					arEnumItems[iCount] = eiItem;
					++iCount;
				}
			}

			if (FallbackParamData != null)
			{
				long[] arFallbackItems = FallbackParamData.GetEnumItemIndices();
				arEnumItems = MergeArrays(arEnumItems, arFallbackItems);
			}

			return arEnumItems;
		}

		public virtual void AddHelpTopic(string strHelpTopic)
		{
			_strHelpTopic = strHelpTopic;
		}

		public abstract void AddLabel(string  strLabel, string strDDString);
		public abstract void AddTooltip(string  strLabel, string strDDString);
		public abstract void AddEnumItem(long lID, string strEnumLabel, string strDDString, string strLegend);

		public abstract bool IsLabelConditional();
		public abstract bool IsToolTipConditional();
		public abstract bool IsEnumerationConditional();
		public abstract void SetEnumerationConditional(bool isConditional);

		public abstract string GetLabel(string strDDString);
		public abstract string GetToolTip(string strDDString);

		public virtual string GetEnumItem(long lID, string strDDString, bool bUseLegends)
		{
			string strEnumItem = "";
			// Reads the field directly so that a lookup does not create the table; the context
			// string is ignored here.
			if (_htEnumItems != null && _htEnumItems.Contains(lID))
			{
				EnumData pEnumItem = _htEnumItems[lID] as EnumData;
				strEnumItem = pEnumItem.Label;
				if (bUseLegends && pEnumItem.Legend != null && pEnumItem.Legend.Length > 0)
				{
					strEnumItem = pEnumItem.Legend + " " + strEnumItem;
				}
			}
			else if (FallbackParamData != null)
			{
				strEnumItem = FallbackParamData.GetEnumItem(lID, strDDString, bUseLegends);
			}
			return strEnumItem;
		}

		/// <summary>
		/// Either null input returns the other array unchanged. Otherwise duplicates are dropped
		/// and the result is sorted, for example {3,1} and {1,2} give {1,2,3}.
		/// </summary>
		private long[] MergeArrays(long[] arList1, long[] arList2)
		{
			long[] arArray = null;

			if (arList1 == null)
			{
				arArray = arList2;
			}
			else if (arList2 == null)
			{
				arArray = arList1;
			}
			else // Both lists contain values! Mixing is required!
			{
				ArrayList alList = new ArrayList();
				foreach (long lValue in arList1)
				{
					alList.Add(lValue);
				}

				foreach (long lValue in arList2)
				{
					if (!alList.Contains(lValue))
					{
						alList.Add(lValue);
					}
				}

				alList.Sort();

				arArray = new long[alList.Count];
				int iCount = 0;
				foreach (long eiItem in alList)
				{
					arArray[iCount] = eiItem;
					++iCount;
				}
			}

			return arArray;
		}
	}
} // namespace ZenbeFen.SDKModule.LabelModule
