/*
 * Carries an observer handle and a new value object into an asynchronous job, exposing both
 * through hHandle and NewValue.
 */
using ZenbeFen.JobManager;

namespace CWGenericSDKModule.Jobs
{
	public class CJobUpdateSDK : clsAsyncJob
	{
		#region private static member and methods

		private const string _cstrJobDesc = "CJobUpdateSDK";
		#endregion

		internal int hHandle
		{
			get	{ return _hHandle; }
		}
		internal object NewValue
		{
			get { return _objNewValue; }
		}

		#region private members

		private int		_hHandle;
		private object	_objNewValue;

		#endregion

		#region construction/destruction
		/// <summary>
		/// Stores the value object as given, with no conversion.
		/// </summary>
		public CJobUpdateSDK(int hHandle, object objNewValue, delAsyncJobExecute delExecutor) : base (0, _cstrJobDesc, delExecutor)
		{
			_hHandle	=	hHandle;
			_objNewValue=	objNewValue;
		}

		#endregion
	}
}
