using System;
using System.Collections;
using System.Threading;
using System.Drawing.Printing;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml;
using System.Diagnostics;
using SDKOCPRINTTYPELIBLib;
using PrintUtility;
using JalleRex;

namespace SDKOCPrintEngineDC
{
	/// <summary>
	/// Holds all the objects that needs to be printed
	/// </summary>
	[ComVisible(false)]
	public class clsModulePrint
	{
		/// <summary>
		/// Printable module
		/// </summary>
		public ISDKOCModulePrint ModulePrint = null;

		/// <summary>
		/// Module additional progress message
		/// </summary>
		public string AdditionalProgress = "";

		/// <summary>
		/// Output file name
		/// </summary>
		public string OutputFileName = "";
		
		/// <summary>
		/// Module XML catalog entry
		/// </summary>
		public string XMLCatalogEntry = "";

		/// <summary>
		/// Printing job status (one of enumPrintJobStatus)
		/// </summary>
		public enumPrintJobStatus PrintStatus;

		/// <summary>
		/// Printer Settings
		/// </summary>
		public PrinterSettings PrinterSettings = null;

		/// <summary>
		/// Page Settings
		/// </summary>
		public PageSettings PageSettings = null;

		/// <summary>
		/// Printing queue
		/// </summary>
		/// <param name="module">printable module</param>
		/// <param name="xmlCatalogEntry">modules XML catalog entry used for printing</param>
		/// <param name="printerSettings">Printer settings</param>
		/// <param name="pageSettings">Page Settings</param>
		public clsModulePrint(ISDKOCModulePrint module, string xmlCatalogEntry, 
			PrinterSettings printerSettings, PageSettings pageSettings)
		{
			ModulePrint = module;
			XMLCatalogEntry = xmlCatalogEntry;
			PrintStatus = enumPrintJobStatus.eStatusSetupPrinter;
			PrinterSettings = printerSettings;
			PageSettings = pageSettings;
		}

		/// <summary>
		/// Destroys clsModulePrint class
		/// </summary>
		public void Destroy()
		{
			ModulePrint = null;
			PrinterSettings = null;
			HeaFoo = null;
		}

		public string Description = "";

		public ISDKOCPrintCallbackHeaFoo HeaFoo = null;
	}

	/// <summary>
	/// PrintDocumentImpl class contains Print document implementation
	/// </summary>
	[ComVisible(false)]
	public class clsPrintDocument
	{
		// Printable module
		private ISDKOCPrintCallbackDC	m_Module = null;

		// Module XML catalog entry
		private string	m_XMLCatalogEntry = "";

		// Module cancel flag
		private bool	m_bCancel = false;

		// Module status
		private enumModuleStatus		m_eModuleStatus = enumModuleStatus.eStatusNoError;

		// More pages flag
		private bool		m_bMorePages = false;

		// Module ID
		private string		m_Id = "";

		// Error flag
		private bool		m_bErrors = false;

		/// <summary>
		/// Printer settings
		/// </summary>
		public PrinterSettings PrinterSettings = null;

		/// <summary>
		/// Page settings
		/// </summary>
		public PageSettings PageSettings = null;

		/// <summary>
		/// Output file name
		/// </summary>
		public string OutputFileName = "";

		/// <summary>
		/// Error message
		/// </summary>
		public string ErrorMessage = "";

		/// <summary>
		/// Error type
		/// </summary>
		public enumErrors ErrorType = enumErrors.errorNoErrors;

		/// <summary>
		/// Header and footer callback
		/// </summary>
		public ISDKOCPrintCallbackHeaFoo HeaFoo = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public clsPrintDocument()
		{
			m_Module = null;
			m_Id = "";
		}

		/// <summary>
		/// Destructor
		/// </summary>
		public void Destroy()
		{
			m_Module = null;
			HeaFoo = null;
		}

		/// <summary>
		/// Module property (get/set)
		/// </summary>
		public ISDKOCModulePrint ModulePrint
		{
			get
			{
				return (ISDKOCModulePrint)m_Module;
			}
			set
			{
				m_Module = null;
				m_Module = (ISDKOCPrintCallbackDC)value;
			}
		}

		/// <summary>
		/// Module XML catalog entry (get/set)
		/// </summary>
		public string XMLCatalogEntry
		{
			get
			{
				return m_XMLCatalogEntry;
			}
			set
			{
				m_XMLCatalogEntry = value;
			}
		}

		/// <summary>
		/// Module ID (get/set)
		/// </summary>
		public string ModuleID
		{
			get
			{
				return m_Id;
			}
			set
			{
				m_Id = value;
			}
		}
		
		/// <summary>
		/// Cancel printing (set)
		/// </summary>
		public bool Cancel
		{
			set
			{
				m_bCancel = value;
			}
		}

		/// <summary>
		/// Module status (set)
		/// </summary>
		public enumModuleStatus ModuleStatus
		{
			set
			{
				m_eModuleStatus = value;
			}
		}
		
		/// <summary>
		/// Error exists (get)
		/// </summary>
		public bool ErrorExists
		{
			get
			{
				return m_bErrors;
			}
		}

		/// <summary>
		/// Call module OnBeginPrint and notify output engine if module wants to cancel printing
		/// </summary>
		/// <param name="bCancel">Printing cancel flag</param>
		/// <returns>void</returns>
		private void onBeginPrint(ref bool bCancel)
		{
			// set printing cancel flag
			m_bCancel = false;
			if (m_Module == null)
			{
				bCancel = true;
				return;
			}
			// set printing cancel
			bCancel = true;
			// no errors in the beginning
			m_bErrors = false;
			// check if module has to be notified about beginning of printing
			if (m_Module != null && m_XMLCatalogEntry != "")
			{
				int	iCancel = 0;
				try
				{
					m_Module.OnBeginPrint(m_Id, m_XMLCatalogEntry, ref iCancel);
					m_bCancel = Convert.ToBoolean(iCancel);
					bCancel = m_bCancel;
					m_bMorePages = true;
				}
				catch
				{
					m_bErrors = true;
					ErrorType = enumErrors.errorOnBeginPrint;
				}
			}
		}

		/// <summary>
		/// Notify printable module that printing has been canceled
		/// </summary>
		/// <returns>void</returns>
		private void onEndPrintWithError()
		{
			// check if module exists and if there is any error
			if (m_Module != null)
			{
				try
				{
					m_Module.OnEndPrint(m_Id, enumModuleStatus.eStatusPrintingCancel);
				}
				catch
				{
					m_bErrors = true;
					ErrorType = enumErrors.errorOnEndPrint;
				}
			}
			// reset printing variables
			m_bCancel = false;
			m_bMorePages = false;
		}

		/// <summary>
		/// Notify module that printing is finished
		/// </summary>
		/// <returns>void</returns>
		private void onEndPrint()
		{
			// check if module exists and if there is any error
			if (m_Module != null)
			{
				try
				{
					m_Module.OnEndPrint(m_Id, m_eModuleStatus);
				}
				catch
				{
					m_bErrors = true;
					ErrorType = enumErrors.errorOnEndPrint;
				}
			}
			// reset printing variables
			m_bCancel = false;
			m_bMorePages = false;
		}

		/// <summary>
		/// Module OnPrintPage wrapper, notifies printable module that printing has been canceled
		/// </summary>
		/// <param name="bCancel">Cancel when error flag parameter</param>
		/// <returns>void</returns>
		private void onPrintPage(int hDC, ref bool bCancel)
		{
			// check if module exists
			if (m_Module != null)
			{
				int		iCancel = 0;
				int		iPageComplete = 0;
				int		iTimeout = 0;
				bool	bPageComplete = false;

				bCancel = true;
				if (m_bMorePages)
				{
					try
					{
						// check for backend cancel
						if (!m_bCancel)
						{
							m_Module.OnPrintNextPage(m_Id, hDC, ref iCancel);
							m_bCancel = Convert.ToBoolean(iCancel);
							bCancel = m_bCancel;
						}
						do
						{
							iPageComplete = m_Module.IsPageComplete(m_Id, ref iCancel);
							m_bCancel = Convert.ToBoolean(iCancel);
							bPageComplete = Convert.ToBoolean(iPageComplete);
							iTimeout++;
						}
						while (bPageComplete == false && !m_bCancel && iTimeout < 15);
					}
					catch
					{
						m_bErrors = true;
						ErrorType = enumErrors.errorOnPrintPage;
					}
				}
			}
		}

		/// <summary>
		/// Method is used when printing more than one page, because it indicates when printing has to
		/// stop
		/// </summary>
		/// <returns></returns>
		private bool isNextPageAvailable()
		{
			bool	bAvailable = false;
			int		iAvailable = 0;
			if (m_Module != null)
			{
				try
				{
					iAvailable = m_Module.IsNextPageAvailable(m_Id);
				}
				catch
				{
					m_bErrors = true;
					ErrorType = enumErrors.errorOnPrintPage;
				}
				if (iAvailable != 0)
				{
					bAvailable = true;
				}
			}
			return bAvailable;
		}

		/// <summary>
		/// Call print header
		/// </summary>
		/// <param name="DC">Document context for printing on Windows platform</param>
		/// <param name="pageBounds">Page bounds</param>
		/// <returns>void</returns>
		private void printHeader(int DC, System.Drawing.RectangleF pageBounds)
		{
			if (HeaFoo != null)
			{
				HeaFoo.DrawHeaderDirect(DC, (int)pageBounds.X, (int)pageBounds.Y,
					(int)pageBounds.Width, (int)pageBounds.Height, 1);
			}
		}

		/// <summary>
		/// Call print footer
		/// </summary>
		/// <param name="DC">Document context for printing on Windows platform</param>
		/// <param name="pageBounds">Page bounds</param>
		/// <returns>void</returns>
		private void printFooter(int DC, System.Drawing.RectangleF pageBounds)
		{
			if (HeaFoo != null)
			{
				HeaFoo.DrawFooterDirect(DC, (int)pageBounds.X, (int)pageBounds.Y,
					(int)pageBounds.Width, (int)pageBounds.Height, 1);
			}
		}

		/// <summary>
		/// Method increases page number
		/// </summary>
		/// <returns>void</returns>
		private void increasePageNumber()
		{
			if (HeaFoo != null)
			{
				HeaFoo.IncreasePageNumber();
			}
		}

		/// <summary>
		/// Update printer settings
		/// </summary>
		/// <param name="printUtility">Print utility</param>
		/// <returns>void</returns>
		private void updatePrinterSettings(ref clsPrintUtility printUtility)
		{
			printUtility.dmCollate = Convert.ToInt32(PageSettings.PrinterSettings.Collate);
			printUtility.dmColor = (short) (Convert.ToInt32 (PageSettings.Color) + 1); // select correct value for SDK
			printUtility.dmCopies = PageSettings.PrinterSettings.Copies;
			printUtility.dmOrientation = (short) (Convert.ToInt32 (PageSettings.Landscape) + 1);  // correct value for SDK
			printUtility.dmPaperSize = (int)System.Convert.ToInt16(PageSettings.PaperSize.Kind);
			printUtility.dmPaperLength = (int)System.Convert.ToInt16(2.54 * PageSettings.PaperSize.Height);
			printUtility.dmPaperWidth = (int)System.Convert.ToInt16(2.54 * PageSettings.PaperSize.Width);
			printUtility.dmPrintQuality = (int)System.Convert.ToInt16(PageSettings.PrinterResolution.X);
			printUtility.dmYResolution = (int)System.Convert.ToInt16(PageSettings.PrinterResolution.Y);
		}

		/// <summary>
		/// Main print function, handles initialization, rendering process and clean-up
		/// </summary>
		/// <param name="hDC">document context handle</param>
		/// <returns></returns>
		public void Print(int hDC)
		{
			// no error, at the beginning
			ErrorType = enumErrors.errorNoErrors;
			bool bCancel = false;
			clsPrintUtility printUtility = new clsPrintUtility();
			onBeginPrint(ref bCancel);
			if (bCancel)
			{
				return;
			}
			if (printUtility != null)
			{
				// add postscript extension to allow windows "CUTEPS" driver to recognize
				// that binary data type is used
				if (OutputFileName != "")
				{
					OutputFileName += ".ps";
				}
				updatePrinterSettings(ref printUtility);
				// if document context exists go to printing
				if (hDC != 0)
				{
					m_bMorePages = true;
					// print every page
					while (bCancel == false && m_bMorePages)
					{
						bCancel = false;
						m_bMorePages = isNextPageAvailable();
						if (m_bMorePages)
						{
							// begin printing task
							if (printUtility.BeginPage(hDC))
							{
								Graphics printDC = Graphics.FromHdc((IntPtr)hDC);
								RectangleF pageBounds = printDC.VisibleClipBounds;
								if(pageBounds.X < PageSettings.Margins.Left)
									pageBounds.X = PageSettings.Margins.Left - pageBounds.X;
								if(pageBounds.Y < PageSettings.Margins.Top)
									pageBounds.Y = PageSettings.Margins.Top - pageBounds.Y;
								pageBounds.Width = pageBounds.Width - 2*pageBounds.X;
								pageBounds.Height = pageBounds.Height - 2*pageBounds.Y;
								printDC.Dispose();
								printDC = null;
								printUtility.StoreContext(hDC);

								onPrintPage(hDC, ref bCancel);
								printUtility.RestoreContext(hDC);

								printHeader(hDC, pageBounds);
								printFooter(hDC, pageBounds);
								// end page printing task
								if (printUtility.EndPage(hDC) == false)
								{
									m_bErrors = true;
									bCancel = true;
									ErrorType = enumErrors.errorOnEndPrintPage;
								}
								// increase physical count
								increasePageNumber();
							}
							else
							{
								// error in beginning page printing
								m_bErrors = true;
								bCancel = true;
								ErrorType = enumErrors.errorOnBeginPrintPage;
							}
						}
					}
				}
				else
				{
					// error in document context (error in printer initialization)
					m_bErrors = true;
					ErrorType = enumErrors.errorInitPrinter;
				}
			}
			else
			{
				// error in initialization printer device
				m_bErrors = true;
				ErrorType = enumErrors.errorInitPrinter;
			}

			if (ErrorType != enumErrors.errorNoErrors)
			{
				onEndPrintWithError();
			}
			else
			{
				onEndPrint();
			}
		}
	}

	/// <summary>
	/// SDK2PrintEngineDC print engine
	/// </summary>
	[Guid("DDDC059A-2FC0-44c9-B399-E09BD663B5D7"),
	ProgId("SDKOCPrintEngine.SDKOCPrintEngineDC")]
	public class clsSDKOCPrintEngineDC : ISDKOCPrintEngine
	{
		// error messages, some derived from CrystalReports Print Engine
		private const string c_sErrorInPrintQueueManagement		= "Error in SDKPrintCrystal engine queue management";
		private const string c_sErrorCallbackNotFound			= "Callback interface is not implemented in printing job";
		private const string c_sErrorInXMLConfig				= "Error in module XML configuration";
		private const string c_sErrorOnBeginPrint				= "Error in OnBeginPrint callback call";
		private const string c_sErrorOnEndPrint					= "Error in OnEndPrint callback call";
		private const string c_sErrorOnPrintPage				= "Error in OnPrintPage callback call";
		private const string c_sErrorOnBeginPrintPage			= "Error in OnBeginPrintPage printer call";
		private const string c_sErrorOnEndPrintPage				= "Error in OnEndPrintPage printer call";
		private const string c_sErrorInvalid					= "Module is invalid or doesn't support printing";
		private const string c_sErrorUnknown					= "Unexpected error during the print:\n";
		private const string c_sErrorInitPrinter				= "Printer initialization error";
		private const string c_sModuleName						= "DC Print Engine";

		// document context where we print
		private	int					_printHDC;
		// print queue, list of Print Jobs 
		private		ArrayList				m_printQueue = null;
		// print thread 
		private		System.Threading.Thread	m_PrintThread = null;	
		// print queue access MUTEX
		private		Mutex					m_muxPrintQueueAccess = null;
		// new job event
		private		ManualResetEvent		m_eventNewJob = null;
		// printing thread cancel flag 
		private		bool			m_bCancel = false;
		// total number of print jobs
		private		int				m_iNumberOfJobs = 0;
		// clsPrintDocument class for executing printing task
		private		clsPrintDocument m_PrintDoc = null;
		// to how much jobs other then current printing module / page are we allowed to progress
		private		int				m_iJobsToPrint = 0;
		// errors found so far
		private		string			m_Errors = "";
		/// <summary>
		/// Default constructor
		/// </summary>
		public clsSDKOCPrintEngineDC()
		{
			// queue is empty
			m_iNumberOfJobs = 0;
			// create print queue
			m_printQueue = new ArrayList();
			// create critical section
			m_muxPrintQueueAccess = new Mutex();
			// create print thread
			m_eventNewJob = new ManualResetEvent(false);
			m_bCancel = false;
			m_PrintDoc = new clsPrintDocument();
			m_PrintThread = new System.Threading.Thread(new ThreadStart (PrintThreadImpl));
			if (m_PrintThread != null)
			{
				// set name
				m_PrintThread.Name = c_sModuleName;
				// start thread
				m_PrintThread.Start();
			}
		}

		/// <summary>
		/// Destroys clsSDKOCPrintEngineDC module
		/// </summary>
		public void Destroy()
		{
			// queue is empty
			m_iNumberOfJobs = 0;
			// terminate print thread
			if (m_PrintThread != null)
			{
				// if thread is running or waiting stop it 
				if (m_PrintThread.ThreadState == System.Threading.ThreadState.Running
					|| m_PrintThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
				{
					m_bCancel = true;
					m_eventNewJob.Set();
					m_PrintThread.Join();
				}
			}
			// empty queue
			if (m_printQueue != null)
			{
				for (int i=0; i<m_printQueue.Count; i++)
				{
					((clsModulePrint)m_printQueue[i]).Destroy();
				}
				m_printQueue.Clear();
				m_printQueue = null;
			}
			// destroy MUTEX
			if (m_muxPrintQueueAccess != null)
			{
				m_muxPrintQueueAccess.Close();
				m_muxPrintQueueAccess = null;
			}
			// destroy EVENT
			if (m_eventNewJob != null)
			{
				m_eventNewJob.Close();
				m_eventNewJob = null;
			}
			m_bCancel = false;
			if (m_PrintDoc != null)
			{
				m_PrintDoc.Destroy();
			}
			GC.Collect();
		}

		/// <summary>
		/// Print thread 
		/// </summary>
		/// <returns>void</returns>
		private void PrintThreadImpl()
		{
			clsModulePrint	module;
			bool		bQueueEmpty;

			while (m_bCancel == false)
			{
				// wait for new job event signal
				m_eventNewJob.WaitOne();
				// reset event
				m_eventNewJob.Reset();
				if (m_bCancel == false)
				{
					// try to print every module in print queue
					do
					{
						bQueueEmpty = true;
						module = null;
						if (m_bCancel == false)
						{
							// do print queue operation
							if (m_muxPrintQueueAccess.WaitOne())
							{
								// if queue isn't empty pick print job, 
								// but don't pop it, finish 
								// the job and then pop it
								if (m_printQueue.Count > 0)
								{
									// get first print job, jobs marked with error are passed
									int iJob = 0;
									while (iJob < m_printQueue.Count - 1
										&& ((clsModulePrint)m_printQueue[iJob]).PrintStatus == enumPrintJobStatus.eStatusError)
									{
										iJob++;
									}
									module = ((clsModulePrint)m_printQueue[iJob]);
									// queue is not empty
									bQueueEmpty = false;
									// if every job is marked with error there is none to print
									if (module.PrintStatus == enumPrintJobStatus.eStatusError)
									{
										module = null;
									}
								}
								// release queue to other threads operation
								m_muxPrintQueueAccess.ReleaseMutex();
							}
							if (module != null)
							{
								doPrint(ref module);
								// if there is error break cycle and go to signaled state
								if (module.PrintStatus == enumPrintJobStatus.eStatusError)
								{
									break;
								}
								// do print queue operation
								if (m_muxPrintQueueAccess.WaitOne())
								{
									// if queue isn't empty then delete ready module and pop it from queue
									if (m_printQueue.Count > 0)
									{
										module.Destroy();
										m_printQueue.Remove(module);
										m_iJobsToPrint--;
									}
									// queue is empty
									bQueueEmpty = true;
									if (m_printQueue.Count > 0)
									{
										bQueueEmpty = false;
									}
									// release queue to other threads operation
									m_muxPrintQueueAccess.ReleaseMutex();
								}
							}
							else
							{
								m_Errors = c_sErrorInPrintQueueManagement;
								// nothing to print, go to signaled state
								break;
							}
						}
					}
					while (bQueueEmpty == false && m_bCancel == false
								&& m_iJobsToPrint > 0);
					// if queue is empty set jobs to 0
					if (bQueueEmpty)
					{
						m_iNumberOfJobs = 0;
					}
				}
			} // end of thread while
		}

		/// <summary>
		/// Print implementation of module
		/// </summary>
		/// <param name="module">Printable module</param>
		/// <returns>void</returns>
		private void doPrint(ref clsModulePrint module)
		{
			try
			{
				if (module.ModulePrint != null && module.XMLCatalogEntry != "")
				{
					// create print document
					if (m_PrintDoc != null)
					{
						// start printing (set id for printable module not to change)
						module.PrintStatus = enumPrintJobStatus.eStatusPrinting;
						try
						{
							// get print document
							m_PrintDoc.ModulePrint = (ISDKOCModulePrint) module.ModulePrint;
						}
						catch
						{
							module.PrintStatus = enumPrintJobStatus.eStatusError;
							m_Errors = c_sErrorCallbackNotFound;
							return;
						}
						// set print document output filename (for example in EPS section)
						m_PrintDoc.OutputFileName = module.OutputFileName;
						// set module XML catalog entry
						m_PrintDoc.XMLCatalogEntry = module.XMLCatalogEntry;
						// set printer settings
						m_PrintDoc.PrinterSettings = module.PrinterSettings;
						// set page settings
						m_PrintDoc.PageSettings = module.PageSettings;
						// set header
						m_PrintDoc.HeaFoo = module.HeaFoo;
						try
						{
							// get module XML catalog and read module id
							XmlDocument dom = new XmlDocument();
							dom.XmlResolver = null;
							if (module.XMLCatalogEntry != "")
							{
								dom.LoadXml(module.XMLCatalogEntry);
								XmlNode printData = clsXml.GetNode ("//PrintCatalogEntry/PrintData", dom);
								if (printData == null)
								{
									printData = clsXml.GetNode ("//x:PrintCatalogEntry/PrintData", dom);
								}
								if (printData != null)
								{
									// treat this result as attribute in PrintData element
									XmlAttribute xmlAttribute = (XmlAttribute)printData.Attributes.GetNamedItem("orientation");
									if (xmlAttribute != null)
									{
										module.PageSettings.Landscape = xmlAttribute.Value == "landscape";
									}
									xmlAttribute = (XmlAttribute)printData.Attributes.GetNamedItem("colorPrint");
									if (xmlAttribute != null)
									{
										module.PageSettings.Color = xmlAttribute.Value == "true";
									}
								}
								printData = clsXml.GetNode ("//PrintCatalogEntry/PrintData/ModuleData", dom);
								if (printData == null)
								{
									printData = clsXml.GetNode ("//x:PrintCatalogEntry/PrintData/ModuleData", dom);
								}
								if (printData != null)
								{
									// treat this result as attribute in PrintData element
									XmlAttribute xmlAttribute = (XmlAttribute)printData.Attributes.GetNamedItem("id");
									if (xmlAttribute != null)
									{
										m_PrintDoc.ModuleID = xmlAttribute.Value;
									}
								}
							}
						}
						catch
						{
							module.PrintStatus = enumPrintJobStatus.eStatusError;
							m_Errors = c_sErrorInXMLConfig;
						}

						m_PrintDoc.Print(_printHDC);

						// check if there has been any error in printing
						if (m_PrintDoc.ErrorExists)
						{
							module.PrintStatus = enumPrintJobStatus.eStatusError;
							switch (m_PrintDoc.ErrorType)
							{
								case enumErrors.errorOnBeginPrint :
									m_Errors = c_sErrorOnBeginPrint;
									break;
								case enumErrors.errorOnEndPrint :
									m_Errors = c_sErrorOnEndPrint;
									break;
								case enumErrors.errorOnPrintPage :
									m_Errors = c_sErrorOnPrintPage;
									break;
								case enumErrors.errorOnBeginPrintPage :
									m_Errors = c_sErrorOnBeginPrintPage;
									break;
								case enumErrors.errorOnEndPrintPage :
									m_Errors = c_sErrorOnEndPrintPage;
									break;
								case enumErrors.errorInitPrinter :
									m_Errors = c_sErrorInitPrinter;
									break;
							}
						}
					}
					else
					{
						// unexpected error
						module.PrintStatus = enumPrintJobStatus.eStatusError;
						m_Errors = c_sErrorUnknown;
					}
				}
				else
				{
					m_Errors = c_sErrorInvalid;
					module.PrintStatus = enumPrintJobStatus.eStatusError;
				}
			}
			catch (Exception generic)
			{
				module.PrintStatus = enumPrintJobStatus.eStatusError;
				m_Errors = c_sErrorUnknown + 
					generic.Message;
			}
		}

		public int AddPrintJob(string strModuleDescription, ISDKOCModulePrint Module, ISDKOCPrintCallbackHeaFoo HeaFoo, string XMLCatalogEntry,
											 object PrinterSettings, object PageSettings, string outputFileName)
		{ 
			int	iSuccess = 0;

			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				// add module to queue
				clsModulePrint clsModule = new clsModulePrint (Module, XMLCatalogEntry, 
					((PrinterSettings)PrinterSettings), ((PageSettings)PageSettings));
				clsModule.OutputFileName = outputFileName;
				clsModule.HeaFoo = HeaFoo;
				clsModule.Description = strModuleDescription;
				m_printQueue.Add (clsModule);
				
				// increase number of jobs
				m_iNumberOfJobs++;

				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
				
				iSuccess = -1;
			}
			return iSuccess;
		}

		/// <summary>
		/// Finalize class
		/// </summary>
		/// <returns>void</returns>
		public void Finalize()
		{
			// call destructor
			Destroy();
		}

		/// <summary>
		/// Get status of the print queue (empty/busy/error)
		/// </summary>
		/// <returns>status of the print queue</returns>
		public enumPrintQueueStatus GetPrintQueueStatus()
		{
			enumPrintQueueStatus iStatus = enumPrintQueueStatus.ePQEmpty;

			// if print thread runs and isn't waiting OR there are print jobs
			if ((m_PrintThread.IsAlive && m_PrintThread.ThreadState != System.Threading.ThreadState.WaitSleepJoin)
				|| m_printQueue.Count > 0)
			{
				iStatus = enumPrintQueueStatus.ePQBusy;
			}

			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				// first integrate status of all printing jobs
				for (int i=0; i<m_printQueue.Count; i++)
				{
					if (((clsModulePrint)m_printQueue[i]).PrintStatus == enumPrintJobStatus.eStatusError)
					{
						iStatus = enumPrintQueueStatus.ePQError;
						break;
					}
				}
				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
			}
			return iStatus;
		}

		/// <summary>
		/// Cancel all print jobs
		/// </summary>
		/// <param name="eStatus">module cancel status (succesfull terminated/error)</param>
		/// <returns>void</returns>
		public void CancelPrinting(enumModuleStatus eStatus)
		{
			// get print document
			m_PrintDoc.Cancel = true;
			m_PrintDoc.ModuleStatus = eStatus;

			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				m_PrintDoc.Cancel = true;
				// delete every module in queue OR mark that job has error status
				for (int i=0; i<m_printQueue.Count; i++)
				{
					// delete every module except for one that is printing right now
					if (((clsModulePrint)m_printQueue[i]).PrintStatus != enumPrintJobStatus.eStatusPrinting) 
					{
						((clsModulePrint)m_printQueue[i]).Destroy();
						m_printQueue.RemoveAt(i);
						i--;
					}
				}
				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
			}
			
			// cancel print thread
			m_bCancel = true;
			m_eventNewJob.Set();
			m_PrintThread.Join();
		}

		/// <summary>
		/// If eStatusTerminated is returned by GetPrintingJobStatus at last time, 
		/// RemoveJob function frees queue entries specified by iPosition
		/// </summary>
		/// <param name="iPosition">queue position</param>
		/// <remarks>call this function after check status with GetPrintingJobStatus and get report about
		/// terminated / error status</remarks>
		/// <returns>void</returns>
		public void RemoveJob(int iPosition)
		{
			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				// delete job from list
				if (iPosition < m_printQueue.Count)
				{
					// cancel print document if the job is printing right now
					if (((clsModulePrint)m_printQueue[iPosition]).PrintStatus == enumPrintJobStatus.eStatusPrinting)
					{
						m_PrintDoc.Cancel = true;
					}
					((clsModulePrint)m_printQueue[iPosition]).Destroy();
					m_printQueue.RemoveAt(iPosition);
				}
				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
			}
		}

		/// <summary>
		/// Get queue jobs status
		/// </summary>
		/// <param name="iQueuePosition">queue position</param>
		/// <param name="Status">print job status of the slot in queue</param>
		/// <param name="strModuleDescription">progress or description of the job</param>
		/// <returns></returns>
		public void GetPrintingJobStatus(int iQueuePosition, out enumPrintJobStatus Status, out string strModuleDescription)
		{
			strModuleDescription = "";
			Status = enumPrintJobStatus.eStatusError;
			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				// read attributes from selected job
				if (iQueuePosition < m_printQueue.Count)
				{
					Status = ((clsModulePrint)m_printQueue[iQueuePosition]).PrintStatus;
					switch (Status)
					{
						// get progress and job name from additional progress field
						case enumPrintJobStatus.eStatusPrinting :
							strModuleDescription = ((clsModulePrint)m_printQueue[iQueuePosition]).AdditionalProgress;
							break;
						case enumPrintJobStatus.eStatusError :
							strModuleDescription = ((clsModulePrint)m_printQueue[iQueuePosition]).Description;
							break;
						default :
							strModuleDescription = ((clsModulePrint)m_printQueue[iQueuePosition]).Description;
							break;
					}
				}
				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
			}
		}

		/// <summary>
		/// Get information about queue
		/// </summary>
		/// <param name="iNumberOfJobs">number of jobs</param>
		/// <param name="iNumberOfPendingJobs">number of pending jobs</param>
		/// <returns>void</returns>
		public void GetQueueInformation(out int iNumberOfJobs, out int iNumberOfPendingJobs)
		{
			iNumberOfJobs = 0;
			iNumberOfPendingJobs = 0;
			// do print queue operation
			if (m_muxPrintQueueAccess.WaitOne())
			{
				iNumberOfJobs = m_iNumberOfJobs;
				iNumberOfPendingJobs = m_printQueue.Count;
				// release queue to other threads operation
				m_muxPrintQueueAccess.ReleaseMutex();
			}
		}

		/// <summary>
		/// StartPrint starts printing of first iNumJobsToPrint from print queue
		/// </summary>
		/// <param name="iNumJobsToPrint">number of jobs to print</param>
		public void StartPrint(int iNumJobsToPrint)
		{
			m_Errors = "";
			// if print thread is waiting, set it to ready to print 
			if (iNumJobsToPrint > 0)
			{
				m_iJobsToPrint = iNumJobsToPrint;
				m_eventNewJob.Set();
			}
		}

		/// <summary>
		/// Set printer HDC (catched from print() of this module before)
		/// </summary>
		/// <param name="printHDC">printer HDC</param>
		/// <returns>void</returns>
		public void SetPrintHDC(uint printHDC)
		{
			_printHDC = (int)printHDC;
		}

		/// <summary>
		/// Get errors from this module
		/// </summary>
		/// <returns></returns>
		public string GetErrors()
		{
			string s = "";
			s = c_sModuleName + ":\n" + m_Errors;
			return s;
		}

		/// <summary>
		/// Get module id (if modules set ID in print() method)
		/// </summary>
		/// <returns></returns>
		public string GetModuleID()
		{
			string s = "";
			if (m_PrintDoc != null)
				s = m_PrintDoc.ModuleID;
			return s;
		}
	}
}
