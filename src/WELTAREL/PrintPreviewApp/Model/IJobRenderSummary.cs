/*
 * Declares the summary of one job: its pipeline progress, warning analysis, sheet count, thumbnail
 * and warnings.
 */
namespace WELTAREL.PrintPreviewApp.Model
{
    using System;
    using System.Windows.Media.Imaging;
    using WELTAREL.PrintPreviewApp.Data;
    using WELTAREL.PrintPreviewApp.Warnings;

    /// <summary>
    /// Describes the summary of the rendering state of a job.
    /// </summary>
    public interface IJobRenderSummary
    {
        /// <summary>
        /// Each of these four events pairs with one settable property below; Warnings has no change
        /// event.
        /// </summary>
        event EventHandler<PipelineStatusChangedEventArgs> PipelineStatusChanged;

        event EventHandler<WarningAnalyzerStatusChangedEventArgs> WarningAnalyzerStatusChanged;

        event EventHandler<SheetCountChangedEventArgs> SheetCountChanged;

        event EventHandler<ThumbnailChangedEventArgs> ThumbnailChanged;

        EPipelineStatus PipelineStatus { get; set; }

        EWarningAnalyzerStatus WarningAnalyzerStatus { get; set; }

        int SheetCount { get; set; }

        BitmapSource Thumbnail { get; set; }

        object Warnings { get; set; }

        bool IsNewJob { get; }

        bool IsReady { get; }

        /// <summary>
        /// Tells whether the job came from an application print, a loaded XPS file or a merge of
        /// jobs.
        /// </summary>
        EJobSource JobSource { get; }

        void Reset();
    }
}
