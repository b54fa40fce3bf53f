/*
 * Wraps one JobModel for display in a job list, exposing its ID, name, sheet count, thumbnail,
 * warnings and a derived status text. The constructor subscribes to four change events on the
 * job's JobSummary, and each handler raises OnPropertyChanged with the name of the dependent
 * property so bound views re-read it. Status is recomputed on every read, and StatusToString turns
 * the chosen EStatus into display text. Dispose removes the four subscriptions once.
 */
using System;
using WELTAREL.PrintPreviewApp.JobListArea.Model;
using WELTAREL.PrintPreviewApp.Data;
using System.Windows.Media.Imaging;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreviewApp.Model;

namespace WELTAREL.PrintPreviewApp.JobListArea.ViewModel
{
    public class JobViewModel : BaseViewModel, IJobViewModel, IDisposable
    {
        /// <summary>
        /// These strings go to OnPropertyChanged and must match the property names below exactly,
        /// or bound views keep showing stale values.
        /// </summary>
        private const string C_PROP_NAME_STATUS = "Status";
        private const string C_PROP_NAME_PHYSICAL_SHEET_COUNT = "PhysicalSheetCount";
        private const string C_PROP_NAME_THUMBNAIL = "Thumbnail";
        private const string C_PROP_NAME_WARNING_STATUS = "WarningStatus";

        /// <summary>
        /// Every getter reads through this job, and while subscribed, JobSummary's events hold a
        /// reference to this instance until Dispose removes them.
        /// </summary>
        private JobModel m_job;
        private bool m_disposed = false;

        public JobID ID
        {
            get { return m_job.ID; }
        }

        public string Name
        {
            get { return m_job.JobUnit.JobName; }
        }

        public string PhysicalSheetCount
        {
            get { return m_job.JobSummary.SheetCount.ToString(); }
        }

        public BitmapSource Thumbnail
        {
            get { return m_job.JobSummary.Thumbnail; }
        }

        public object WarningStatus
        {
            get { return m_job.JobSummary.Warnings; }
        }

        /// <summary>
        /// For example, an ONGOING new job from JobMerging gives the merging text, an ONGOING
        /// existing job gives updating, and a FINISHED job whose analyzer is Finished gives ready.
        /// </summary>
        public string Status
        {
            get
            {
                string tmpStatus;

                if (m_job.JobSummary.PipelineStatus != EPipelineStatus.FINISHED)
                {
                    //If pipeline status has not been initialized yet, then check if this is a new job or not.
                    //If it is a new job, the use spooling status. Otherwise, the job is updating.
                    if (m_job.JobSummary.PipelineStatus == EPipelineStatus.ONGOING)
                    {
                        // For a job in ONGOING, the status depends on whether the job is new: a new
                        // job shows merging or spooling, and an existing job shows updating.
                        if (m_job.JobSummary.IsNewJob)
                        {
                            // Only JobMerging is told apart here; a new job from any other source
                            // is reported as spooling.
                            switch (m_job.JobSummary.JobSource)
                            {
                                case EJobSource.JobMerging:
                                    return StatusToString(EStatus.STATUS_MERGING);
                                default:
                                    return StatusToString(EStatus.STATUS_SPOOLING);
                            }
                        }
                        else
                        {
                            return StatusToString(EStatus.STATUS_UPDATING);
                        }
                    }
                    else
                    {
                        //Current pipeline status is an internal status
                        return StatusToString(EStatus.STATUS_ERROR);
                    }
                }
                else
                {
                    //Pipeline is finished, check warning analyzer's status
                    switch (m_job.JobSummary.WarningAnalyzerStatus)
                    {
                        case EWarningAnalyzerStatus.Analyzing:
                            tmpStatus = StatusToString(EStatus.STATUS_ANALYZING);
                            break;

                        case EWarningAnalyzerStatus.Finished:
                            tmpStatus = StatusToString(EStatus.STATUS_READY);
                            break;

                        // A job whose pipeline is done but whose analyzer is in neither Analyzing
                        // nor Finished shows the error text.
                        default:
                            tmpStatus = StatusToString(EStatus.STATUS_ERROR);
                            break;
                    }
                }

                return tmpStatus;
            }
        }

        /// <summary>
        /// Both job and its JobSummary are dereferenced at once, so neither may be null; the view
        /// model reacts to changes from the moment it exists.
        /// </summary>
        public JobViewModel(JobModel job)
        {
            m_job = job;
            m_job.JobSummary.PipelineStatusChanged += new EventHandler<PipelineStatusChangedEventArgs>(JobSummary_PipelineStatusChanged);
            m_job.JobSummary.WarningAnalyzerStatusChanged += new EventHandler<WarningAnalyzerStatusChangedEventArgs>(JobSummary_WarningAnalyzerStatusChanged);
            m_job.JobSummary.SheetCountChanged += new EventHandler<SheetCountChangedEventArgs>(JobSummary_SheetCountChanged);
            m_job.JobSummary.ThumbnailChanged += new EventHandler<ThumbnailChangedEventArgs>(JobSummary_ThumbnailChanged);
        }

        void JobSummary_ThumbnailChanged(object sender, ThumbnailChangedEventArgs e)
        {
            OnPropertyChanged(C_PROP_NAME_THUMBNAIL);
        }

        /// <summary>
        /// Pipeline and analyzer changes both refresh Status, because its getter reads both values.
        /// </summary>
        void JobSummary_PipelineStatusChanged(object sender, PipelineStatusChangedEventArgs e)
        {
            OnPropertyChanged(C_PROP_NAME_STATUS);
        }

        void JobSummary_WarningAnalyzerStatusChanged(object sender, WarningAnalyzerStatusChangedEventArgs e)
        {
            OnPropertyChanged(C_PROP_NAME_STATUS);
        }

        void JobSummary_SheetCountChanged(object sender, SheetCountChangedEventArgs e)
        {
            OnPropertyChanged(C_PROP_NAME_PHYSICAL_SHEET_COUNT);
        }

        /// <summary>
        /// Starts from the stored error text, which is also what any EStatus without a case
        /// returns. Analyzing, ready, spooling, merging and updating go through
        /// LocalizationData.Query, while error and printing are returned as stored in
        /// MessageData.Default.
        /// </summary>
        private static string StatusToString(EStatus statusCode)
        {
            string tmpString = MessageData.Default.StatusError;
            switch (statusCode)
            {
                case EStatus.STATUS_ANALYZING:
                    tmpString = LocalizationData.Query(MessageData.Default.StatusAnalyzing);
                    break;
                case EStatus.STATUS_ERROR:
                    tmpString = MessageData.Default.StatusError;
                    break;
                case EStatus.STATUS_PRINTING:
                    tmpString = MessageData.Default.StatusPrinting;
                    break;
                case EStatus.STATUS_READY:
                    tmpString = LocalizationData.Query(MessageData.Default.StatusReady);
                    break;
                case EStatus.STATUS_SPOOLING:
                    tmpString = LocalizationData.Query(MessageData.Default.StatusSpooling);
                    break;
                case EStatus.STATUS_MERGING:
                    tmpString = LocalizationData.Query(MessageData.Default.StatusMerging);
                    break;
                case EStatus.STATUS_UPDATING:
                    tmpString = LocalizationData.Query(MessageData.Default.StatusUpdating);
                    break;
                default:
                    break;
            }
            return tmpString;
        }

        /// <summary>
        /// Passes false, so only the disposed flag is set and the subscriptions are left alone, as
        /// other managed objects may already be finalized.
        /// </summary>
        ~JobViewModel()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Called after explicit disposal so the finalizer does not later run for an instance
            // that is already cleaned up.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDispose)
        {
            // Makes repeated Dispose calls no-ops, so handlers are removed at most once.
            if (!m_disposed)
            {
                if (isDispose)
                {
                    // Fresh delegates still remove the handlers added in the constructor, because
                    // delegate equality compares target and method.
                    m_job.JobSummary.PipelineStatusChanged -= new EventHandler<PipelineStatusChangedEventArgs>(this.JobSummary_PipelineStatusChanged);
                    m_job.JobSummary.WarningAnalyzerStatusChanged -= new EventHandler<WarningAnalyzerStatusChangedEventArgs>(this.JobSummary_WarningAnalyzerStatusChanged);
                    m_job.JobSummary.SheetCountChanged -= new EventHandler<SheetCountChangedEventArgs>(this.JobSummary_SheetCountChanged);
                    m_job.JobSummary.ThumbnailChanged -= new EventHandler<ThumbnailChangedEventArgs>(this.JobSummary_ThumbnailChanged);
                }
                m_disposed = true;
            }
        }
    }
}
