/*
 * Writes timestamped text lines to a log file in the temp directory and filters them by severity.
 * CLog works out the file path in its constructor but opens the file only on the first Log call.
 * If the base file cannot be opened, it tries numbered variants. After any write fails, it stops
 * logging. The level overload forwards to the plain Log only when the message's level is at or
 * below the configured threshold, which starts at ERROR.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;	// ComVisible

namespace GenericDynParamView
{
    /// <summary>
    /// Values rise as severity falls. With the default ERROR threshold, PANIC, CRITICAL and ERROR
    /// messages are written, while WARNING and lower are dropped.
    /// </summary>
    public enum LOGLEVEL : int
    {
        OFF = 0,
        PANIC = 1,
        CRITICAL = 2,
        ERROR = 3,
        WARNING = 4,
        INFO = 5,
        DEBUG = 6,
        VERBOSE = 7,
    }

    public interface ILog
    {
        LOGLEVEL GetLogLevel();
        void Log(string text);
        void Log(LOGLEVEL loglevel, string text);
    }

    [ComVisible(false)]
    public class CLog : ILog
    {
        private bool        _Initialized;
        private bool        _Failed;
        private string      _FileName;
        private LOGLEVEL    _LogLevel;
        private StreamWriter _Out;

        public CLog()
        {
            _Initialized = false;
            _Failed = false;
            // The directory comes from "tmp", then "temp", then a fixed path. A backslash is
            // appended when missing, so the file name joins as a path.
            string env = System.Environment.GetEnvironmentVariable("tmp");
            if (null == env)
            {
                env = System.Environment.GetEnvironmentVariable("temp");
            }
            if (null == env)
            {
                env = @"c:\tmp";
            }
            if (! env.EndsWith(@"\"))
            {
                env += @"\";
            }
            _FileName = env + "dynview.txt";
            _LogLevel = LOGLEVEL.ERROR;
        }

        /// <summary>
        /// The finalizer closes only when a file was actually opened.
        /// </summary>
        ~CLog()
        {
            if (_Initialized)
            {
                Close();
            }
        }

        /// <summary>
        /// Exceptions are swallowed here, including the case where _Out is still null.
        /// </summary>
        public void Close()
        {
            try
            {
                _Out.Close();
            }
            catch (Exception)
            {}
        }

        public LOGLEVEL GetLogLevel()
        {
            return _LogLevel;
        }

        /// <summary>
        /// Appends to an existing file or creates a new one. Any exception yields false.
        /// </summary>
        private bool LogOpenFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    _Out = File.AppendText(filename);
                }
                else
                {
                    _Out = File.CreateText(filename);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void Log(string text)
        {
            if (! _Initialized && ! _Failed)
            {
                if (LogOpenFile(_FileName))
                {
                    _Initialized = true;
                }
                else
                {
                    // Fallback names append a two-digit suffix to the full name, from
                    // "dynview.txt00" to "dynview.txt99". If all of them fail, _Initialized stays
                    // false and the next call tries again.
                    for (int i = 0; i < 100; ++i)
                    {
                        if (LogOpenFile(_FileName + i.ToString("00")))
                        {
                            _Initialized = true;
                            break;
                        }
                    }
                }
            }

            if (_Initialized && ! _Failed)
            {
                // The milliseconds are padded to three digits, so 7 ms prints as "007" after the
                // date and time.
                text =  DateTime.Now.ToString() + "." +
                        DateTime.Now.Millisecond.ToString().PadLeft(3, '0') + ":" +
                        text;
                if (! text.EndsWith("\n"))
                {
                    text += "\n";
                }
                try
                {
                    _Out.Write(text);
                    // Flushing after each write puts the entry in the file without waiting for
                    // Close.
                    _Out.Flush();
				}
				catch
                {
                    // Once set, every later Log call does nothing.
                    _Failed = true;
                }
            }
        }

        public void Log(LOGLEVEL loglevel, string text)
        {
            if (loglevel <= _LogLevel)
            {
                Log(text);
            }
        }
    }
}
