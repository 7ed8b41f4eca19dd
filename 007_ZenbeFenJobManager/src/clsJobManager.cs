/*
 * Derives from clsInvokeManager without adding behaviour: the constructor calls an empty
 * Initialize and the finalizer calls an empty Release.
 */
using System;
using System.Collections;	//ArrayList
using System.Windows.Forms;

namespace ZenbeFen.JobManager
{
	public class clsJobManager: clsInvokeManager
	{
		public clsJobManager(bool bUseWorkerThread, int CyclicalTriggerTimeMS, Type DTMType, string strAssemblyName)
			: base(bUseWorkerThread, CyclicalTriggerTimeMS, DTMType, strAssemblyName)
		{
			Initialize();
		}
		~clsJobManager()
		{
			Release();
		}

		private void Initialize()
		{
		}

		internal void Release()
		{
		}
	}
}
