/*
 * Event arguments that carry the job id for a trial print request, or the job model that was added
 * to the job list.
 */
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobListArea.Model;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    public class JobTrialPrintEventArgs: System.EventArgs
    {
        public JobID ID{get; private set;}

        public JobTrialPrintEventArgs(JobID jobID)
        {
            ID = jobID;
        }
    }

    public class JobAddedEventArgs : System.EventArgs
    {
        public JobModel Job { get; private set; }

        public JobAddedEventArgs(JobModel job)
        {
            Job = job;
        }
    }
}
