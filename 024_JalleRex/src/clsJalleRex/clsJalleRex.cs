using System;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Xml;
using SDKOCPRINTTYPELIBLib;
using PrintUtility;
using JalleRex.Classes;
using enumModulePrintStatus = clsJalleRex.enumModulePrintStatus;

namespace JalleRex
{
	/// <summary>
	/// JalleRex print engine: prints the jobs of Tornado modules (ISDKOCPrintCallbackTornado) page by page
	/// onto the printer HDC, laid out by clsDrawing from the template and data the module returns
	/// </summary>
	[ProgId("SDKOCPrintEngine.JalleRex")]
	public class clsJalleRex : ISDKOCPrintEngine
	{
		#region constants

		// error messages
		private const string c_sErrorCallbackNotFound			= "Callback interface is not implemented in printing job";
		private const string c_sErrorInXMLConfig				= "Error in module XML configuration";
		private const string c_sErrorOnBeginPrint				= "Error in OnBeginPrint callback call";
		private const string c_sErrorOnGetResult				= "Error in OnGetResult callback call";
		private const string c_sErrorLayout						= "Error in layout template or data";
		private const string c_sErrorOnBeginPrintPage			= "Error in OnBeginPrintPage printer call";
		private const string c_sErrorOnEndPrintPage				= "Error in OnEndPrintPage printer call";
		private const string c_sErrorInvalid					= "Module is invalid or doesn't support printing";
		private const string c_sErrorUnknown					= "Unexpected error during the print:\n";
		private const string c_sErrorInitPrinter				= "Printer initialization error";
		private const string c_sModuleName						= "JalleRex Print Engine";
		private const string c_sProgressPage					= "Page ";

		// time between two IsPrintReady polls
		private const int		c_iPollInterval					= 50;

		#endregion

		#region members

		// document context where we print
		private int						m_printHDC = 0;
		// print queue, list of clsModulePrint jobs
		private ArrayList				m_printQueue = null;
		// print thread
		private Thread					m_PrintThread = null;
		// print queue access
		private object					m_QueueLock = new object();
		// new job event
		private AutoResetEvent			m_eventNewJob = null;
		// printing thread end flag
		private bool					m_bEnd = false;
		// cancel flag of the current job
		private bool					m_bCancel = false;
		// status of the module in print
		private enumModulePrintStatus	m_ModuleStatus = enumModulePrintStatus.psPending;
		// total number of print jobs
		private int						m_iNumberOfJobs = 0;
		// jobs allowed to print
		private int						m_iJobsToPrint = 0;
		// module id of the job in print
		private string					m_sModuleID = "";
		// errors found so far
		private string					m_Errors = "";

		#endregion

		/// <summary>
		/// Default constructor, starts the print thread
		/// </summary>
		public clsJalleRex()
		{
			m_printQueue = new ArrayList();
			m_eventNewJob = new AutoResetEvent(false);
			m_PrintThread = new Thread(new ThreadStart(printThreadImpl));
			m_PrintThread.Name = c_sModuleName;
			m_PrintThread.IsBackground = true;
			m_PrintThread.Start();
		}

		#region ISDKOCPrintEngine

		public int AddPrintJob(string strModuleDescription, ISDKOCModulePrint Module, ISDKOCPrintCallbackHeaFoo HeaFoo, string XMLCatalogEntry,
			object PrinterSettings, object PageSettings, string outputFileName)
		{
			clsModulePrint job = new clsModulePrint(Module, XMLCatalogEntry, (PrinterSettings)PrinterSettings, (PageSettings)PageSettings);
			job.OutputFileName = outputFileName;
			job.HeaFoo = HeaFoo;
			job.Description = strModuleDescription;
			lock (m_QueueLock)
			{
				m_printQueue.Add(job);
				m_iNumberOfJobs++;
			}
			return -1;
		}

		/// <summary>
		/// Ends the print thread and empties the queue
		/// </summary>
		public void Finalize()
		{
			m_bEnd = true;
			m_bCancel = true;
			m_eventNewJob.Set();
			m_PrintThread.Join();
			lock (m_QueueLock)
			{
				foreach (clsModulePrint job in m_printQueue)
				{
					job.Destroy();
				}
				m_printQueue.Clear();
				m_iNumberOfJobs = 0;
			}
		}

		/// <summary>
		/// Get status of the print queue (empty/busy/error)
		/// </summary>
		public enumPrintQueueStatus GetPrintQueueStatus()
		{
			enumPrintQueueStatus eStatus = enumPrintQueueStatus.ePQEmpty;
			lock (m_QueueLock)
			{
				foreach (clsModulePrint job in m_printQueue)
				{
					if (job.PrintStatus == enumPrintJobStatus.eStatusError)
					{
						return enumPrintQueueStatus.ePQError;
					}
					if (job.PrintStatus == enumPrintJobStatus.eStatusPrinting || m_iJobsToPrint > 0)
					{
						eStatus = enumPrintQueueStatus.ePQBusy;
					}
				}
			}
			return eStatus;
		}

		/// <summary>
		/// Cancels the job in print and removes the waiting ones
		/// </summary>
		public void CancelPrinting(enumModuleStatus eStatus)
		{
			lock (m_QueueLock)
			{
				for (int i = m_printQueue.Count - 1; i >= 0; i--)
				{
					clsModulePrint job = (clsModulePrint)m_printQueue[i];
					if (job.PrintStatus == enumPrintJobStatus.eStatusPrinting)
					{
						m_bCancel = true;
					}
					else
					{
						job.Destroy();
						m_printQueue.RemoveAt(i);
					}
				}
				m_iJobsToPrint = 0;
			}
		}

		/// <summary>
		/// Removes the job at iPosition; a job in print is cancelled and removed when it ends
		/// </summary>
		public void RemoveJob(int iPosition)
		{
			lock (m_QueueLock)
			{
				if (iPosition < m_printQueue.Count)
				{
					clsModulePrint job = (clsModulePrint)m_printQueue[iPosition];
					if (job.PrintStatus == enumPrintJobStatus.eStatusPrinting)
					{
						m_bCancel = true;
					}
					else
					{
						job.Destroy();
						m_printQueue.RemoveAt(iPosition);
					}
				}
			}
		}

		public void GetPrintingJobStatus(int iQueuePosition, out enumPrintJobStatus Status, out string strModuleDescription)
		{
			Status = enumPrintJobStatus.eStatusError;
			strModuleDescription = "";
			lock (m_QueueLock)
			{
				if (iQueuePosition < m_printQueue.Count)
				{
					clsModulePrint job = (clsModulePrint)m_printQueue[iQueuePosition];
					Status = job.PrintStatus;
					strModuleDescription = Status == enumPrintJobStatus.eStatusPrinting ? job.AdditionalProgress : job.Description;
				}
			}
		}

		public void GetQueueInformation(out int iNumberOfJobs, out int iNumberOfPendingJobs)
		{
			lock (m_QueueLock)
			{
				iNumberOfJobs = m_iNumberOfJobs;
				iNumberOfPendingJobs = m_printQueue.Count;
			}
		}

		/// <summary>
		/// Starts printing of the first iNumJobsToPrint jobs of the queue
		/// </summary>
		public void StartPrint(int iNumJobsToPrint)
		{
			m_Errors = "";
			if (iNumJobsToPrint > 0)
			{
				lock (m_QueueLock)
				{
					m_iJobsToPrint = iNumJobsToPrint;
				}
				m_eventNewJob.Set();
			}
		}

		public void SetPrintHDC(uint printHDC)
		{
			m_printHDC = (int)printHDC;
		}

		public string GetErrors()
		{
			return c_sModuleName + ":\n" + m_Errors;
		}

		public string GetModuleID()
		{
			return m_sModuleID;
		}

		#endregion

		#region print thread

		/// <summary>
		/// Print thread: prints the queue head until the jobs to print are done; a job in error
		/// stays in the queue until the host removes it
		/// </summary>
		private void printThreadImpl()
		{
			while (!m_bEnd)
			{
				m_eventNewJob.WaitOne();
				while (!m_bEnd)
				{
					clsModulePrint job = null;
					lock (m_QueueLock)
					{
						foreach (clsModulePrint queued in m_printQueue)
						{
							if (queued.PrintStatus != enumPrintJobStatus.eStatusError)
							{
								job = queued;
								break;
							}
						}
						if (job == null || m_iJobsToPrint <= 0)
						{
							m_iJobsToPrint = 0;
							break;
						}
						job.PrintStatus = enumPrintJobStatus.eStatusPrinting;
					}
					m_bCancel = false;
					doPrint(job);
					lock (m_QueueLock)
					{
						m_iJobsToPrint--;
						if (job.PrintStatus != enumPrintJobStatus.eStatusError)
						{
							job.Destroy();
							m_printQueue.Remove(job);
						}
					}
				}
			}
		}

		/// <summary>
		/// Prints one job: begins the print at the module, waits until its data is ready, gets the
		/// layout template and data and draws them page by page
		/// </summary>
		private void doPrint(clsModulePrint job)
		{
			ISDKOCPrintCallbackTornado module = job.ModulePrint as ISDKOCPrintCallbackTornado;
			if (module == null || job.XMLCatalogEntry == "")
			{
				setError(job, module == null && job.ModulePrint != null ? c_sErrorCallbackNotFound : c_sErrorInvalid);
				return;
			}

			m_sModuleID = "";
			try
			{
				readCatalogEntry(job);
			}
			catch
			{
				setError(job, c_sErrorInXMLConfig);
				return;
			}

			clsDrawing drawing = null;
			enumModuleStatus eEndStatus = enumModuleStatus.eStatusNoError;
			try
			{
				m_ModuleStatus = enumModulePrintStatus.psPending;
				if (module.OnBeginPrint(m_sModuleID, job.XMLCatalogEntry) != 1)
				{
					setError(job, c_sErrorOnBeginPrint);
					module.OnEndPrint(m_sModuleID, enumModuleStatus.eStatusPrintingCancel);
					return;
				}

				// wait until the module has its data
				while (!m_bCancel && module.IsPrintReady(m_sModuleID) != 1)
				{
					Thread.Sleep(c_iPollInterval);
				}
				if (m_bCancel)
				{
					module.OnPrintCancel(m_sModuleID);
					module.OnEndPrint(m_sModuleID, enumModuleStatus.eStatusPrintingCancel);
					return;
				}

				string sTemplate, sTemplateSchema, sData, sDataSchema;
				if (module.OnGetResult(m_sModuleID, job.XMLCatalogEntry, out sTemplate, out sTemplateSchema, out sData, out sDataSchema) != 1)
				{
					setError(job, c_sErrorOnGetResult);
					module.OnEndPrint(m_sModuleID, enumModuleStatus.eStatusPrintingCancel);
					return;
				}

				m_ModuleStatus = enumModulePrintStatus.psPrinting;
				drawing = new clsDrawing();
				if (!drawing.StartDrawing(job.PageSettings.Landscape, sTemplate, sTemplateSchema, sData, sDataSchema))
				{
					setError(job, c_sErrorLayout);
				}
				else if (m_printHDC == 0)
				{
					setError(job, c_sErrorInitPrinter);
				}
				else
				{
					printPages(job, drawing);
				}
				if (m_bCancel || m_ModuleStatus == enumModulePrintStatus.psError)
				{
					eEndStatus = enumModuleStatus.eStatusPrintingCancel;
				}
				module.OnEndPrint(m_sModuleID, eEndStatus);
			}
			catch (Exception generic)
			{
				setError(job, c_sErrorUnknown + generic.Message);
			}
			finally
			{
				if (drawing != null)
				{
					drawing.StopDrawing();
					drawing.Dispose();
				}
			}
		}

		/// <summary>
		/// Draws the pages of the job while the layout has more to print
		/// </summary>
		private void printPages(clsModulePrint job, clsDrawing drawing)
		{
			clsPrintUtility printUtility = new clsPrintUtility();
			Margins margins = job.PageSettings.Margins;
			bool bMorePages = true;
			int iPage = 0;

			while (bMorePages && !m_bCancel)
			{
				if (!printUtility.BeginPage(m_printHDC))
				{
					setError(job, c_sErrorOnBeginPrintPage);
					return;
				}
				iPage++;
				job.AdditionalProgress = c_sProgressPage + iPage;

				Graphics printDC = Graphics.FromHdc((IntPtr)m_printHDC);
				RectangleF pageBounds = printDC.VisibleClipBounds;
				pageBounds = new RectangleF(pageBounds.X + margins.Left, pageBounds.Y + margins.Top,
					pageBounds.Width - margins.Left - margins.Right, pageBounds.Height - margins.Top - margins.Bottom);
				RectangleF drawBounds = drawing.CorrectPageSize(pageBounds);
				drawing.SetScalingFactor(ref printDC, drawBounds);
				drawing.DrawPage(ref printDC, drawBounds, out bMorePages);
				printDC.Dispose();

				if (job.HeaFoo != null)
				{
					job.HeaFoo.DrawHeaderDirect(m_printHDC, (int)pageBounds.X, (int)pageBounds.Y, (int)pageBounds.Width, (int)pageBounds.Height, 1);
					job.HeaFoo.DrawFooterDirect(m_printHDC, (int)pageBounds.X, (int)pageBounds.Y, (int)pageBounds.Width, (int)pageBounds.Height, 1);
				}
				if (!printUtility.EndPage(m_printHDC))
				{
					setError(job, c_sErrorOnEndPrintPage);
					return;
				}
				if (job.HeaFoo != null)
				{
					job.HeaFoo.IncreasePageNumber();
				}
			}
		}

		/// <summary>
		/// Reads orientation, color and module id of the job from its catalog entry
		/// </summary>
		private void readCatalogEntry(clsModulePrint job)
		{
			XmlDocument dom = clsXml.CreateXmlDoc(job.XMLCatalogEntry);
			XmlNode printData = clsXml.GetNode("//PrintCatalogEntry/PrintData", dom);
			if (printData == null)
			{
				printData = clsXml.GetNode("//x:PrintCatalogEntry/PrintData", dom);
			}
			if (printData != null)
			{
				string sOrientation = clsXml.GetAttribute(printData, "orientation", "");
				if (sOrientation != "")
				{
					job.PageSettings.Landscape = sOrientation == "landscape";
				}
				string sColor = clsXml.GetAttribute(printData, "colorPrint", "");
				if (sColor != "")
				{
					job.PageSettings.Color = sColor == "true";
				}
				XmlNode moduleData = clsXml.GetNode("ModuleData", printData);
				if (moduleData != null)
				{
					m_sModuleID = clsXml.GetAttribute(moduleData, "id", "");
				}
			}
		}

		private void setError(clsModulePrint job, string sError)
		{
			m_ModuleStatus = enumModulePrintStatus.psError;
			job.PrintStatus = enumPrintJobStatus.eStatusError;
			m_Errors = sError;
		}

		#endregion
	}
}
