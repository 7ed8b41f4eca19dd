/*
 * Carries an observer handle and a new label string into an asynchronous job, passing the executor
 * delegate and a fixed description to the base job.
 */
using ZenbeFen.JobManager;

namespace CWGenericSDKModule.Jobs
{
	internal class CJobUpdateLabelModule : clsAsyncJob
	{
		#region private static member and methods

		private	const	string	_cstrJobDesc = "CJobUpdateLabelModule";
		#endregion

		internal int hHandle
		{
			get	{ return _hHandle; }
		}
		internal string CurrentLabel
		{
			get { return _strCurrentLabel; }
		}

		#region private members


		private int		_hHandle;
		private string	_strCurrentLabel;

		#endregion


		
		#region construction/destruction
		/// <summary>
		/// The base receives 0, the description constant and the executor unchanged.
		/// </summary>
		internal CJobUpdateLabelModule(int hHandle, string strCurrentLabel, delAsyncJobExecute delExecutor) : base (0, _cstrJobDesc, delExecutor)
		{
			_hHandle		=	hHandle;
			_strCurrentLabel=	strCurrentLabel;
		}

		#endregion

	}
}
