using System;
using WELTAREL.XpsDocument;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// Passes the pages of a spooled job, in order, to the preview of that job. Each page is
    /// reported by NewPageEvent; the job ends with FinishedEvent, or with CancelledEvent when it is
    /// cancelled or fails. Disposing releases what Start opened.
    /// </summary>
    public interface IXpsFilterPipeline : IDisposable
    {
        /// <summary>
        /// Raised for each page that passed the pipeline, on the pipeline's thread.
        /// </summary>
        event EventHandler<NewPageEventArgs> NewPageEvent;

        /// <summary>
        /// Raised once after the last page.
        /// </summary>
        event EventHandler<JobFinishedEventArgs> FinishedEvent;

        /// <summary>
        /// Raised once instead of FinishedEvent when the job is cancelled or fails.
        /// </summary>
        event EventHandler<JobCancelledEventArgs> CancelledEvent;

        /// <summary>
        /// Starts the pipeline on its own thread and returns at once the data that receives the
        /// pages that passed it.
        /// </summary>
        IXpsData Start();

        /// <summary>
        /// Stops the pipeline after the page in work.
        /// </summary>
        void Cancel();
    }
}
