namespace ZenbeFen.JobManager
{
	/// <summary>
	/// Zeiger auf gleichnamige(!) Methode in clsAsyncJob.
	/// </summary>
	public delegate bool delAsyncJobExecute(clsAsyncJob Job, bool bSynchronous);
}
