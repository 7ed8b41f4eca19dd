/*
 * Appends time-stamped lines to a log file in the temp directory, each tagged with the calling
 * type and method. The file name comes from LogName, or defaults to the executing assembly's name
 * on first use.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace CWGenericSDKModule
{
	public class CWLog
	{
		static private string	_strFileName			=	null;
		static private bool		_bLogDebugInfoAllowed	=	true;
		static private readonly object	_logLock	=	new object();

		public CWLog()
		{
		}

		static public bool LogDebugInfoAllowed
		{
			set
			{
				_bLogDebugInfoAllowed	=	value;
			}
			get
			{
				return _bLogDebugInfoAllowed;
			}
		}

		static public string LogName
		{
			set
			{
				string	strTempDir;
				//look for directory for Temp Files in Environment Variables
				strTempDir = System.Environment.GetEnvironmentVariable("tmp");
				if ( strTempDir == null ) strTempDir = System.Environment.GetEnvironmentVariable("temp");
				//if there was neither TMP nor TEMP set as an Environment variable, use one at root of drive c
				if ((strTempDir == null))
				{
					strTempDir = @"c:\tmp";
				}
				if ( !strTempDir.EndsWith("\\") ) strTempDir += @"\";
				// For example, TMP set to C:\Temp and the name Foo give C:\Temp\Foo.log.
				_strFileName			=	strTempDir + value + ".log";
			}
			get
			{
				return _strFileName;
			}
		}

		static public void LogDebugInfo(string strLogMessage)
		{
			if (_bLogDebugInfoAllowed)
			{
				Log(strLogMessage);
			}
		}

		static public void Log(string strLogMessage)
		{
			try
			{
				if (_strFileName == null || _strFileName == string.Empty)
				{
					Assembly	assembly	=	Assembly.GetExecutingAssembly();
					LogName					=	assembly.GetName().Name;
				}
				StackFrame			frame	=	new StackFrame(1);
				// Frame 1 is the caller. When that is LogDebugInfo, one more frame is skipped so
				// the entry names the real caller.
				if (frame.GetMethod() != null && frame.GetMethod().DeclaringType == typeof(CWLog))
				{
					frame	=	new StackFrame(2);
				}
				MethodBase			method	=	frame.GetMethod();
				string				strOut	=	String.Format("\r\n{0} {1}: {2}->{3}: {4}", System.DateTime.Now.ToLongTimeString(), System.DateTime.Now.ToShortDateString(), method.ReflectedType.FullName, method.Name, strLogMessage);
				// Writes are serialized, and any failure is swallowed so logging never throws.
				lock (_logLock)
				{
					StreamWriter		stream	=	File.AppendText( LogName );
					stream.Write(strOut);
					stream.Flush();
					stream.Close();
				}
			}
			catch (Exception)
			{
				// NULL
			}
		}
	}
}
