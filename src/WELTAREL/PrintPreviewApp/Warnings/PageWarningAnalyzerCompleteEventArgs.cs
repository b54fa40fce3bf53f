/*
 * Event data reporting the status of a completed page warning analysis, set once and read-only.
 */
using System;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class PageWarningAnalyzerCompleteEventArgs : EventArgs
    {
        public EWarningAnalyzerStatus Status { get; private set; }
        
        public PageWarningAnalyzerCompleteEventArgs(EWarningAnalyzerStatus status) : base()
        {
            Status = status;
        }
    }
}
