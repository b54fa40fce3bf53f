/*
 * Keeps the preview's jobs in a dictionary keyed by JobID. After each successful add or remove it
 * raises JobAdded or JobRemoved with the affected JobModel.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PrintPreviewApp.JobStore;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp.JobListArea.Model
{
    public class JobListModel : IJobListModel
    {
        public event System.EventHandler<JobAddedEventArgs> JobAdded;
        public event System.EventHandler<JobRemovedEventArgs> JobRemoved;

        private Dictionary<JobID, JobModel> jobsDic;

        public IEnumerable<JobModel> JobList
        {
            // Returns the dictionary's live value view, so it reflects later adds and removes; no
            // order is guaranteed.
            get { return jobsDic.Values; }
        }

        public int Count
        {
            get { return jobsDic.Count; }
        }
        
        public JobModel AddJob(JobID jobID, IPrintJobUnit jobUnit, IJobRenderSummary jobSummary)
        {
            JobModel jobModel = new JobModel(jobID, jobUnit, jobSummary);
            // Dictionary.Add throws on a duplicate JobID before the event is raised, so listeners
            // only ever see new jobs.
            jobsDic.Add(jobID, jobModel);
            OnJobAdded(new JobAddedEventArgs(jobModel));
            return jobModel;
        }

        public JobModel GetJob(JobID jobID)
        {
            return jobsDic[jobID];
        }

        public void RemoveJob(JobID jobID)
        {
            // Indexing throws KeyNotFoundException for an unknown id, so nothing is removed and no
            // event is raised.
            JobModel removedModel = jobsDic[jobID];
            jobsDic.Remove(jobID);
            OnJobRemoved(new JobRemovedEventArgs(removedModel));
        }

        public JobListModel()
        {
            jobsDic = new Dictionary<JobID, JobModel>();
        }

        public JobListModel(Dictionary<JobID, JobModel> jobs)
        {
            // Copies the given entries, so later changes to the caller's dictionary do not reach
            // this list.
            jobsDic = new Dictionary<JobID, JobModel>(jobs);
        }

        private void OnJobAdded(JobAddedEventArgs e)
        {
            if (JobAdded != null) JobAdded(this, e);
        }

        private void OnJobRemoved(JobRemovedEventArgs e)
        {
            if (JobRemoved != null) JobRemoved(this, e);
        }
    }
}
