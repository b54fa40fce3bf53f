namespace WELTAREL.PrintPreviewApp.Data
{
    #region PipelineWork States
    /// <summary>
    /// Defines the different state of pipeline printing pipline <br/> 
    /// ONGOING, FINISHED, USERCANCELLED, ERROR
    /// </summary>
    public enum EPipelineStatus
    {
        /// <summary>
        /// ongoing pipelin work status.
        /// </summary>
        ONGOING = 0,

        /// <summary>
        /// finished job work.
        /// </summary>
        FINISHED = 1,

        /// <summary>
        /// user cancelled this job.
        /// </summary>
        USERCANCELLED = 2,

        /// <summary>
        /// pipeline error occured.
        /// </summary>
        ERROR = 3
    }

    #endregion
    
    #region JobControl States
    /// <summary>
    /// Defines the different state of a Job within the JobControl <br/>
    /// STATUS_READY, STATUS_ANALYZING, STATUS_PRINTING, STATUS_UPDATING, STATUS_SPOOLING, STATUS_MERGING, STATUS_ERROR
    /// </summary>
    public enum EStatus
    {
        /// <summary>
        /// Any Jobs is in ready state. 
        /// No active Job present.
        /// </summary>
        STATUS_READY = 0,

        /// <summary>
        /// There is an active job which is validated/Analyzed .
        /// </summary>
        STATUS_ANALYZING = 1,

        /// <summary>
        /// Job send to Printer
        /// </summary>
        STATUS_PRINTING = 2,

        /// <summary>
        /// Preview image is updated (No Preview image updated)
        /// </summary>
        STATUS_UPDATING = 3,

        /// <summary>
        /// Ready to print.
        /// </summary>
        STATUS_SPOOLING = 4,

        /// <summary>
        /// State while merging jobs.
        /// </summary>
        STATUS_MERGING = 5,

        /// <summary>
        /// Error occured.
        /// </summary>
        STATUS_ERROR = 6
    }

    #endregion

    /// <summary>
    /// enum to identify source of a newly added job
    /// </summary>
    public enum EJobSource
    {
        /// <summary>
        /// No values are given, so these are numbered 0, 1 and 2 in declaration order. Inserting or
        /// reordering members shifts the numbers for anything that stores or compares them as
        /// integers.
        /// </summary>
        ApplicationPrint, LoadXpsFile, JobMerging
    };
}
