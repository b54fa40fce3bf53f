/*
 * Carries the new pipeline status for a status-changed event; the value is fixed at construction.
 */
using System;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp.Model
{
    public class PipelineStatusChangedEventArgs : EventArgs
    {
        public EPipelineStatus Status { get; private set; }

        public PipelineStatusChangedEventArgs(EPipelineStatus status)
        {
            Status = status;
        }
    }
}
