using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Management;

namespace PrintUtility
{
    public class clsPrintUtility : System.Drawing.Printing.PrintDocument
    {
        private IntPtr _ipHDC = IntPtr.Zero;
        private System.Drawing.Graphics _graphics = null;
        private int _iMappingMode = 0;
        private int _iHMarginLeft = 0;
        private int _iHMarginRight = 0;
        private const int _ciDMORIENT_PORTRAIT = 1;
        private const int _ciDMORIENT_LANDSCAPE = 2;
        private const int _ciDMCOLOR_MONOCHROME = 1;
        private const int _ciDMCOLOR_COLOR = 2;
        private int _idmCollate = 0;
        private int _idmColor = 0;
        private int _idmCopies = 1;
        private int _idmOrientation = 0;
        private int _idmPaperSize = 0;
        private int _idmPaperLength = 0;
        private int _idmPaperWidth = 0;
        private int _idmPrintQuality = 0;
        private int _idmYResolution = 0;
        private const int _ciDMCOLLATE_FALSE = 0;
        private const int _ciDMCOLLATE_TRUE = 1;
        private const int _ciDMRES_DRAFT = -1;
        private const int _ciDMRES_LOW = -2;
        private const int _ciDMRES_MEDIUM = -3;
        private const int _ciDMRES_HIGH = -4;
        private const int _iPHYSICALOFFSETX = 112;
        
        [StructLayout(LayoutKind.Sequential)]
        private struct DOCINFO
        {
            public int cbSize;
            [MarshalAs(UnmanagedType.LPStr)]
            public string _lpszDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string _lpszOutput;
            [MarshalAs(UnmanagedType.LPStr)]
            public string _lpszDatatype;
            public int fwType;
        }

        [DllImport("winspool.Drv", EntryPoint = "GetPrinterA", SetLastError = true,
            CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetPrinter(Int32 hPrinter, Int32 dwLevel, IntPtr pPrinter, Int32 dwBuf,
            out Int32 dwNeeded);

        [DllImport("gdi32", EntryPoint = "StartPage")]
        private static extern Int32 StartPage(Int32 hDC);

        [DllImport("gdi32", EntryPoint = "EndDoc")]
        private static extern int EndDoc(int hDC);

        [DllImport("gdi32", EntryPoint = "EndPage")]
        private static extern int EndPageGdi32(int hDC);

        [DllImport("gdi32.dll", EntryPoint = "SaveDC")]
        private static extern int SaveDC(int hdc);

        [DllImport("gdi32.dll", EntryPoint = "RestoreDC")]
        private static extern bool RestoreDC(int hdc, int nSavedDC);

        [DllImport("gdi32.dll", EntryPoint = "SetMapMode")]
        private static extern int SetMapMode(int hdc, int fnMapMode);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        
        [DllImport("gdi32.dll", EntryPoint = "StartDoc", CharSet = CharSet.Ansi)]
        static extern int StartDocGdi32(IntPtr hdc, [In] ref DOCINFO lpDocInfo);

        public int HMarginLeft
        {
            get { return _iHMarginLeft; }
        }

        public int HMarginRight
        {
            get { return _iHMarginRight; }
        }

        public int dmCollate
        {
            get { return _idmCollate; }
            set { _idmCollate = value; }
        }

        public int dmColor 
        {
            get { return _idmColor; }
            set { _idmColor = value; }
        }
        
        public int dmCopies
        {
            get { return _idmCopies; }
            set { _idmCopies = value; }
        }

        public int dmOrientation
        {
            get { return _idmOrientation; }
            set { _idmOrientation = value; }
        }

        public int dmPaperSize
        {
            get { return _idmPaperSize; }
            set { _idmPaperSize = value; }
        }

        public int dmPaperLength
        {
            get { return _idmPaperLength; }
            set { _idmPaperLength = value; }
        }

        public int dmPaperWidth
        {
            get { return _idmPaperWidth; }
            set { _idmPaperWidth = value; }
        }

        public int dmPrintQuality
        {
            get { return _idmPrintQuality; }
            set { _idmPrintQuality = value; }
        }

        public int dmYResolution
        {
            get { return _idmYResolution; }
            set { _idmYResolution = value; }
        }
        
        public clsPrintUtility() : base()
        {           
        }

        public bool GetPrinterHardwareMargins(string sPrinterName)
        {
            //the correct printer name has to be selected to get the correct horizontal margin information
            this.PrinterSettings.PrinterName = sPrinterName;
            Graphics gfx = this.PrinterSettings.CreateMeasurementGraphics();
            // The HDC is obtained here and released once the offset has been read.
            IntPtr hdc = gfx.GetHdc();

            // PHYSICALOFFSETX is in device units, so the margin depends on the printer resolution.
            // The right margin takes the same value because only the left offset is read.
            _iHMarginLeft = GetDeviceCaps(hdc, _iPHYSICALOFFSETX);
            _iHMarginRight = _iHMarginLeft;

            gfx.ReleaseHdc(hdc);
            gfx.Dispose();
  
            return true;
        }

        public bool IsEHPrinter(string sPrinter)
        {
            // Returns true when the name does not start with "E+H", and false when it does.
            return sPrinter.StartsWith("E+H") == false;
        }

        public bool IsPostscriptPrinter(string sPrinterName)
        {
            // Exact negation of IsEHPrinter, so this is true only for names that start with "E+H".
            return IsEHPrinter(sPrinterName) == false;
        }

        /// <summary>
        /// Returns the printer HDC to pass, cast to int, to the page and context methods. Returns
        /// IntPtr.Zero if the job could not start.
        /// </summary>
        public IntPtr StartPrintDocument(string sPrinterName, string sOutputFileName, bool bPrintToFile)
        {
            
            this.PrinterSettings.PrinterName = sPrinterName;

            // Color and orientation have to be set before the measurement graphics are created,
            // because the device context takes its settings at creation time.
            this.PrinterSettings.DefaultPageSettings.Color = (this.dmColor == _ciDMCOLOR_COLOR);
            this.PrinterSettings.DefaultPageSettings.Landscape = (this.dmOrientation == _ciDMORIENT_LANDSCAPE);
     
            _graphics = this.PrinterSettings.CreateMeasurementGraphics();

            _ipHDC = _graphics.GetHdc();
       
            // StartDoc returns a job id greater than zero on success. On failure the handle and
            // graphics are dropped and IntPtr.Zero is returned, so EndDocument will do nothing.
            if (StartDoc(_ipHDC, sOutputFileName, bPrintToFile) <= 0)
            {
                _graphics.ReleaseHdc(_ipHDC);
                _graphics.Dispose();
                _graphics = null;
                _ipHDC = IntPtr.Zero;
            }

            return _ipHDC;
        }
        
        private int StartDoc(IntPtr ipHDC, string sOutputFilename, bool bPrintToFile)
        {
            DOCINFO docInfo = new DOCINFO();

            // cbSize has to hold the marshalled size of the struct, or the call rejects the
            // structure.
            docInfo.cbSize = Marshal.SizeOf(typeof(DOCINFO));
            docInfo.fwType = 0;
            docInfo._lpszDatatype = null;
            docInfo._lpszDocName = null;
            docInfo._lpszOutput = null;

            // With no file name, the document name and output stay null. With print-to-file off,
            // the name is only used as the job title.
            if (sOutputFilename != null && sOutputFilename.Length > 0)
            {
                docInfo._lpszDocName = sOutputFilename;

                if (bPrintToFile == true)
                {
                    docInfo._lpszOutput = sOutputFilename;
                }
            }

            // The settings flag is only changed here; the output path in DOCINFO is what redirects
            // the job.
            this.PrinterSettings.PrintToFile = bPrintToFile;

            int iReturn = StartDocGdi32(ipHDC, ref docInfo);
            return iReturn;
        }

        public bool BeginPage(int iHDC)
        {
            bool bReturn = false;

            // Clears the saved level so RestoreContext on a new page does nothing until
            // StoreContext runs again.
            _iMappingMode = 0;

            int iStartPage = StartPage(iHDC);
            
            if (iStartPage > 0)
            {   
                bReturn = true;
            }

            return bReturn;
        }

        public bool EndPage(int iHDC)
        {
            bool bReturn = false;

            // Same reset as BeginPage, so a saved level never crosses a page boundary.
            _iMappingMode = 0;

            int iEndPage = EndPageGdi32(iHDC);
            if (iEndPage > 0)
            {
                bReturn = true;
            }
            
            return bReturn;
        }

        public bool StoreContext(int iHDC)
        {
            // SaveDC returns the saved-state level, or 0 on failure; that level is kept for
            // RestoreContext.
            _iMappingMode = SaveDC(iHDC);
            
            return _iMappingMode > 0;
        }

        public bool RestoreContext(int iHDC)
        {
            bool bReturn = false;
            
            // Only a positive level from a successful StoreContext allows a restore; after
            // BeginPage or EndPage the level is 0 and this returns false.
            if (_iMappingMode > 0)
            {
                bool bRestored = RestoreDC(iHDC, _iMappingMode);
            
                // RestoreDC brings back the mapping mode saved by StoreContext along with the rest
                // of the device context state.
                if (bRestored)
                {
                    bReturn = true;
                }
            }
            
            return bReturn;
        }

        public void EndDocument()
        {
            if (_ipHDC != IntPtr.Zero)
            {
                // Only a handle from a successful StartPrintDocument reaches this call. The fields
                // are cleared afterwards so a second call does nothing.
                EndDoc((int)_ipHDC);

                _graphics.ReleaseHdc(_ipHDC);
                _graphics.Dispose();
                
                _ipHDC = IntPtr.Zero;

                _graphics = null;
            }
        }
        
        /// <summary>
        /// Returns PrinterState, or 0 with all outputs null when no printer name matches exactly. A
        /// state of 0 alone does not mean the printer was not found.
        /// </summary>
        public UInt32 GetPrinterInformation(string sPrinterName, ref string sDriverName, ref string sLocation, 
            ref string sComment)
        {
            UInt32 uiState = 0;
            sDriverName = null;
            sLocation = null;
            sComment = null;
            
            ManagementScope scope = new System.Management.ManagementScope(@"\root\cimv2");
            scope.Connect();
            using (ManagementObjectSearcher queryObj = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
            using (ManagementObjectCollection colPrinters = queryObj.Get())
            foreach (ManagementObject obj in colPrinters)
            {
                // The comparison is exact and case-sensitive, so the name has to match the WMI
                // Name property.
                string sID = obj["Name"].ToString();
                if (sID == sPrinterName)
                {
                    sDriverName = ConvertToString(obj["DriverName"]);
                    sLocation = ConvertToString(obj["Location"]);
                    sComment = ConvertToString(obj["Comment"]);
                    uiState = Convert.ToUInt32(obj["PrinterState"]);
                    break;
                }
            }
            return uiState;
        }
        
        /// <summary>
        /// Returns null for a missing WMI property, not an empty string.
        /// </summary>
        private string ConvertToString(object o)
        {
            string s = null;
            
            if (o != null)
            {
                s = o.ToString();
            }
            
            return s;
        }
    }
 }
