using System.Printing;
using WELTAREL.PrinterLib;

namespace WELTAREL.PrintPreview.ViewModel
{
    /// <summary>
    /// One job in the spooler queue of a printer, by the job id the driver wrote into the job file.
    /// </summary>
    public class PrinterJobInfo
    {
        private PrinterInfo printerInfo;
        private int jobId;

        public PrinterJobInfo(PrinterInfo printerInfo, int jobId)
        {
            this.printerInfo = printerInfo;
            this.jobId = jobId;
        }

        /// <summary>
        /// Cancels the job in its queue. A local printer is looked up on the local print server,
        /// any other on the printer's own server.
        /// </summary>
        public void CancelJob()
        {
            using (PrintServer server = this.printerInfo.IsLocal ? new PrintServer() : new PrintServer(this.printerInfo.ServerPath))
            using (PrintQueue queue = new PrintQueue(server, this.printerInfo.PrintQueueName))
            using (PrintSystemJobInfo job = queue.GetJob(this.jobId))
            {
                job.Cancel();
            }
        }
    }
}
