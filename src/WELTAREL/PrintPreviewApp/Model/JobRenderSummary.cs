/*
 * Tracks the rendering state of one print job: its pipeline status, warning analysis status, sheet
 * count and thumbnail. Each of these raises its own event whenever the value actually changes. The
 * constructors write the backing fields directly, so no events fire for the initial values; later
 * changes go through the property setters. Reset returns all four values to their starting values
 * through those setters and marks the job as no longer new. IsReady is derived from the pipeline
 * status.
 */
using System;
using WELTAREL.PrintPreviewApp.Data;
using System.Windows.Media.Imaging;
using WELTAREL.PrintPreviewApp.Warnings;

namespace WELTAREL.PrintPreviewApp.Model
{
    /// <summary>
    /// pipeline process status, warning analyzing status
    /// </summary>
    public class JobRenderSummary : IJobRenderSummary
    {
        public event System.EventHandler<PipelineStatusChangedEventArgs> PipelineStatusChanged;
        public event System.EventHandler<WarningAnalyzerStatusChangedEventArgs> WarningAnalyzerStatusChanged;
        public event System.EventHandler<SheetCountChangedEventArgs> SheetCountChanged;
        public event System.EventHandler<ThumbnailChangedEventArgs> ThumbnailChanged;

        private EPipelineStatus m_pipelineStatus;
        public EPipelineStatus PipelineStatus
        {
            get { return m_pipelineStatus; }
            set
            {
                // Equal values are ignored, so setting the same status twice raises one event.
                if (m_pipelineStatus != value)
                {
                    m_pipelineStatus = value;
                    OnPipelineStatusChanged(new PipelineStatusChangedEventArgs(m_pipelineStatus));
                }
            }
        }

        private EWarningAnalyzerStatus m_warningAnalyzerStatus;
        public EWarningAnalyzerStatus WarningAnalyzerStatus
        {
            get { return m_warningAnalyzerStatus; }
            set
            {
                if (m_warningAnalyzerStatus != value)
                {
                    m_warningAnalyzerStatus = value;
                    OnWarningAnalyzerStatusChanged(new WarningAnalyzerStatusChangedEventArgs(m_warningAnalyzerStatus));
                }
            }
        }

        private int m_sheetCount;
        public int SheetCount
        {
            get { return m_sheetCount; }
            set
            {
                if (m_sheetCount != value)
                {
                    m_sheetCount = value;
                    OnSheetCountChanged(new SheetCountChangedEventArgs(m_sheetCount));
                }
            }
        }

        private BitmapSource m_thumbnail;
        public BitmapSource Thumbnail
        {
            get { return m_thumbnail; }
            set
            {
                // Compared by reference, so a different bitmap with the same pixels still raises
                // ThumbnailChanged.
                if (m_thumbnail != value)
                {
                    m_thumbnail = value;
                    OnThumbnailChanged(new ThumbnailChangedEventArgs(m_thumbnail));
                }
            }
        }

        private object m_warnings;
        public object Warnings
        {
            get
            {
                throw new NotSupportedException();
            }
            set 
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// True from construction and turned false only by Reset; there is no setter.
        /// </summary>
        private bool m_isNewJob;
        public bool IsNewJob
        {
            get { return m_isNewJob; }
        }

        public bool IsReady
        {
            // Recomputed on each read and has no event of its own; a change in it arrives only
            // through PipelineStatusChanged.
            get { return PipelineStatus == EPipelineStatus.FINISHED; }
        }

        private EJobSource jobSource;

        public EJobSource JobSource
        {
            get { return jobSource; }
        }

        /// <summary>
        /// New jobs start with the pipeline ongoing, analysis running, zero sheets and no warnings
        /// or thumbnail.
        /// </summary>
        public JobRenderSummary(EJobSource jobSource)
            : this(jobSource, EPipelineStatus.ONGOING, EWarningAnalyzerStatus.Analyzing, 0, null, null)
        { }

        public JobRenderSummary(EJobSource jobSource, EPipelineStatus pipelineStatus, EWarningAnalyzerStatus warningAnalyzerStatus, int sheetCount,
            object warnings, BitmapSource thumbnail)
        {
            m_pipelineStatus = pipelineStatus;
            m_warningAnalyzerStatus = warningAnalyzerStatus;
            m_sheetCount = sheetCount;
            m_thumbnail = thumbnail;
            m_warnings = warnings;
            m_isNewJob = true;
            this.jobSource = jobSource;
        }

        /// <summary>
        /// Each setter raises its event only if the value differs. Resetting a finished job with 12
        /// sheets raises PipelineStatusChanged and SheetCountChanged, while values already at their
        /// defaults raise nothing. IsNewJob is cleared first, so handlers already see false.
        /// </summary>
        public void Reset()
        {
            m_isNewJob = false;
            PipelineStatus = EPipelineStatus.ONGOING;
            WarningAnalyzerStatus = EWarningAnalyzerStatus.Analyzing;
            SheetCount = 0;
            Thumbnail = null;
        }

        private void OnPipelineStatusChanged(PipelineStatusChangedEventArgs e)
        {
            // Handlers run synchronously inside the setter's call, with this summary as the
            // sender.
            if (PipelineStatusChanged != null) PipelineStatusChanged(this, e);
        }

        private void OnWarningAnalyzerStatusChanged(WarningAnalyzerStatusChangedEventArgs e)
        {
            if (WarningAnalyzerStatusChanged != null) WarningAnalyzerStatusChanged(this, e);
        }

        private void OnSheetCountChanged(SheetCountChangedEventArgs e)
        {
            if (SheetCountChanged != null) SheetCountChanged(this, e);
        }

        private void OnThumbnailChanged(ThumbnailChangedEventArgs e)
        {
            if (ThumbnailChanged != null) ThumbnailChanged(this, e);
        }
    }
}
