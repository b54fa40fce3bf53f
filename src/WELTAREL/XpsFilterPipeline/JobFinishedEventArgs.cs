using System;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// Tells that every page of the job has passed the filter pipeline.
    /// </summary>
    public class JobFinishedEventArgs : EventArgs
    {
    }
}
