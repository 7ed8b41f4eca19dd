using System;
using System.IO;
using System.Reflection;

namespace CyriNo {
    class LogWriter {
        string m_exePath = string.Empty;
        /// <summary>
        /// Building an instance writes the message straight away.
        /// </summary>
        public LogWriter(string logMessage) {
            LogWrite(logMessage);
        }
        public void LogWrite(string logMessage) {
            // The log file sits beside this assembly, wherever it is loaded from.
            m_exePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            try {
                using (StreamWriter w = File.AppendText(m_exePath + "\\" + "EHOB1DC.log")) {
                    Log(logMessage, w);
                }
            } catch (Exception) {
            }
        }
        public void Log(string logMessage, TextWriter txtWriter) {
            try {
                txtWriter.Write("\r\nLog {0} {1} {2}: ", System.Reflection.Assembly.GetExecutingAssembly().FullName,
                DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                txtWriter.WriteLine("  :{0}", logMessage);
            } catch (Exception) {
            }
        }

    }
}
