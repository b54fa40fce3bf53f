/*
 * Event data that carries a print job's ID, which is set once by the constructor.
 */
using System;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    public class JobPrintEventArgs : EventArgs
    {
        public JobID ID { get; private set; }

        public JobPrintEventArgs(JobID jobID)
            : base()
        {
            this.ID = jobID;
        }
    }
}
