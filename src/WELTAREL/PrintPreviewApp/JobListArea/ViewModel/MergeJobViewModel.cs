/*
 * Prepares a merge of one source job with another. From the job list it takes every other job
 * whose summary reports ready as a candidate, and it builds a warning text with a header and one
 * line for each other job that is not ready. The merge command is enabled once a candidate is
 * selected and the new name is not empty. Dispose disposes the candidate view models created here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobListArea.Model;

namespace WELTAREL.PrintPreviewApp.JobListArea.ViewModel
{
    public class MergeJobViewModel : IDisposable
    {
        private const string ConstIsReady = "IsReady";
        private IJobListModel jobList;
        private bool disposed;
        /// <summary>
        /// Counts the jobs left out as not ready; IsWarningExist is true for any nonzero count.
        /// </summary>
        private uint warningCount = 0;

        public IJobViewModel SourceJob { get; private set; }

        public List<IJobViewModel> JobCollection { get; private set; }

        public IJobViewModel SelectedJob { get; set; }

        public string OrigJobName { get; set; }

        public string NewJobName { get; set; }

        public string WarningMessageContent { get; set; }

        public bool IsWarningExist
        {
            get
            {
                return (0 != warningCount);
            }
        }

        public ICommand MergeJobCommand { get; private set; }

        public MergeJobViewModel(IJobListModel jobList, JobModel srcJob)
        {
            StringBuilder sb = new StringBuilder();
            // Used to strip trailing line breaks from the warning text; with no job left out, the
            // text reduces to the header line alone.
            char[] trimChars = new char[2] { '\r', '\n' };
            warningCount = 0;

            SourceJob = new JobViewModel(srcJob);
            OrigJobName = SourceJob.Name;
            NewJobName = SourceJob.Name;

            List<IJobViewModel> jobViewModelList = new List<IJobViewModel>();

            sb.AppendLine(WELTAREL.PrintPreview.Localization.LocalizationData.Query("MSG_4096"));
            sb.AppendLine();

            // The source job, matched by ID, falls into neither branch, so it is neither a
            // candidate nor named in the warning.
            foreach (JobModel job in jobList.JobList)
            {
                if (job.ID != srcJob.ID && job.JobSummary.IsReady)
                {
                    jobViewModelList.Add(new JobViewModel(job));
                }
                else if (job.ID != srcJob.ID)
                {
                    sb.AppendLine(string.Format(WELTAREL.PrintPreview.Localization.LocalizationData.Query("MSG_4097"), job.JobUnit.JobName));
                    warningCount++;
                }
            }

            JobCollection = jobViewModelList;
            this.jobList = jobList;

            WarningMessageContent = sb.ToString().TrimEnd(trimChars);

            this.MergeJobCommand
                = new AppCommand(
                    (param) =>
                        {
                            Merge();
                        },
                    (param) =>
                        {
                            return CanMerge();
                        });
        }

        private void Merge()
        {
        }

        private bool CanMerge()
        {
            // When an item is selected and a new job name is given.
            return null != SelectedJob
                && string.IsNullOrEmpty(NewJobName) == false;
        }

        #region IDisposable

        /// <summary>
        /// The finalizer passes false, so the candidates are disposed only through an explicit
        /// Dispose call.
        /// </summary>
        ~MergeJobViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (false == this.disposed)
            {
                if (true == disposing)
                {
                    // Only the candidates built in the constructor are disposed; SourceJob is not.
                    JobCollection.ForEach(delegate(IJobViewModel jvm) { jvm.Dispose(); });
                }
                this.disposed = true;
            }
        }

        #endregion
    }
}
