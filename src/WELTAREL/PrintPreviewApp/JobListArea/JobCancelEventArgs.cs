/*
 * Event data carrying the JobID of the job to cancel; ID is fixed at construction.
 */
namespace WELTAREL.PrintPreviewApp.JobListArea
{
	public class JobCancelEventArgs : System.EventArgs
	{
		public WELTAREL.PrintPreviewApp.Data.JobID ID { get; private set; }

		public JobCancelEventArgs(WELTAREL.PrintPreviewApp.Data.JobID jobID)
		{
			ID = jobID;
		}
	}
}
