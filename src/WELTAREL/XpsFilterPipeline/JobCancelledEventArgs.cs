using System;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// Tells why the filter pipeline stopped before the last page: USERCANCELLED when it was
    /// cancelled, ERROR when it failed.
    /// </summary>
    public class JobCancelledEventArgs : EventArgs
    {
        public EPipelineStatus Error
        {
            get; private set;
        }

        public JobCancelledEventArgs(EPipelineStatus error)
        {
            this.Error = error;
        }
    }
}
