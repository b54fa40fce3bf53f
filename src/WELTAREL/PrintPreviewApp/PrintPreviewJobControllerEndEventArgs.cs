/*
 * Reports how a print preview job controller ended: its final pipeline status and whether an error
 * message was already shown, both fixed at construction.
 */
using System;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp
{
    public class PrintPreviewJobControllerEndEventArgs : EventArgs
    {
        public EPipelineStatus Status { get; private set; }

        public bool ErrorMessageDisplayed { get; private set; }

        public PrintPreviewJobControllerEndEventArgs(EPipelineStatus status, bool errorMessageDisplayed)
        {
            Status = status;
            ErrorMessageDisplayed = errorMessageDisplayed;
        }
    }
}
