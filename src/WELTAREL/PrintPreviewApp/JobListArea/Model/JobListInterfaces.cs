/*
 * Declares the job list contracts: a model holding JobModel entries looked up by JobID, with
 * events when jobs are added or removed. A ViewModel sits on top of it, exposing the display data
 * of each job and the current selection.
 */
namespace WELTAREL.PrintPreviewApp.JobListArea.Model
{
    using System;
    using System.Collections.Generic;
    using WELTAREL.PrintPreviewApp.Data;
    using WELTAREL.PrintPreviewApp.JobStore;
    using WELTAREL.PrintPreviewApp.Model;

    /// <summary>
    /// Describes the model of the job list.
    /// </summary>
    public interface IJobListModel
    {
        IEnumerable<JobModel> JobList { get; }

        int Count { get; }

        event EventHandler<JobAddedEventArgs> JobAdded;

        event EventHandler<JobRemovedEventArgs> JobRemoved;

        JobModel GetJob(JobID jobID);

        /// <summary>
        /// Takes an existing JobID together with the job unit and its render summary, and returns
        /// the new JobModel; IPrintJobStore.AddJob is the call that returns a JobID.
        /// </summary>
        JobModel AddJob(JobID jobID, IPrintJobUnit jobUnit, IJobRenderSummary jobSummary);

        void RemoveJob(JobID jobID);
    }
}

namespace WELTAREL.PrintPreviewApp.JobListArea.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Media.Imaging;
    using WELTAREL.PrintPreviewApp.Data;

    /// <summary>
    /// Describes the ViewModel of the job list.
    /// </summary>
    public interface IJobListViewModel
    {
        /// <summary>
        /// An ObservableCollection, so a bound list sees insertions and removals as they happen.
        /// </summary>
        ObservableCollection<IJobViewModel> JobCollection { get; }

        IJobViewModel SelectedJob { get; set; }

        event EventHandler<JobListSelectedJobChangedEventArgs> SelectedJobChanged;

        /// <summary>
        /// Selects a job by its ID, as an alternative to assigning SelectedJob with a job
        /// ViewModel.
        /// </summary>
        void SelectJob(JobID jobID);
    }

    /// <summary>
    /// Describes the ViewModel of a job in the job list.
    /// </summary>
    public interface IJobViewModel : IDisposable
    {
        string Name { get; }

        string Status { get; }

        /// <summary>
        /// The sheet count is a string here, while IJobRenderSummary.SheetCount is an int.
        /// </summary>
        string PhysicalSheetCount { get; }

        BitmapSource Thumbnail { get; }

        object WarningStatus { get; }

        JobID ID { get; }
    }
}
