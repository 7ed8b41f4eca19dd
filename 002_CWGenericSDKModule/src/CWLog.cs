using System;
using System.IO;
using System.Reflection;      // defines CallingConventions, BindingFlags, etc.
using System.Diagnostics;     // definies StackTrace, StackFrame

namespace CWGenericSDKModule
{
	/// <summary>
	/// CWLog.
	/// </summary>
	public class CWLog
	{
		#region MemberVariables
		static private string _strFileName = null;
		static private bool _bLogDebugInfoAllowed = true;
		static private readonly object _logLock = new object();
		#endregion

		#region MemberVariables

		/// <summary>
		/// Logs any debug messages
		/// </summary>
		public static bool LogDebugInfoAllowed
		{
			get
			{
				return _bLogDebugInfoAllowed;
			}
			set
			{
				_bLogDebugInfoAllowed = value;
			}
		}
		
		
		/// <summary>
		/// Sets the Log FileName
		/// </summary>
		public static string LogName
		{
			get
			{
				return _strFileName;
			}
			set
			{
				string strDirectory = Environment.GetEnvironmentVariable("tmp"); // WIN9X
				if (strDirectory == null)
				{
					strDirectory = Environment.GetEnvironmentVariable("temp"); // WINNT
				}
				if (strDirectory == null)
				{
					strDirectory = "c:\\tmp";
				}
				if (!strDirectory.EndsWith("\\"))
				{
					strDirectory = strDirectory + "\\"; // Vordefinierter Pfadeintrag
				}
				_strFileName = strDirectory + value + ".log";
			}
		}
		#endregion

		#region constructor and destructor
		/// <summary>
		/// CWLog.
		/// A class to log messages of the application
		/// </summary>
		public CWLog()
		{
		}
		#endregion
		
		/// <summary>
		///  Adds a debug message into log file. (Outputs only if the logging is allowed)
		/// </summary>
		public static void LogDebugInfo(string strLogMessage)
		{
			if (true == _bLogDebugInfoAllowed)
			{
				Log(strLogMessage);
			}
		}

		
		/// <summary>
		///  Prepends the filename with the TMP enviroment variable and appends the strFilename with MS-DOS ".LOG"
		/// </summary>
		public static void Log(string strLogMessage)
		{	
			try
			{
				if ((_strFileName == null) || (_strFileName ==String.Empty))
				{
					// get actual assembly
					Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
					// set file name as short name of current assembly
					LogName = thisAssembly.GetName().Name;
				}
				int frameIndex = 1;
				StackFrame stackFrame = new StackFrame(frameIndex);
				while (stackFrame.GetMethod() != null && stackFrame.GetMethod().DeclaringType == typeof(CWLog))
				{
					stackFrame = new StackFrame(++frameIndex);
				}
				System.Reflection.MethodBase method = stackFrame.GetMethod();
				const string LOGFORMAT = "\r\n{0} {1}: {2}->{3}: {4}";
				string strLine;
				strLine = String.Format (LOGFORMAT, DateTime.Now.ToLongTimeString(), DateTime.Now.ToShortDateString(), 
					method.ReflectedType.FullName, method.Name, strLogMessage);				
				lock (_logLock)
				{
					StreamWriter file = System.IO.File.AppendText(LogName);
					file.Write(strLine);
					file.Flush(); // stream buffer content as soon as possible
					file.Close();
				}
			}
			catch(Exception)
			{}
		}
	}
}
