/*
 * Declares the store that holds print jobs under a JobID, and the job unit itself. The unit gives
 * access to its XPS package and can print all pages or chosen pages, asynchronously, or to a file.
 */
namespace WELTAREL.PrintPreviewApp.JobStore
{
    using System;
    using System.Windows.Xps;
    using WELTAREL.PrintPreviewApp.Data;
    using WELTAREL.PrintPreviewApp.Model;
    using WELTAREL.PrinterLib;
    using WELTAREL.XpsDocument;

    /// <summary>
    /// Describes the store holding the print jobs.
    /// </summary>
    public interface IPrintJobStore
    {
        /// <summary>
        /// A job is added either as an existing unit or as its name, printer, XPS data and render
        /// summary; both forms return the JobID that the lookup, print and merge members take.
        /// </summary>
        JobID AddJob(IPrintJobUnit printJob);

        JobID AddJob(string jobName, PrinterInfo printerInfo, IXpsData xpsPackageData, IJobRenderSummary jobSummary);

        IPrintJobUnit GetJob(JobID jobID);

        bool RemoveJob(JobID jobID);

        void RemoveAllJobs();

        int Count { get; }

        bool Print(JobID jobid);

        /// <summary>
        /// Merge returns a new JobID, while UnMerge reports success as a bool and gives back two
        /// JobIDs through out parameters.
        /// </summary>
        JobID Merge(JobID jobid1, JobID jobid2);

        bool UnMerge(JobID jobid, out JobID jobid1, out JobID jobid2);
    }

    /// <summary>
    /// Describes a single print job.
    /// </summary>
    public interface IPrintJobUnit : IDisposable
    {
        string JobName { get; }

        PrinterInfo PrinterInfo { get; }

        IJobRenderSummary JobSummary { get; }

        IXpsPackageReader GetPackageReader();

        IXpsPackageWriter GetPackageWriter();

        void Print();

        /// <summary>
        /// The overloads combine an optional caller-supplied XpsDocumentWriter with an optional
        /// array of page numbers.
        /// </summary>
        void Print(int[] pageNumbers);

        void Print(XpsDocumentWriter userXpsDocumentWriter);

        void Print(XpsDocumentWriter userXpsDocumentWriter, int[] pageNumbers);

        void PrintAsync();

        void CancelPrint();

        /// <summary>
        /// Checked beside PrintTo, which writes the job to the given output file name.
        /// </summary>
        bool IsFilePortEnabled { get; }

        void PrintTo(string outputFilename);
    }
}
