using System.Threading;
using System.Windows;
using System.Windows.Threading;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobStore;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Dummy;
using WELTAREL.XpsDocument;

namespace WELTAREL.PrintPreviewApp
{
    public partial class PrintPreviewController
    {
        /// <summary>
        /// Registers a new job and launches its first preview. The job goes into the job store,
        /// its page editor and page-warning analyzer into the resource table, and then into the
        /// job list, which selects it. Data that is already complete is previewed at once. Data
        /// that a generator fills (the driver's named pipe, a merge) is previewed when the
        /// generator completes; if it is cancelled instead, the job is removed. Returns the ID of
        /// the new job.
        /// </summary>
        /// <param name="jobName">The name shown for the job.</param>
        /// <param name="printerInfo">The printer of the job.</param>
        /// <param name="xpsData">The job's data; with a generator it is set to the data the
        /// generator fills.</param>
        /// <param name="xpsDataGenerator">The generator filling the job's data, or null.</param>
        /// <param name="jobSource">Where the job comes from.</param>
        /// <param name="optionsFile">The device options file of the printer.</param>
        private JobID AddJob(string jobName, PrinterInfo printerInfo, ref IXpsData xpsData, IXpsDataGenerator xpsDataGenerator, EJobSource jobSource, string optionsFile)
        {
            JobID jobId;
            IJobRenderSummary jobSummary = new JobRenderSummary(jobSource);
            // The generator can end before StartAsync returns, so its handlers look its job up
            // only after the job is registered under this lock.
            lock (mGeneratorJobIdTable)
            {
                if (xpsDataGenerator != null)
                {
                    xpsDataGenerator.CompletedEvent += OnXpsDataGeneratorCompleted;
                    xpsDataGenerator.CancelledEvent += OnXpsDataGeneratorCancelled;
                    xpsDataGenerator.CompletedEvent += XpsDataGeneratorCompleteCleanup;
                    xpsDataGenerator.CancelledEvent += XpsDataGeneratorCancelledCleanup;
                    xpsData = xpsDataGenerator.StartAsync();
                }
                jobId = mPrintJobStore.AddJob(jobName, printerInfo, xpsData, jobSummary);
                if (xpsDataGenerator != null)
                {
                    mGeneratorJobIdTable.Add(xpsDataGenerator, jobId);
                }
            }

            IPrintJobUnit printJob = mPrintJobStore.GetJob(jobId);
            PageEditorLib.IPageEditor pageEditor = new PageEditorLib.PageEditor(printJob.GetPackageReader, printJob.GetPackageWriter);
            mJobResourceTable.Add(jobId, pageEditor);
            PageWarningAnalyzer pageWarningAnalyzer = new PageWarningAnalyzer(printJob.GetPackageReader, pageEditor, new PrinterDeviceInfo(printerInfo, optionsFile));
            mJobResourceTable.Add(jobId, pageWarningAnalyzer);

            // The list selects the new job, and UpdateUI then shows its page editor.
            mJobListModel.AddJob(jobId, printJob, jobSummary);

            if (xpsDataGenerator == null)
            {
                LaunchFirstPreview(jobId);
            }
            else
            {
                // A relaunch reads the job's view state, and the job may no longer be on top
                // when its data is complete.
                mJobResourceTable.Add(jobId, mPrintPreviewAppView.PreviewDisplay.GetPreviewAreaState());
            }
            return jobId;
        }

        /// <summary>
        /// A new job is shown to the user once its first preview has rendered: the window flashes
        /// if the job is then on top (OnPrintPreviewRenderStatusChanged).
        /// </summary>
        private void LaunchFirstPreview(JobID jobId)
        {
            jobIdOfJobsToAutoOpenPageEditor.Add(jobId);
            LaunchPreviewJob(jobId, null);
        }

        /// <summary>
        /// The generated data is complete: the job's first preview is launched on the UI thread,
        /// unless the job was removed meanwhile.
        /// </summary>
        private void OnXpsDataGeneratorCompleted(object sender, XpsDataGeneratorCompleteEventArgs e)
        {
            IXpsDataGenerator generator = sender as IXpsDataGenerator;
            JobID jobId;
            lock (mGeneratorJobIdTable)
            {
                generator.CompletedEvent -= OnXpsDataGeneratorCompleted;
                generator.CancelledEvent -= OnXpsDataGeneratorCancelled;
                jobId = mGeneratorJobIdTable[generator];
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                if (mPrintJobStore.GetJob(jobId) != null)
                {
                    LaunchFirstPreview(jobId);
                }
            });
        }

        /// <summary>
        /// The data could not be generated: the job is removed on the UI thread, with the failure
        /// message unless the generator has shown one already.
        /// </summary>
        private void OnXpsDataGeneratorCancelled(object sender, XpsDataGeneratorCancelledEventArgs e)
        {
            IXpsDataGenerator generator = sender as IXpsDataGenerator;
            JobID jobId;
            lock (mGeneratorJobIdTable)
            {
                generator.CompletedEvent -= OnXpsDataGeneratorCompleted;
                generator.CancelledEvent -= OnXpsDataGeneratorCancelled;
                jobId = mGeneratorJobIdTable[generator];
            }
            bool errorMessageDisplayed = e != null && e.ErrorMessageDisplayed;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                if (mPrintJobStore.GetJob(jobId) != null)
                {
                    Kick_o_PrintPreviewJobControllerComplete(jobId, !errorMessageDisplayed);
                }
            });
        }
    }
}
