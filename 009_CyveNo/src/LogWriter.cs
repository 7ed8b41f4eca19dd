/*
 * Appends timestamped entries to a fixed log file beside the executing assembly; the constructor
 * logs its message at once, and I/O failures are swallowed so callers never see an exception.
 */
using System;
using System.IO;
using System.Reflection;

namespace CyveNo
{
	/// <summary>
	/// Summary description for LogWriter.
	/// </summary>
	class LogWriter
	{
		string m_exePath = string.Empty;
		public LogWriter(string logMessage)
		{
			LogWrite(logMessage);
		}

		public void LogWrite(string logMessage)
		{
			m_exePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			try
			{
				using(StreamWriter w = File.AppendText(m_exePath + "\\" + "TELDATO1DC.log"))
				{
					Log(logMessage, w);
				}
			}
			catch(System.Exception )
			{ 
			}
		}

		public void Log(string logMessage, TextWriter txtWriter)
		{
			try
			{
				// Each entry starts on a new line with the assembly name, time and date, and the
				// message follows on the same line.
				txtWriter.Write("\r\nLog {0} {1} {2}: ", Assembly.GetExecutingAssembly().FullName, DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
				txtWriter.WriteLine("  :{0}", logMessage);
			}
			catch(System.Exception )
			{ 
			}
		}
	}
}
