/*
 * Event data carrying the previously and newly selected job ids when the job list selection
 * changes; both properties stay settable afterwards.
 */
using System;

using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    public class JobListSelectedJobChangedEventArgs : EventArgs
    {
        public JobID OldJobID { get; set; }
        public JobID NewJobID { get; set; }

        public JobListSelectedJobChangedEventArgs(JobID oldJobID, JobID newJobID)
        {
            OldJobID = oldJobID;
            NewJobID = newJobID;
        }
    }
}
