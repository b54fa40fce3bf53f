/*
 * Keeps resources per job, keyed first by job ID and then by resource type, so a job holds at most
 * one resource of each type. The typed Add and Get overloads forward to private generic helpers
 * that use the overload's declared type as the inner key, so a resource is found only through the
 * overload it was stored with. Adding replaces and disposes an earlier resource of the same type.
 * Removal disposes resources that implement IDisposable and drops a job entry once it has none
 * left. Both Remove overloads lock a private object; Add, Get and Contains take no lock.
 */
using System;
using System.Collections.Generic;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobListArea.Model;
using WELTAREL.PrintPreviewApp.Warnings;

namespace WELTAREL.PrintPreviewApp.Model
{
    public class JobResourceTable : IJobResourceTable
    {
        #region Fields
        
        /// <summary>
        /// Values are stored as object and cast back to the key type in Get&lt;T&gt;.
        /// </summary>
        private Dictionary<JobID, Dictionary<Type, object>> jobResourceTable;
        private object syncRootLock = new object();

        #endregion Fields

        #region Construct & Destruct

        public JobResourceTable()
        {
            this.jobResourceTable = new Dictionary<JobID, Dictionary<Type, object>>();
        }

        #endregion

        #region Add

        /// <summary>
        /// The inner key is IPreviewDocument even when the instance is of a derived class, and the
        /// same holds for each overload.
        /// </summary>
        public void Add(JobID jobID, WELTAREL.PreviewDocument.IPreviewDocument resource)
        {
            this.Add<WELTAREL.PreviewDocument.IPreviewDocument>(jobID, resource);
        }

        public void Add(JobID jobID, WELTAREL.PreviewAreaControlLib.Data.IPreviewAreaState resource)
        {
            this.Add<WELTAREL.PreviewAreaControlLib.Data.IPreviewAreaState>(jobID, resource);
        }

        public void Add(JobID jobID, JobModel resource)
        {
            this.Add<JobModel>(jobID, resource);
        }

        public void Add(JobID jobID, WELTAREL.XpsDocument.IXpsData resource)
        {
            this.Add<WELTAREL.XpsDocument.IXpsData>(jobID, resource);
        }

        public void Add(JobID jobID, PageEditorLib.IPageEditor resource)
        {
            this.Add<PageEditorLib.IPageEditor>(jobID, resource);
        }

        public void Add(JobID jobID, IJobMergeInfo resource)
        {
            this.Add<IJobMergeInfo>(jobID, resource);
        }

        public void Add(JobID jobID, DeviceWarningList resource)
        {
            this.Add<DeviceWarningList>(jobID, resource);
        }

        public void Add(JobID jobID, PageWarningAnalyzer resource)
        {
            this.Add<PageWarningAnalyzer>(jobID, resource);
        }

        #endregion Add

        #region Get

        public void Get(JobID jobID, out WELTAREL.PreviewDocument.IPreviewDocument resource)
        {
            this.Get<WELTAREL.PreviewDocument.IPreviewDocument>(jobID, out resource);
        }

        public void Get(JobID jobID, out WELTAREL.PreviewAreaControlLib.Data.IPreviewAreaState resource)
        {
            this.Get<WELTAREL.PreviewAreaControlLib.Data.IPreviewAreaState>(jobID, out resource);
        }

        public void Get(JobID jobID, out JobModel resource)
        {
            this.Get<JobModel>(jobID, out resource);
        }

        public void Get(JobID jobID, out WELTAREL.XpsDocument.IXpsData resource)
        {
            this.Get<WELTAREL.XpsDocument.IXpsData>(jobID, out resource);
        }

        public void Get(JobID jobID, out PageEditorLib.IPageEditor resource)
        {
            this.Get<PageEditorLib.IPageEditor>(jobID, out resource);
        }

        public void Get(JobID jobID, out IJobMergeInfo resource)
        {
            this.Get<IJobMergeInfo>(jobID, out resource);
        }

        public void Get(JobID jobID, out DeviceWarningList resource)
        {
            this.Get<DeviceWarningList>(jobID, out resource);
        }

        public void Get(JobID jobID, out PageWarningAnalyzer resource)
        {
            this.Get<PageWarningAnalyzer>(jobID, out resource);
        }

        #endregion

        #region Contains

        /// <summary>
        /// True as long as the job has any resource, whatever its type.
        /// </summary>
        public bool Contains(JobID jobID)
        {
            bool ret = false;
            if (this.jobResourceTable.ContainsKey(jobID))
            {
                ret = true;
            }

            return ret;
        }

        public bool Contains(JobID jobID, Type resourceType)
        {
            bool ret = false;
            // The job is checked first so the inner lookup cannot throw KeyNotFoundException.
            if (this.jobResourceTable.ContainsKey(jobID) && this.jobResourceTable[jobID].ContainsKey(resourceType))
            {
                ret = true;
            }

            return ret;
        }

        #endregion Contains

        #region Remove

        /// <summary>
        /// An unknown ID does nothing. If a resource's Dispose throws, the loop stops there, the
        /// lock is released and the job's entry stays in the table.
        /// </summary>
        public void Remove(JobID jobID)
        {
            lock (syncRootLock)
            {
                if (this.jobResourceTable.ContainsKey(jobID))
                {
                    foreach (KeyValuePair<Type, object> pair in this.jobResourceTable[jobID])
                    {
                        // Dispose JobResource if IDisposable
                        if (null != pair.Value as IDisposable)
                        {
                            IDisposable disposable = pair.Value as IDisposable;
                            disposable.Dispose();
                        }
                    }

                    this.jobResourceTable[jobID].Clear();
                    this.jobResourceTable.Remove(jobID);
                }
            }
        }

        /// <summary>
        /// Remove a resource in JobResourceTable
        /// </summary>
        public void Remove(JobID jobID, Type resourceType)
        {
            lock (syncRootLock)
            {
                if (this.Contains(jobID, resourceType))
                {
                    // Dispose JobResource if IDisposable
                    if (null != this.jobResourceTable[jobID][resourceType] as IDisposable)
                    {
                        IDisposable disposable = this.jobResourceTable[jobID][resourceType] as IDisposable;
                        disposable.Dispose();
                    }

                    this.jobResourceTable[jobID].Remove(resourceType);
                    // A job whose last resource is removed loses its entry, so Contains(jobID)
                    // turns false: a job holding only a JobModel has a count of 0 after Remove(id,
                    // typeof(JobModel)) and is dropped.
                    if (0 == jobResourceTable[jobID].Count)
                    {
                        jobResourceTable.Remove(jobID);
                    }
                }
            }
        }

        public void RemoveAll()
        {
            // The keys are copied first because Remove changes the dictionary, and enumerating a
            // Dictionary while it changes throws InvalidOperationException. Each Remove locks on
            // its own; the loop as a whole is not locked.
            List<JobID> keys = new List<JobID>(this.jobResourceTable.Keys);
            foreach (JobID key in keys)
            {
                Remove(key);
            }
        }

        #endregion Remove

        #region Private Common Get/Set

        /// <summary>
        /// Because the earlier resource of type T is removed first, the Dictionary.Add calls below
        /// never meet a duplicate key.
        /// </summary>
        private void Add<T>(JobID jobID, T resource)
        {
            // If this removes the job's only resource, Remove also deletes the job entry, which
            // the branch below then creates again.
            this.Remove(jobID, typeof(T));
            if (this.jobResourceTable.ContainsKey(jobID))
            {
                this.jobResourceTable[jobID].Add(typeof(T), resource);
            }
            else
            {
                Dictionary<Type, object> valueDic = new Dictionary<Type, object>();
                valueDic.Add(typeof(T), resource);
                this.jobResourceTable.Add(jobID, valueDic);
            }
        }

        /// <summary>
        /// Throws an Exception whose message is MSG_1118 when the job or the type is missing;
        /// Contains(jobID, type) tells beforehand whether this succeeds.
        /// </summary>
        private void Get<T>(JobID jobID, out T resource)
        {
            if (this.Contains(jobID, typeof(T)))
            {
                // The cast holds because Add<T> stored a T under typeof(T).
                resource = (T)(this.jobResourceTable[jobID][typeof(T)]);
            }
            else
            {
                throw new Exception("MSG_1118");
            }
        }

        #endregion

    }
}
