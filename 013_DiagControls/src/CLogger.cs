using System;
using System.Text;
using System.Xml;
using System.IO;

namespace DiagControls
{
	/// <summary>
	/// Summary description for CLogger.
	/// </summary>
	public class CLogger
	{
		#region const

		private const string _csObjectSpace			= " : ";
		private const string _csNewLine				= "\r\n";
		private const string _csNull				= "null";
		private const string _csLogFilename			= "ne107initalization.txt";
		private const string _csEnvTmpFirst			= "tmp";
		private const string _csEnvTmpSecond		= "temp";
		private const string _csTmpDefaultDir		= @"c:\tmp";
		private const string _csPathDivider			= @"\";

		#endregion

		private StringBuilder			_sbLog = new StringBuilder();

		/// <summary>
		/// public construction
		/// </summary>
		public CLogger()
		{}

		/// <summary>
		/// add a log record
		/// </summary>
		/// <param name="logItems">log items</param>
		public void Add(params Object[] logItems)
		{
			if (logItems != null)
			{
				// The lock covers the whole record, so items from different callers are not mixed;
				// each record ends with CRLF and null items are written as "null".
				lock(_sbLog)
				{
					bool bFirst = true;

					foreach (Object oo in logItems)
					{
						if (bFirst)
						{
							bFirst = false;
						}
						else
						{
							_sbLog.Append(_csObjectSpace);
						}

						if (oo != null)
						{
							_sbLog.Append(oo.ToString());
						}
						else
						{
							_sbLog.Append(_csNull);
						}
					}
					_sbLog.Append(_csNewLine);
				}
			}
		}

		/// <summary>
		/// add a log xml record
		/// </summary>
		/// <param name="node">xml node</param>
		/// <param name="logItems">additional log info</param>
		public void Add(XmlNode node, params Object[] logItems)
		{
			// The items are written before the XML context, which gets its own line.
			this.Add(logItems);

			if (node != null && node.OuterXml != null)
			{
				Add("XML context : " + node.OuterXml);
			}
		}

		/// <summary>
		/// write to temporaty directory in file ne107initalization.txt
		/// </summary>
		public void Write()
		{
			// directory
			string sDir = Environment.GetEnvironmentVariable(_csEnvTmpFirst);
			// tmp is tried, then temp, then c:\tmp.
			if (sDir == null)
			{
				sDir = Environment.GetEnvironmentVariable(_csEnvTmpSecond);
			}
			if (sDir == null)
			{
				sDir = _csTmpDefaultDir;
			}

			if (!sDir.EndsWith(_csPathDivider))
			{
				sDir += _csPathDivider;
			}

			string sFilename = sDir + _csLogFilename;

			string sContent;
			lock (_sbLog)
			{
				sContent = _sbLog.ToString();
			}

			// write file
			try
			{
				// The file is overwritten on each call, and any write error is swallowed, so
				// logging never throws.
				using (StreamWriter sw = File.CreateText(sFilename))
				{
					sw.Write(sContent);
					sw.Flush();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// clear the logging
		/// </summary>
		public void Clear()
		{
			lock (_sbLog)
			{
				// A new builder is assigned while the old one is locked, so later Add calls lock
				// the new instance.
				_sbLog = new StringBuilder();
			}
		}
	}
}
