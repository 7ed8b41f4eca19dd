namespace ZenbeFen.JobManager
{
	/// <summary>
	/// Zeiger auf Methode.
	/// </summary>
	public delegate void delOnJobQueueChange();
}
