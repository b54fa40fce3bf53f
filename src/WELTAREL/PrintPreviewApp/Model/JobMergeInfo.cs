/*
 * Holds the ordered list of job IDs for a job merge request. The list is built from any sequence,
 * from a source and target pair, or from a source followed by targets. The given order is kept and
 * duplicates are not removed.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using WELTAREL.PrintPreviewApp.Data;


namespace WELTAREL.PrintPreviewApp.Model
{
    /// <summary>
    /// ジョブマージ要求時のパラメータクラス
    /// </summary>
    public class JobMergeInfo:IJobMergeInfo
    {
        private List<JobID> _jobIds;

        public IEnumerable<JobID> SourceJobs
        {
            get
            {
                // Returns a read-only wrapper over the internal list, so callers cannot add or
                // remove IDs through it.
                return _jobIds.AsReadOnly();
            }
        }

        public JobMergeInfo(IEnumerable<JobID> jobIds)
        {
            // Copies the sequence now; a null argument makes the List constructor throw
            // ArgumentNullException.
            _jobIds = new List<JobID>(jobIds);
        }

        public JobMergeInfo(JobID srcJobId, JobID targetJobId)
        {
            _jobIds = new List<JobID>();
            _jobIds.Add(srcJobId);
            _jobIds.Add(targetJobId);
        }

        public JobMergeInfo(JobID srcJobId,IEnumerable<JobID> targetJobIds)
        {
            _jobIds = new List<JobID>();
            _jobIds.Add(srcJobId);
            foreach (JobID tgtJobId in targetJobIds)
            {
                _jobIds.Add(tgtJobId);
            }
        }
    }
}
