/*
 * Writes timestamped text lines to a log file in the temp directory, opening the file lazily on
 * the first Log call. The constructor only picks the path and sets the level to ERROR. The first
 * Log call opens or appends the file, falling back to numbered names when that fails, and every
 * later write goes through the same StreamWriter. A write failure sets _Failed, which silences all
 * further logging for this instance.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

/*
 * log facility
 */

namespace GenericParameterSelect
{
    [ComVisible(false)]
    public class CLog : ILog
    {
        private bool _Initialized;
        private bool _Failed;
        private string _FileName;
        private LOGLEVEL _LogLevel;
        private StreamWriter _Out;

        public CLog()
        {
            _Initialized = false;
            _Failed = false;
            string tempPath;
            // Tries "tmp", then "temp", then the fixed c:\tmp folder, and adds a trailing
            // backslash so the file name joins cleanly.
            tempPath = System.Environment.GetEnvironmentVariable("tmp");
            if (tempPath == null)
                tempPath = System.Environment.GetEnvironmentVariable("temp");
            if (tempPath == null)
                tempPath = @"c:\tmp";
            if (!tempPath.EndsWith(@"\"))
                tempPath += @"\";
            _FileName = tempPath + @"parsel.txt";
            _LogLevel = LOGLEVEL.ERROR;
        }

        ~CLog()
        {
            // Closes only when the file was opened, since _Out is null before the first successful
            // Log.
            if (_Initialized)
                Close();
        }

        public void Close()
        {
            try
            {
                // Exceptions, including one from a null _Out, are swallowed so Close can be called
                // in any state.
                _Out.Close();
            }
            catch (Exception)
            {
            }
        }

        public LOGLEVEL GetLogLevel()
        {
            return _LogLevel;
        }

        private bool LogOpenFile(string filename)
        {
            try
            {
                // Appending keeps lines from earlier sessions; CreateText is used only when the
                // file does not exist yet.
                if (File.Exists(filename) == true)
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
            // If every open attempt fails, both flags stay false, so the next Log call tries all
            // the names again.
            if (!_Initialized && !_Failed)
            {
                if (LogOpenFile(_FileName) == true)
                {
                    _Initialized = true;
                }
                else
                {
                    for (int i = 0; i < 100; i++)
                    {
                        // Tries the base name with suffixes 00 through 99, such as parsel.txt00,
                        // and keeps the first one that opens.
                        if (LogOpenFile(_FileName + i.ToString("00")) == true)
                        {
                            _Initialized = true;
                            break;
                        }
                    }
                }
            }

            if (_Initialized && !_Failed)
            {
                // The prefix is the current date and time text, a dot, the milliseconds padded to
                // three digits (7 becomes 007) and a colon.
                text = DateTime.Now.ToString() + "." + DateTime.Now.Millisecond.ToString().PadLeft(3, '0') + ":" + text;
                if (text.EndsWith("\n") == false)
                    text += "\n";
                try
                {
                    _Out.Write(text);
                    _Out.Flush();
                }
                catch
                {
                    _Failed = true;
                }
            }
        }

        public void Log(LOGLEVEL loglevel, string text)
        {
            // With the default level ERROR, only messages whose level is not greater than ERROR
            // are written.
            if (loglevel <= _LogLevel)
            {
                Log(text);
            }
        }
    }
}
