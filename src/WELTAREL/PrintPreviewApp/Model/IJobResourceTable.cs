namespace WELTAREL.PrintPreviewApp.Model
{    
    using System;
    using System.Collections.Generic;
    
    using WELTAREL.PrintPreviewApp.JobListArea.Model;
    using WELTAREL.PrintPreviewApp.Data;
    using WELTAREL.PreviewAreaControlLib.Data;
    using WELTAREL.PreviewDocument;
    using WELTAREL.XpsDocument;
    using PageEditorLib;
    using WELTAREL.PrintPreviewApp.Warnings;

    #region IJobMergeInfo
    /// <summary>
    /// Describes the information of merged job.
    /// </summary>
    public interface IJobMergeInfo
    {
        /// <summary>
        /// Gets the IDs of source jobs.
        /// </summary>
        IEnumerable<JobID> SourceJobs { get; }
    }
    #endregion IJobMergeInfo

    #region IJobResourceTable
    /// <summary>
    /// Describes the table to manage resources of jobs.
    /// </summary>
    public interface IJobResourceTable
    {
        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, IPreviewDocument resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, IPreviewAreaState resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, JobModel resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, IXpsData resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, IPageEditor resource);
        
        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, IJobMergeInfo resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, DeviceWarningList resource);

        /// <summary>
        /// Add the resource of a job to the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">The resource to be added.</param>
        void Add(JobID jobID, PageWarningAnalyzer resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out IPreviewDocument resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out IPreviewAreaState resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out JobModel resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out IXpsData resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out IPageEditor resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out IJobMergeInfo resource);
        
        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out DeviceWarningList resource);

        /// <summary>
        /// Get the resource of a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resource">Resource retrieved from the table.</param>
        void Get(JobID jobID, out PageWarningAnalyzer resource);

        /// <summary>
        /// Remove the resources about a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        void Remove(JobID jobID);

        /// <summary>
        /// Remove the resource of a certain type about a job from the table.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resourceType">The type of resource to be removed.</param>
        void Remove(JobID jobID, Type resourceType);

        /// <summary>
        /// Remove all resources.
        /// </summary>
        void RemoveAll();
        
        /// <summary>
        /// Validate if the table contains the resource of a job.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <returns>The result of the validation.</returns>
        bool Contains(JobID jobID);

        /// <summary>
        /// Validate if the table contains the resource of a job.
        /// </summary>
        /// <param name="jobID">The ID of a job.</param>
        /// <param name="resourceType">The type of resource.</param>
        /// <returns>The result of the validation.</returns>
        bool Contains(JobID jobID, Type resourceType);
    }
    #endregion IJobResourceTable
}
