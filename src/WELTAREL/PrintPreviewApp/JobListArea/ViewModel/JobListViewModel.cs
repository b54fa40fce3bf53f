/*
 * Presents the jobs of a job list model as job view models and tracks which one is selected. The
 * constructor wraps the jobs already in the model and then follows its JobAdded and JobRemoved
 * events, so the collection mirrors the model from then on. A new job is appended and becomes the
 * selection, and a removed job's view model is taken out and disposed. Every change of selection
 * raises SelectedJobChanged with the old and new job IDs, followed by a property change for
 * SelectedJob.
 */
namespace WELTAREL.PrintPreviewApp.JobListArea.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using WELTAREL.PrintPreviewApp.JobListArea.Model;
    using WELTAREL.PrintPreviewApp.Data;

    public class JobListViewModel : BaseViewModel, IJobListViewModel
    {
        private const String SELECTED_JOB_PROPERTY = @"SelectedJob";

        private EventHandler<JobListSelectedJobChangedEventArgs> m_selectedJobChanged;

        private IJobListModel m_jobList = null;
        private IJobViewModel m_selectedJobViewModel = null;

        public ObservableCollection<IJobViewModel> JobCollection { get; private set; }

        public IJobViewModel SelectedJob
        {
            get 
            {
                return m_selectedJobViewModel;
            }

            set
            {
                // Compared by reference, so setting the same view model again raises nothing. A
                // null on either side is reported as JobID.Empty.
                if (!(object.ReferenceEquals(m_selectedJobViewModel, value)))
                {
                    JobID oldJobID = JobID.Empty;
                    JobID newJobID = JobID.Empty;

                    if (m_selectedJobViewModel != null)
                    {
                        oldJobID = m_selectedJobViewModel.ID;
                    }


                    if (value != null)
                    {
                        newJobID = value.ID;
                    }

                    m_selectedJobViewModel = value;
                    // The job change event goes out before the property change notification.
                    this.NotifySelectedJobChanged(new JobListSelectedJobChangedEventArgs(oldJobID, newJobID));
                    this.OnPropertyChanged(JobListViewModel.SELECTED_JOB_PROPERTY);
                }
            }
        }

        /// <summary>
        /// The explicit accessors forward to the private delegate field, which
        /// NotifySelectedJobChanged raises.
        /// </summary>
        public event EventHandler<JobListSelectedJobChangedEventArgs> SelectedJobChanged
        {
            add
            {
                m_selectedJobChanged += value;
            }

            remove
            {
                m_selectedJobChanged -= value;
            }
        }

        /// <summary>
        /// Jobs already in the model are wrapped without being selected; only later additions
        /// change the selection.
        /// </summary>
        public JobListViewModel(IJobListModel jobList)
        {
            List<IJobViewModel> jobViewModels = new List<IJobViewModel>();
            foreach (JobModel jobModel in jobList.JobList)
            {
                jobViewModels.Add(new JobViewModel(jobModel));
            }

            this.JobCollection = new ObservableCollection<IJobViewModel>(jobViewModels);

            m_jobList = jobList;
            m_jobList.JobAdded += this.AddJobEventHandler; 
            m_jobList.JobRemoved += this.RemoveJobEventHandler;
        }

        /// <summary>
        /// Selects the first view model whose ID matches; an unknown ID leaves the selection as it
        /// was.
        /// </summary>
        public void SelectJob(JobID jobID)
        {
            for (int i = 0; i < this.JobCollection.Count; i++)
            {
                IJobViewModel jobViewModel = this.JobCollection[i];

                if (jobViewModel.ID == jobID)
                {
                    this.SelectedJob = jobViewModel;

                    break;
                }
            }
        }

        private void NotifySelectedJobChanged(JobListSelectedJobChangedEventArgs jobListEventArgs)
        {
            if (m_selectedJobChanged != null)
            {
                m_selectedJobChanged(this, jobListEventArgs);
            }
        }

        private void AddJobEventHandler(object sender, JobAddedEventArgs e)
        {
            JobViewModel jobViewModel = new JobViewModel(e.Job);
            this.JobCollection.Add(jobViewModel);
            this.SelectedJob = jobViewModel;
        }

        /// <summary>
        /// Removes and disposes only the first view model that has the job's ID.
        /// </summary>
        private void RemoveJobEventHandler(object sender, JobRemovedEventArgs e)
        {
            JobID jobID = e.Job.ID;

            for (int i = 0; i < this.JobCollection.Count; i++)
            {
                IJobViewModel jobViewModel = this.JobCollection[i];

                if (jobViewModel.ID == jobID)
                {
                    this.JobCollection.Remove(jobViewModel);
                    jobViewModel.Dispose();
                    break;
                }
            }
        }
    }
}
