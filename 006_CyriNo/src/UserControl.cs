using System;
using System.Runtime;
using System.Runtime.InteropServices;
using CWGenericSDKModule;
using SDKTYPELIBLib;
using System.Diagnostics;
using System.Reflection;

namespace CyriNo
{
    [Guid(ClassId)]
    public class UserControl : CWGenericSDKModule.CWBaseSDKControl, ISDKModule, ISDKUserInteraction
    {
        #region class members
        public const string ClassId = "450BAE43-64A9-4640-A5B0-AD91BF151941";
        #endregion
        public UserControl()
        {
            InitializeComponent();
        }

        #region ComRegistration
        // These routines perform the additional COM registration needed by the SDK host

        [ComRegisterFunction()]
        private static void ComRegister(Type t)
        {
            string regKey = @"CLSID\" + t.GUID.ToString("B");
            using (Microsoft.Win32.RegistryKey regCLSID = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(regKey, true))
            {
                // Tell Corel that this is an SDK module, using no special nonsense
                regCLSID.CreateSubKey("Control").Close();

                // This method is used by Corel so that the event handling in the SDK properly handles LDC events etc.
                using (Microsoft.Win32.RegistryKey key = regCLSID.CreateSubKey("MiscStatus"))
                    key.SetValue("", "131457" /*OLEMISC_SETCLIENTSITEFIRST | OLEMISC_RECOMPOSEONRESIZE | OLEMISC_INSIDEOUT | OLEMISC_CANTLINKINSIDE | OLEMISC_ACTIVATEWHENVISIBLE*/);

                using (Microsoft.Win32.RegistryKey key = regCLSID.CreateSubKey("TypeLib"))
                    // Force it to use the version we used to for the TypeLib 
                    key.SetValue("", Marshal.GetTypeLibGuidForAssembly(t.Assembly).ToString("B"));

                using (Microsoft.Win32.RegistryKey key = regCLSID.CreateSubKey("Version"))
                // Force it to use the version we registered with Corel Corp
                {
                    Version ver = t.Assembly.GetName().Version;
                    string version = string.Format("{0}.{1}", ver.Major, ver.Minor);
                    // A version of 0.0 is replaced because that value leads to a silent failure.
                    if (version == "0.0")  // default version leads to a silent failure
                        version = "1.0";
                    key.SetValue("", version);
                }
            }

        }

        [ComUnregisterFunction()]
        private static void ComUnregister(Type t)
        {
            string regKey = @"CLSID\" + t.GUID.ToString("B");
            // This removes the whole CLSID key, including the Control, MiscStatus, TypeLib and
            // Version subkeys added at registration.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(regKey);

        }
        #endregion COM Registration

        #region SDKMethods
        /// <summary>
        /// Parse the initialization string and store the filename we need to open
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="lFunctionId"></param>
        /// <param name="bstrInitialization"></param>
        /// <param name="pSDKManager"></param>
        void ISDKModule.Initialize(string moduleID, Int32 lFunctionId, string bstrInitialization, ISDKManager pSDKManager)
        {
            m_SDKManager = pSDKManager;
            m_bstrInitialization = bstrInitialization;

            m_DataPath = m_SDKManager.DDInformation.DataPath;

            int iLength = m_DataPath.Length;
            if (iLength > 0)
            {
                // Append a backslash only when one is missing, so that ErrorMessage can join the
                // folder and the file name directly. An empty path stays empty, and the file name
                // is then used on its own.
                if (m_DataPath[iLength - 1] != '\\')
                {
                    m_DataPath += "\\";
                }
            }
            // The file name is resolved once here and again on each language change. It is not
            // resolved when an error is reported.
            m_fileName = GetFileNameToBeOpen();
        }
        /// <summary>
        /// Determine the file to open again when the language ID changed
        /// </summary>
        /// <param name="strNewLanguageID"></param>
        void ISDKModule.OnLanguageIDChange(string strNewLanguageID)
        {
            m_fileName = GetFileNameToBeOpen();
        }
        /// <summary>
        /// Register to destroy ourselves immidiately
        /// </summary>
        /// <param name="moduleID"></param>
        /// <returns></returns>
        enumSDKQueryDisconnectResult ISDKModule.QueryDestroyModule(string moduleID)
        {
            // The module agrees to be destroyed at once and keeps no state that must survive.
            return enumSDKQueryDisconnectResult.Destroy;
        }
        /// <summary>
        /// Register to destroy ourselves immidiately
        /// </summary>
        /// <returns></returns>
        enumSDKQueryDisconnectResult ISDKModule.QueryDisconnect()
        {
            return enumSDKQueryDisconnectResult.Destroy;
        }
        #endregion SDKMethods

        #region UserInteraction
        /// <summary>
        /// Opens the document found for the current language
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="bstrErrorText"></param>
        public void ErrorMessage(string moduleID, string bstrErrorText)
        {
            // The error text is ignored. The document opens in whatever program the system associates
            // with its extension (xdg-open under Mono, whose shell execute never reaches an opener).
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + (m_DataPath + m_fileName).Replace('\\', '/') + "\"");
            else
                System.Diagnostics.Process.Start(m_DataPath + m_fileName);
        }
        public enumSDKMessageBoxButton MessageBox(string moduleID, string bstrText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault)
        {
            // No dialog is shown. The caller gets back the default button it passed in.
            return enDefault;
        }
        public void ProgressBar(string moduleID, string bstrTitle, Int16 sValue, bool bShow)
        {
            // NOOP 
        }
        public bool PrivateDialogEnabled()
        {
            return true;
        }
        public enumSDKMessageBoxButton InputBox(string moduleID, string bstrText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons,
            enumSDKMessageBoxButton enDefault, object varDefault, out object varResult)
        {
            // No input is asked for, so the default value is returned unchanged.
            varResult = varDefault;
            return enDefault;
        }
        #endregion UserInteraction

        #region private methods
        /// <summary>
        /// Parse the intialization string and find 
        /// 1) the local language document
        /// 2) the english document
        /// 3) use (include) the hardcoded default one
        /// </summary>
        /// <returns></returns>
        private string GetFileNameToBeOpen()
        {
            string strFileName = "";
            char[] delimitors = { '|' };
            bool bEnglishFound = false;
            string strEnglishFileName = "";

            if (m_SDKManager != null)
            {
                // The string is read as language and file pairs, such as
                // "de|Hilfe.pdf|en|Help.pdf". With language "de" this gives Hilfe.pdf, with "fr"
                // it gives Help.pdf, and with an empty string it gives the default.
                string[] parseFileNames = m_bstrInitialization.Split(delimitors);
                // The loop ends at the first token equal to the current language. Pairs after that
                // token, including an "en" pair, are never read.
                for (int i = 0; i < parseFileNames.Length && (bEnglishFound == false); i++)
                {
                    if (parseFileNames[i].Length > 0)	// Make sure there is something between the delimitor
                    {
                        // The "en" check runs before the language comparison, so a current
                        // language of "en" is handled here and reaches its file through the
                        // English fallback below.
                        if (parseFileNames[i] == "en")
                        {
                            if (i + 1 < parseFileNames.Length && parseFileNames[i + 1].Length > 0)
                            {
                                // The pre-increment consumes the file token, so a file name is
                                // never tested as a language code.
                                strEnglishFileName = parseFileNames[++i];
                            }
                            continue;
                        }
                        else if (parseFileNames[i] == m_SDKManager.DDInformation.LanguageIdentifier)
                        { // Potential match
                            // This is set even when the matched language has no file name. The
                            // search still stops, and the English or default name is used instead.
                            bEnglishFound = true;
                            if (i + 1 < parseFileNames.Length && parseFileNames[i + 1].Length > 0)
                            {	// Make sure there is something between the delimitor
                                strFileName = parseFileNames[i + 1];
                            }
                            continue;
                        }
                    }
                }
                // If there was no match, just use the English one
                if (strFileName == "")
                {
                    strFileName = strEnglishFileName;
                }
            }

            // This also covers a missing manager, where the setup string is never parsed.
            if (strFileName == "") // if the file name found is empty
            {
                strFileName = m_DefaultFileName;
            }
            return strFileName;
        }


        private void InitializeComponent()
        {
        }
        #endregion

        #region Variables
        private ISDKManager m_SDKManager;
        private string m_bstrInitialization;
        /// <summary>
        /// Both fields belong to this instance and hold the values set by its most recent
        /// Initialize or language change.
        /// </summary>
        private string m_fileName;
        private string m_DataPath;
        static readonly string m_DefaultFileName = @"DC_enu.PDF";

        #endregion
    }
}
