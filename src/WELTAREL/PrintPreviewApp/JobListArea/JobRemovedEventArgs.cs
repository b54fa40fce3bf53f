/*
 * Event data carrying the job model of a removed job, set once through the constructor.
 */
using System;
using System.Windows;

using WELTAREL.Rasterizer;

using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.PrintSavings.ViewModel;
using WELTAREL.PrintPreviewApp.Warnings.ViewModel;


using WELTAREL.PreviewAreaControlLib.ViewModel;

using PageEditorLib.PageEditorWarnings;

namespace WELTAREL.PrintPreviewApp.JobListArea
{
    public class JobRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// The private setter keeps the job fixed after construction.
        /// </summary>
        public WELTAREL.PrintPreviewApp.JobListArea.Model.JobModel Job { get; private set; }

        public JobRemovedEventArgs(WELTAREL.PrintPreviewApp.JobListArea.Model.JobModel job)
        {
            Job = job;
        }
    }
}
