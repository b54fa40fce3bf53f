/*
 * Keeps print-job units in a dictionary keyed by newly generated JobIDs. Adding stores a given
 * unit, or builds one from its parts, and returns the new ID. A lookup of an unknown ID returns
 * null, and removing a job also disposes its unit. Remove and Print catch any exception, write it
 * to the console and report failure as false instead of throwing. A caller-supplied dictionary can
 * replace the default one.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.Data;
using System.Diagnostics.Contracts;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using System.Diagnostics;

namespace WELTAREL.PrintPreviewApp.JobStore
{
	public class PrintJobStore : IPrintJobStore
	{
		private IDictionary<JobID, IPrintJobUnit> mJobUnitRepository;
	    private IDictionary<JobID, IEnumerable<JobID>> mJobIDMergeTable;


	    #region IPrintJobStore interface method

	    public JobID AddJob(IPrintJobUnit printJob)
		{
			JobID newJobID = JobID.NewJobID();
			// Dictionary.Add throws if the key is already present, so every stored job needs a new
			// ID from NewJobID.
			mJobUnitRepository.Add(newJobID, printJob);
			return newJobID;
		}

		public JobID AddJob(string jobName, PrinterInfo printerInfo, IXpsData xpsPackageData, IJobRenderSummary jobSummary)
		{
			JobID newJobID = JobID.NewJobID();
			mJobUnitRepository.Add(newJobID, new PrintJobUnit(jobName, printerInfo, xpsPackageData, jobSummary));
			return newJobID;
		}

		public IPrintJobUnit GetJob(JobID jobID)
		{
			IPrintJobUnit printJobUnit = null;
			// TryGetValue leaves the out value at its default, so an unknown ID returns null.
			mJobUnitRepository.TryGetValue(jobID, out printJobUnit);
			return printJobUnit;
		}


		public bool RemoveJob(JobID jobID)
		{
			bool removeSucceeded = false;
			try
			{
				// The indexer throws for an unknown ID, which is caught below and gives false.
				// Because the entry is removed before Dispose runs, a Dispose that throws still
				// leaves the job gone and the result true.
				IPrintJobUnit printJob = mJobUnitRepository[jobID];
				removeSucceeded = mJobUnitRepository.Remove(jobID);
				printJob.Dispose();
			}
			catch(Exception ex)
			{
				Console.WriteLine(Resources.inDispose_This_PJU_Interface_is_already_disposed, ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
			return removeSucceeded;
		}

		public void RemoveAllJobs()
		{
			// The keys are copied first because RemoveJob changes the dictionary, and enumerating
			// it directly while removing would fail.
			var keys = new List<JobID>(mJobUnitRepository.Keys);
			foreach (JobID jobID in keys)
			{
				RemoveJob(jobID);
			}
		}

		public int Count
		{
			get
			{
				return mJobUnitRepository.Count;
			}
		}

		public bool Print(JobID jobID)
		{
            bool printSucceeded = false;
            try
            {
                // An unknown ID or a failing Print lands in the catch, so the result stays false.
                IPrintJobUnit printJob = mJobUnitRepository[jobID];
                printJob.Print();
                printSucceeded = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(Resources.inDispose_This_PJU_Interface_is_already_disposed, ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
			return printSucceeded;
		}

		public JobID Merge(JobID jobid1, JobID jobid2)
		{
			throw new NotSupportedException();
		}

		public bool UnMerge(JobID jobid, out JobID jobid1, out JobID jobid2)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region Contructors
		public PrintJobStore()
		{
			mJobUnitRepository = new Dictionary<JobID, IPrintJobUnit>();
			mJobIDMergeTable = new Dictionary<JobID, IEnumerable<JobID>>();
		}

        
        public PrintJobStore(IDictionary<JobID, IPrintJobUnit> customRepository)
        {
            // The given dictionary is used as is, so jobs already in it stay reachable by their
            // existing IDs.
            mJobUnitRepository = customRepository;
            mJobIDMergeTable = new Dictionary<JobID, IEnumerable<JobID>>();
        }
        #endregion

    }
}
