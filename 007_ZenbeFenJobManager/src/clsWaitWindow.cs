/*
 * Blocks a caller until a job finishes by showing an invisible modal form: zero opacity, one
 * pixel, off-screen, with no border or taskbar entry. WaitForJobFinished builds the form and calls
 * ShowDialog, which runs a message loop; when the form's control is created it subscribes to the
 * job's status changes, and the first finished status closes the form so ShowDialog returns.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenbeFen.JobManager
{
	public class clsWaitWindow : System.Windows.Forms.Form
	{
		#region Variables
		delOnAsyncJobStateChange m_onJobChange;
		clsAsyncJob m_Job=null;
		#endregion
		#region Konstruktor
		public clsWaitWindow()
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1, 1);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(-50, -50);
			this.MinimizeBox = false;
			this.Name = "clsWaitWindow";
			this.Opacity = 0;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "WaitWindow";

		}
		#endregion

		#region private helper methods
		//------------------------------------------------------------------
		private void jobStateChange(clsAsyncJob Job, clsAsyncJob.enumStatus oldState, clsAsyncJob.enumStatus newState)
		{
			if(clsAsyncJob.IsFinishedStatus(newState))
			{
				// Status events can come from another thread, so Close is posted to the form's
				// thread with BeginInvoke.
				if(this.InvokeRequired)
					this.BeginInvoke(new MethodInvoker(this.Close));
				else
					this.Close();

				Job.OnAsyncJobStatusChange-=m_onJobChange;
				m_Job=null;
			}
		}

		#endregion

		#region public methods
		//------------------------------------------------------------------
		public static void WaitForJobFinished(clsAsyncJob Job)
		{
			clsWaitWindow wnd=new clsWaitWindow();
			wnd.m_onJobChange=new delOnAsyncJobStateChange(wnd.jobStateChange);
			wnd.m_Job=Job;
			wnd.ShowDialog();
			wnd.Dispose();
		}
		#endregion
		#region overrides
		//------------------------------------------------------------------
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			clsAsyncJob job=m_Job;
			job.OnAsyncJobStatusChange+=m_onJobChange;
			// Checked after subscribing so a job that finished before the handler was attached
			// still closes the window.
			if(job.IsFinished())
			{
				jobStateChange(job, job.Status, job.Status);
			}
		}

		#endregion
	}// class
}//namespace
