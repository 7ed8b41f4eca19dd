using System ;
using System.Xml ;
using System.IO ;
using System.Text ;

namespace DiagControls
{
	/// <summary>
	/// Collects initialization messages in memory until Write dumps them to a text file.
	/// </summary>
	public class CLogger
	{
		private const string _csObjectSpace     = " : " ;
		private const string _csNewLine         = "\r\n" ;
		private const string _csNull            = "null" ;
		private const string _csLogFilename     = "ne107initalization.txt" ;
		private const string _csEnvTmpFirst    = "tmp";
		private const string _csEnvTmpSecond   = "temp";
		private const string _csTmpDefaultDir  = "c:\\tmp" ;
		private const string _csPathDivider    = "\\";
		private System.Text.StringBuilder _sbLog = new System.Text.StringBuilder() ;

		public CLogger()
		{
		}

		/// <summary>
		/// Joins the items with " : " and writes null as "null", one line per call.
		/// </summary>
		public void Add(params Object[] logItems)
		{
			if (logItems != null)
			{
				lock(_sbLog)
				{
					bool firstItem = true ;
					foreach (Object item in logItems)
					{
						if (firstItem)
						{
							firstItem = false ;
						}
						else
						{
							_sbLog.Append(_csObjectSpace) ;
						}
						if (item != null)
						{
							_sbLog.Append(item.ToString()) ;
						}
						else
						{
							_sbLog.Append(_csNull) ;
						}
					}
					_sbLog.Append(_csNewLine) ;
				}
			}
		}

		public void Add(XmlNode node, params Object[] logItems)
		{
			Add(logItems) ;
			if ((node != null) && (node.OuterXml != null) )
			{
				Add("XML context : " + node.OuterXml) ;
			}
		}

		public void Write()
		{
			string sFilename = _csLogFilename ;

			string sTempPath;
			sTempPath = Environment.GetEnvironmentVariable(_csEnvTmpFirst);
			// The folder comes from TMP, then TEMP, then a fixed fallback. The file is overwritten
			// on each write.
			if (sTempPath == null)
			{
				sTempPath = Environment.GetEnvironmentVariable(_csEnvTmpSecond);
			}
			if (sTempPath == null)
			{
				sTempPath = _csTmpDefaultDir ;
			}
			if (!sTempPath.EndsWith(_csPathDivider))
			{
				sTempPath += _csPathDivider ;
			}
			sFilename = sTempPath + sFilename ;

			string sLog ;
			lock (_sbLog)
			{
				sLog = _sbLog.ToString() ;
			}
			try
			{
				using (StreamWriter log = File.CreateText(sFilename))
				{
					log.Write(sLog) ;
					log.Flush() ;
				}
			}
			catch (Exception)
			{
				// error in writing diag log shouldn't have effect on communication
			}
		}

		public void Clear()
		{
			lock (_sbLog)
			{
				// Replaces the buffer instead of emptying it. Add locks on the buffer object
				// itself, so a call already holding the old buffer finishes on that old buffer.
				_sbLog = new StringBuilder() ;
			}
		}
	}
}
