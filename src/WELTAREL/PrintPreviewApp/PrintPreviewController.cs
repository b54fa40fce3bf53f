/*
 * Controls a print preview window: it keeps a list of print jobs, renders the one on top and
 * routes every window command to it. Jobs enter through AddJob, from an ini file naming a spool
 * file or a pipe, or through MergeJob; AsyncLaunchPreview rewrites their print tickets against the
 * printer queue, starts a PrintPreviewJobController and stores its outputs in a resource table
 * keyed by job id and type. UpdateUI binds the display and panels to one job and records it in
 * mUITopJobId, the id that commands, predicates and relaunches compare against. Launches,
 * controller ends and pool cleanup share the controller table under a lock.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobStore;
using WELTAREL.PrintPreviewApp.JobListArea;
using WELTAREL.PrintPreviewApp.JobListArea.Model;
using WELTAREL.PrintPreviewApp.JobListArea.ViewModel;
using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;
using WELTAREL.XpsFilterPipeline;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using System.IO;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.PrintPreviewApp.Warnings.ViewModel;
using WELTAREL.PrinterLib;
using System.Printing;
using System.Xml;
using PrintTicketLib;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PreviewAreaControlLib;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using System.Windows.Xps.Packaging;
using WELTAREL.PrintPreviewApp.Menu_Dialogs;
using System.Windows.Xps;
using WELTAREL.PrintPreviewApp.PrintSavings.ViewModel;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;
using System.Threading;
using System.Windows.Threading;
using Localization;


namespace WELTAREL.PrintPreviewApp
{
    using WELTAREL.PrinterLib.Customize;
    using CSUACSelfElevation;

    public partial class PrintPreviewController : IDisposable
    {
        /// <summary>
        /// These element names are read once, when the type is initialised, and are shared by all
        /// instances.
        /// </summary>
        private static string hShiftElementName                = StringResources.str_hShiftElementName();
        /// <summary>
        /// Both element names are used only by adjustHshiftAndComputerDescription, which finds
        /// these two elements in a ticket and carries their values across ticket validation.
        /// </summary>
        private static string computerDescriptionElementName   = StringResources.str_computerDescriptionElementName();
        /// <summary>
        /// Shared by every instance and filled by the first AddJob from an ini file. Every later
        /// launch and merge passes this same value to the controller's Start, so a job added later
        /// with another options file still uses the first one.
        /// </summary>
        private static string defaultOptionsFile                = "";
        /// <summary>
        /// These nodes may carry validation errors at feature level, and the second list at frame
        /// level. Both lists are passed to the minimal-ticket builder in MergedPrintTicket.
        /// </summary>
        private static readonly string[] validationNodesThatCanHandleErrors = 
        { 
            StringResources.str_JDFPrintTicket_name(), 
            StringResources.str_eHandle(), 
            StringResources.str_eSpread(), 
            StringResources.str_ePageRefinement(), 
            StringResources.str_ePageRefCover(), 
            StringResources.str_eFleece() 
        };
        /// <summary>
        /// Each entry in this list also appears in the feature-level list above, so these two nodes
        /// are named at both levels.
        /// </summary>
        private static readonly string[] validationNodesThatCanHandleErrorsAtFrameLevel = 
        { 
            StringResources.str_ePageRefCover(), 
            StringResources.str_eFleece() 
        };
        /// <summary>
        /// Id of the job whose preview is on screen, or JobID.Empty when none is. UpdateUI writes
        /// it as its last step, and the command handlers, the two predicates and the relaunch
        /// checks all compare against it.
        /// </summary>
        private JobID mUITopJobId;
        /// <summary>
        /// Owns each job's spool package, printer info and render summary. Entries leave it through
        /// AsyncCleanup, Shutdown, or, for the sources of a merge, the controller end handler.
        /// </summary>
        private IPrintJobStore mPrintJobStore;
        /// <summary>
        /// Per-job resources keyed by job id and by type: view state, preview document, XPS data,
        /// device warnings, page editor, analyzer and merge info. Get with an out parameter picks
        /// the entry by the out parameter's type, and Remove with a type drops only that entry.
        /// </summary>
        private IJobResourceTable mJobResourceTable;
        /// <summary>
        /// The job list itself; jobs leave it as soon as they are cancelled, printed or merged,
        /// before their cleanup runs.
        /// </summary>
        private IJobListModel mJobListModel;
        /// <summary>
        /// Data context of the job list view. Its SelectedJobChanged event is what drives UpdateUI
        /// when the user picks another job.
        /// </summary>
        private IJobListViewModel mJobListViewModel;
        /// <summary>
        /// View model of the page editor for the job on top. UpdateUI rebuilds it when the shown
        /// job changes and leaves it null when that job has no page editor, so page editor commands
        /// check it before use.
        /// </summary>
        private IPageEditorViewModel mPageEditorVM;
        /// <summary>
        /// The warning summary and navigator are rebuilt together by UpdateUI, disposed before each
        /// rebuild, and both null when the job on top lacks any of its warning resources.
        /// </summary>
        private WarningSummaryViewModel mWarningSummaryVM;
        private WarningNavigation.WarningNavigator mWarningNavigator;
        /// <summary>
        /// Savings view model for the job on top; disposed and recreated on every UpdateUI call.
        /// </summary>
        private PrintSavingsViewModel mPrintSavingsVM;
        /// <summary>
        /// The window the controller drives: preview display, job list, page editor, warning and
        /// savings panels all hang off this view.
        /// </summary>
        private IPrintPreviewAppView mPrintPreviewAppView;
        /// <summary>
        /// Source of every modal dialog the commands open; a null window from it makes the command
        /// do nothing.
        /// </summary>
        private IPrintPreviewDialogsFactory _printPreviewDialogsFactory;
        /// <summary>
        /// Maps each running job controller to its job. The launch path, AsyncCleanup on the pool
        /// and the controller end handler all write it, and they lock on this dictionary while
        /// doing so.
        /// </summary>
        private Dictionary<PrintPreviewJobController, JobID> mControllerJobIdTable;
        /// <summary>
        /// Maps XPS data generators to their jobs for the pipe predicate; the completion and
        /// cancellation handlers remove entries as generators finish.
        /// </summary>
        private Dictionary<IXpsDataGenerator, JobID> mGeneratorJobIdTable;
        /// <summary>
        /// Last status reported by the preview display; isSelectedJobContoller answers true only
        /// while this is Rendered.
        /// </summary>
        private EPreviewRenderStatus mPreviewDocCurrentRenderStatus;
        /// <summary>
        /// Jobs whose finished render should flash the window. The render status handler checks the
        /// selected job against it and empties it on every status change.
        /// </summary>
        private List<JobID> jobIdOfJobsToAutoOpenPageEditor;
        public static PrinterInfo Printer { get; set; }
        /// <summary>
        /// Backing delegate for the FlashingWindowChecked event, whose custom accessors add to and
        /// remove from it.
        /// </summary>
        private FlashingWindowCheckedEventHandler receiveFlashingWindowChecked;
        private static Action<PrintPreviewJobController> onPrintPreviewJobControllerCompleteAction;
        /// <summary>
        /// These static fields hold shared callbacks for all instances.
        /// </summary>
        private static ThreadStart uiUpdateAfterLaunchPageEditorPartTwo;

        /// <summary>
        /// Must run on the UI thread after the main window exists, because InitializeCommands adds
        /// every command binding to Application.Current.MainWindow.
        /// </summary>
        public PrintPreviewController(IPrintPreviewAppView appView, IPrintPreviewDialogsFactory dialogsFactory)
        {
            // No job is on top until the first selection or launch reaches UpdateUI.
            this.mUITopJobId                    = JobID.Empty;
            this.mPrintJobStore                 = new PrintJobStore();
            this.mJobResourceTable              = new JobResourceTable();
            this.mControllerJobIdTable          = new Dictionary<PrintPreviewJobController, JobID>();
            this.mGeneratorJobIdTable           = new Dictionary<IXpsDataGenerator, JobID>();
            this.mPrintPreviewAppView           = appView;
            this._printPreviewDialogsFactory    = dialogsFactory;
            //
            // Create JobList MVVM
            //
            mJobListModel = new JobListModel();
            // The view model wraps the same model instance that MergeJob and RemoveJob change, so
            // list changes show up in the bound view.
            mJobListViewModel = new JobListViewModel(mJobListModel);
            mJobListViewModel.SelectedJobChanged += OnJobListSelectedJobChanged;
            // Every render status change of the preview display passes through
            // OnPrintPreviewRenderStatusChanged, which starts page editors and flashes the window.
            mPrintPreviewAppView.PreviewDisplay.RenderStatusChanged += OnPrintPreviewRenderStatusChanged;
            jobIdOfJobsToAutoOpenPageEditor = new List<JobID>();
            mPrintPreviewAppView.JobList.DataContext = mJobListViewModel;
            // Commands are bound last, after every field their handlers read has been set.
            InitializeCommands();
        }

        /// <summary>
        /// Runs for every status change of the preview display, so page editors can start once
        /// their job's preview is rendered.
        /// </summary>
        private void OnPrintPreviewRenderStatusChanged(object sender, RenderStatusEventArgs e)
        {
            // The status is stored before any controller is asked to start its page editor, so
            // isSelectedJobContoller already answers with the new status.
            this.mPreviewDocCurrentRenderStatus = e.Status;
            // This iterates a copy of the keys, so the table can gain or lose controllers during
            // TryStartPageEditor without breaking the enumeration.
            List<PrintPreviewJobController> controllers = new List<PrintPreviewJobController>(this.mControllerJobIdTable.Keys);
            // Every controller is asked, not only the one on top; each holds
            // isSelectedJobContoller and can tell from it whether it is the job being shown.
            controllers.ForEach((param) => { param.TryStartPageEditor(); });

            // The window flash is signalled only when the selected job is in the auto-open list
            // and rendering has just reached Rendered. The list is cleared on every status change,
            // whatever the outcome.
            if (this.jobIdOfJobsToAutoOpenPageEditor.Contains(this.mJobListViewModel.SelectedJob.ID) &&
                this.mPreviewDocCurrentRenderStatus == EPreviewRenderStatus.Rendered)
            {
                this.SendFlashingWindowChecked(EventArgs.Empty);
            }
            this.jobIdOfJobsToAutoOpenPageEditor.Clear();
        }


        /// <summary>
        /// Binds each routed command to an execute and a can-execute handler on the main window, so
        /// the commands work wherever the focus is inside that window.
        /// </summary>
        private void InitializeCommands()
        {
            // Print and trial print share the same enabling checks; they differ in whether the job
            // stays in the list after spooling.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.Print,
                OnDoPrint, OnCanDoPrint));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.TrialPrint,
                OnDoTrialPrint, OnCanDoTrialPrint));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.CancelJob,
                OnCancelJob, OnCanCancelJob));

            // Merging, printer preferences and exit are window-level commands; merge and
            // preferences act on a job taken from the parameter or the job on top.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.OpenMergeJobDialog,
                OnOpenMergeJobDialog, OnCanOpenMergeJobDialog));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.OpenPrintPreferences,
                OnOpenPrintPreferences, OnCanOpenPrintPreferences));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.Exit,
                OnExit, OnCanExit));

            // The warning details dialog always works on the job on top; its command parameter is
            // a warning index, not a job.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.OpenWarningDetails,
                OnOpenWarningDetailsDialog, OnCanOpenWarningDetailsDialog));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.WarningSettings,
                OnOpenWarningSettings, OnCanOpenWarningSettings));
            // OpenOptions is bound to the warning-settings handlers, so both commands open the
            // same settings dialog.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.OpenOptions,
                OnOpenWarningSettings, OnCanOpenWarningSettings));

            // Help and About are always enabled.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.LaunchHelp,
                OnHelp, OnCanHelp));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.LaunchAbout,
                OnAbout, OnCanAbout));

            // Spool save writes the job's package as received, while preview save writes the XPS
            // data produced by the last render.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.SaveSpoolXps,
                OnSaveSpoolXps, OnCanSaveSpoolXps));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.SavePreviewXps,
                OnSavePreviewXps, OnCanSavePreviewXps));

            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(PrintPreviewCommands.Test,
                OnTest, OnCanTest));

            // The navigation and view handlers act on the preview display and report disabled when
            // the display is null.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.GoToSpecifiedPage, OnGoToSpecifiedPage, OnCanGoToSpecifiedPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.GoToFirstPage, OnGoToFirstPage, OnCanGoToFirstPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.GoToNextPage, OnGoToNextPage, OnCanGoToNextPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.GoToPreviousPage, OnGoToPrevPage, OnCanGoToPrevPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.GoToLastPage, OnGoToLastPage, OnCanGoToLastPage));

            // Zoom, rotation and pan commands forward to the display, whose own Can methods decide
            // enabling.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomTo100, OnZoomTo100, OnCanZoomTo100));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomToFitHeight, OnZoomToFitHeight, OnCanZoomToFitHeight));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomToFitWidth, OnZoomToFitWidth, OnCanZoomToFitWidth));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomToFitPage, OnZoomToFitPage, OnCanZoomToFitPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.Rotate180, OnRotateBy180, OnCanRotateBy180));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.RotateLeft90, OnRotateLeftBy90, OnCanRotateLeftBy90));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.RotateRight90, OnRotateRightBy90, OnCanRotateRightBy90));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ResetToDefault, OnResetToDefault, OnCanResetToDefault));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomToSpecifiedLevel, OnZoomToSpecifiedLevel, OnCanZoomToSpecifiedLevel));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomIn, OnZoomIn, OnCanZoomIn));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.ZoomOut, OnZoomOut, OnCanZoomOut));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.PanUp, OnPanUp, OnCanPanUp));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.PanDown, OnPanDown, OnCanPanDown));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.PanLeft, OnPanLeft, OnCanPanLeft));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.PanRight, OnPanRight, OnCanPanRight));

            //PageEditor
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.DeletePages, OnDeletePages, OnCanDeletePages));
            // Delete and undelete both change the page editor document and then relaunch the
            // preview of the job on top.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.UndoDelete, OnUndeletePages, OnCanUndeletePages));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.SelectPages, OnSelectPages, OnCanSelectPages));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.SelectNextPage, OnSelectNextPage, OnCanSelectNextPage));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.SelectPreviousPage, OnSelectPreviousPage, OnCanSelectPreviousPage));

            // These extend or shrink the selection range by one page and are enabled only while a
            // page editor view model exists.
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.AddNextPageToSelection, OnAddNextPageToSelection, OnCanAddNextPageToSelection));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(
                PrintPreviewCommands.AddPreviousPageToSelection, OnAddPrevPageToSelection, OnCanAddPrevPageToSelection));
        }

        /// <summary>
        /// This is the predicate handed to the named pipe in InitialXpsData. It is true only while
        /// the generator is still in the table and mapped to the job on top. The cleanup handlers
        /// remove the entry, which makes it false.
        /// </summary>
        private bool isXpsGeneratorAssociatedWithSelectedJob(IXpsDataGenerator XpsDataGenerator)
        {
            // ContainsKey is checked first, because the indexer would throw for a generator that a
            // cleanup handler has already removed.
            if (mGeneratorJobIdTable.ContainsKey(XpsDataGenerator) &&
                mGeneratorJobIdTable[XpsDataGenerator] == mUITopJobId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This is the predicate handed to each job controller. It is true only for the controller
        /// of the job on top, and only once its preview has finished rendering.
        /// </summary>
        private bool isSelectedJobContoller(PrintPreviewJobController controller)
        {
            // All three conditions must hold; while the display reports any status other than
            // Rendered, even the top job's controller gets false.
            if (mControllerJobIdTable.ContainsKey(controller) &&
                mControllerJobIdTable[controller] == mUITopJobId &&
                mPreviewDocCurrentRenderStatus == EPreviewRenderStatus.Rendered)
            {
                return true;
            }
            return false;
        }

        // For use when the application is launched.
        public void AddJob(string iniFilename)
        {
            // The ini file supplies the job name, printer info, pipe name, job id and device
            // options file used below.
            SystemPrintJobInformation printJobInfo = new SystemPrintJobInformation();
            printJobInfo.FromFile(iniFilename);
            // For device options file, only read the first one.
            // Will not update any changes, until the application restart.
            if (PrintPreviewController.defaultOptionsFile == "")
            {   PrintPreviewController.defaultOptionsFile = printJobInfo.DeviceOptionsFile;  }
            // InitialXpsData sets exactly one of its two results: file-backed data with a null
            // pipe, or null data with a pipe.
            XpsNamedPipe testpipe;
            IXpsData initialXpsData = InitialXpsData(printJobInfo, out testpipe);
            // The pipe goes in the generator slot that MergeJob fills with its merger, and the job
            // is tagged as an application print.
            AddJob(printJobInfo.JobName, printJobInfo.PrinterInfo, ref initialXpsData, testpipe, EJobSource.ApplicationPrint, PrintPreviewController.defaultOptionsFile);

            // The window is restored so that a newly added job is visible.
            if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {   Application.Current.MainWindow.WindowState = WindowState.Normal;    }
        }

        /// <summary>
        /// Both handlers are detached on either completion or cancellation, so whichever fires
        /// first ends the association and the other is never handled.
        /// </summary>
        private void XpsDataGeneratorCompleteCleanup(object sender, XpsDataGeneratorCompleteEventArgs e)
        {
            IXpsDataGenerator generator = sender as IXpsDataGenerator;
            generator.CancelledEvent -= XpsDataGeneratorCancelledCleanup;
            generator.CompletedEvent -= XpsDataGeneratorCompleteCleanup;
            // Once the entry is gone, isXpsGeneratorAssociatedWithSelectedJob returns false for
            // this generator.
            mGeneratorJobIdTable.Remove(generator);
        }

        /// <summary>
        /// Same steps as the completion handler, so a cancelled generator leaves the table the same
        /// way a finished one does.
        /// </summary>
        private void XpsDataGeneratorCancelledCleanup(object sender, XpsDataGeneratorCancelledEventArgs e)
        {
            IXpsDataGenerator generator = sender as IXpsDataGenerator;
            generator.CancelledEvent -= XpsDataGeneratorCancelledCleanup;
            generator.CompletedEvent -= XpsDataGeneratorCompleteCleanup;
            mGeneratorJobIdTable.Remove(generator);
        }

        /// <summary>
        /// AsyncLaunchPreview is called directly, so the whole relaunch, including ticket
        /// validation against the queue and the controller start, runs on the calling thread. A
        /// null UserPT re-renders with the tickets already in the package.
        /// </summary>
        private void LaunchPreviewJob(JobID jid, XmlDocument UserPT)
        {
            // The view state of the job on top is saved before the display is cleared, so
            // AsyncLaunchPreview can rewind it and UpdateUI can restore it. Page selection is
            // disabled until rendering ends.
            if (jid == mUITopJobId)
            {
                // The stored state lets AsyncLaunchPreview find the job in the table and take its
                // relaunch branch.
                mJobResourceTable.Add(jid, mPrintPreviewAppView.PreviewDisplay.GetPreviewAreaState());
                mPrintPreviewAppView.PreviewDisplay.Clear();
                // This expects a page editor view model to exist for the job on top; selection
                // stays off until the controller end or an empty render turns it back on.
                mPageEditorVM.TogglePageSelection(false);
            }
            // The arguments are packed as object[] because AsyncLaunchPreview takes a single
            // object.
            AsyncLaunchPreview(new object[] { jid, UserPT });
        }

        /// <summary>
        /// The argument is object[] { JobID, XmlDocument-or-null }. Anything else throws before any
        /// state is touched.
        /// </summary>
        private void AsyncLaunchPreview(object arg)
        {
            // pageEditor and pageWarningAnalyzer are filled from the table only on a relaunch; on
            // a first launch Start supplies the page editor through its out parameter.
            XmlDocument userPT = null;
            PageEditorLib.IPageEditor pageEditor = null;
            PageWarningAnalyzer pageWarningAnalyzer = null;
            object[] args = arg as object[];
            JobID? jid = null;
            if (args != null && args.Length >= 2)
            {
                // as JobID? yields null when the first element is not a JobID, and the check below
                // then throws.
                jid = args[0] as JobID?;
                userPT = args[1] as XmlDocument;
            }
            if (args == null || jid.HasValue == false)
            {
                throw new Exception(StringResources.strInvalidWorkerThreadArguments());
            }
            // On a relaunch the stored view state is rewound to the first location, and the
            // analyzer of the old run is cancelled. The preview document, device warnings and XPS
            // data are dropped so that new ones can be added below. The view state, page editor
            // and analyzer stay in the table and are reused.
            if (mJobResourceTable.Contains(jid.Value))
            {
                IPreviewAreaState previewState;
                mJobResourceTable.Get(jid.Value, out previewState);
                previewState.Offset = new Point();
                previewState.LocationIndex = 0;
                mJobResourceTable.Get(jid.Value, out pageEditor);
                mJobResourceTable.Get(jid.Value, out pageWarningAnalyzer);
                // The analysis of the previous render is cancelled before that render's preview
                // document is dropped.
                pageWarningAnalyzer.Cancel();
                mJobResourceTable.Remove(jid.Value, typeof(IPreviewDocument));
                mJobResourceTable.Remove(jid.Value, typeof(DeviceWarningList));
                mJobResourceTable.Remove(jid.Value, typeof(IXpsData));
            }
            IPrintJobUnit printJob = mPrintJobStore.GetJob(jid.Value);
            IJobRenderSummary jobSummary = printJob.JobSummary;
            // The summary is reset before either branch; the branch that skips rendering then sets
            // PipelineStatus to FINISHED itself.
            jobSummary.Reset();
            // The render branch runs only when IsContainPreviewData is false. A job it reports as
            // holding no preview data skips rendering, is marked FINISHED and gets page selection
            // back.
            if (IsContainPreviewData(jid.Value) == false)
            {
                // A null user ticket means re-render with the tickets already in the package, as
                // OnDocumentSourceChanged does after pages are deleted or undeleted. Only a
                // non-null ticket rewrites the tickets.
                if (userPT != null)
                {
                    // On a relaunch with a new ticket, the analyzer's small-text warnings and
                    // visited flags are cleared before the tickets change.
                    if (pageWarningAnalyzer != null)
                    {
                        pageWarningAnalyzer.PageWarnings.RemoveSmallTextWarning();
                        pageWarningAnalyzer.PageWarnings.ResetVisitedFlags();
                    }
                    // The reader supplies the current tickets and the writer receives the
                    // rewritten ones; both are closed after the document loop.
                    IXpsPackageReader reader = printJob.GetPackageReader();
                    IXpsPackageWriter writer = printJob.GetPackageWriter();
                    XmlDocument finishingPT = reader.GetFixedDocumentSequencePrintTicket();
                    // A local printer uses the local print server; a remote one uses the printer's
                    // server path. The server is disposed in the finally block even if the queue
                    // or the validation throws.
                    PrintServer server = printJob.PrinterInfo.IsLocal == true ? new PrintServer() : new PrintServer(printJob.PrinterInfo.ServerPath);
                    try
                    {
                        // The queue is disposed when this block ends, and the server in the
                        // finally block below.
                        using (PrintQueue queue = new PrintQueue(server, printJob.PrinterInfo.PrintQueueName))
                        {
                            // mergedPT is kept after validation, because its values for the two
                            // adjusted elements are copied back into the validated ticket.
                            XmlDocument mergedPT = MergedPrintTicket(finishingPT, userPT);
                            MemoryStream stream = new MemoryStream(); //The print ticket API requires a stream in order to create it
                            // Save leaves the stream at its end, so it is rewound; without the
                            // Seek the PrintTicket constructor would read nothing.
                            mergedPT.Save(stream);
                            stream.Seek(0, SeekOrigin.Begin);
                            PrintTicket pTicket = new PrintTicket(stream);
                            stream.Close();
                            // The queue validates the merged ticket at job scope, and the
                            // validated ticket becomes the job-level ticket for the whole package.
                            // XmlResolver is cleared before loading so that the XML load resolves
                            // no external references.
                            ValidationResult result = queue.MergeAndValidatePrintTicket(pTicket, null, PrintTicketScope.JobScope);
                            // The validated ticket replaces finishingPT, so every document and
                            // page merge below starts from the queue-validated job ticket.
                            PrintTicket valPTicket = result.ValidatedPrintTicket;
                            finishingPT = new XmlDocument();
                            finishingPT.XmlResolver = null;
                            // The ticket stream is rewound before loading, so Load reads the whole
                            // ticket.
                            stream = valPTicket.GetXmlStream();
                            stream.Seek(0, SeekOrigin.Begin);
                            finishingPT.Load(stream);
                            stream.Close();
                            // Merging and validation can change the two elements handled by
                            // adjustHshiftAndComputerDescription. Their values are copied back
                            // from the merged ticket before the ticket is written.
                            adjustHshiftAndComputerDescription(mergedPT, ref finishingPT);
                            // The job-level ticket is written on the fixed document sequence.
                            writer.SetPrintTicket(reader.GetFixedDocumentSequenceUri(), finishingPT);
                        }
                    }
                    finally
                    {
                        if (server != null)
                        {
                            ((IDisposable)server).Dispose();
                        }
                    }
                    // Each fixed document, and then each of its pages, is merged at its own scope
                    // against the validated job-level ticket. The two elements are restored, and
                    // the user ticket is merged over the result. The job-level ticket must
                    // therefore be final before this loop starts.
                    foreach (Uri uri in reader.GetFixedDocumentUriList())
                    {
                        XmlDocument FixedDocFinishingPT, FixedDocVal_FixedDoc_PgPTs;
                        FixedDocFinishingPT = PTHandler.MergeAndValidatePrintTicket(finishingPT, reader.GetFixedDocumentPrintTicket(uri), EPrintTicketScope.JobScope);
                        // The two elements are taken from the job-level ticket, so every document
                        // ticket carries the job's values for them.
                        adjustHshiftAndComputerDescription(finishingPT, ref FixedDocFinishingPT);
                        writer.SetPrintTicket(uri, MergedPrintTicket(FixedDocFinishingPT, userPT));
                        foreach (Uri page in reader.GetFixedPageUriList(uri, true))
                        {
                            FixedDocVal_FixedDoc_PgPTs = PTHandler.MergeAndValidatePrintTicket(finishingPT, reader.GetFixedPagePrintTicket(page), EPrintTicketScope.PageScope);
                            adjustHshiftAndComputerDescription(finishingPT, ref FixedDocVal_FixedDoc_PgPTs);
                            // Each page ticket goes through the same trim and user merge as the
                            // job and document tickets, so user settings are applied at every
                            // level.
                            writer.SetPrintTicket(page, MergedPrintTicket(FixedDocVal_FixedDoc_PgPTs, userPT));
                        }
                    }
                    // Reader and writer are closed before the controller is created, because the
                    // controller opens its own through the delegates passed in below.
                    reader.CloseReader();
                    writer.CloseWriter();
                }
                // The controller receives reader and writer factories rather than open instances,
                // so it controls when the package is opened and closed.
                PrintPreviewJobController controller = new PrintPreviewJobController(printJob.PrinterInfo, jobSummary, new GetXpsPackageReaderDelegate(printJob.GetPackageReader), new GetXpsPackageWriterDelegate(printJob.GetPackageWriter), pageEditor, new Predicate<PrintPreviewJobController>(isSelectedJobContoller));
                // A fresh list for every launch; on a relaunch the old list was removed from the
                // table above.
                DeviceWarningList warningList = new DeviceWarningList();
                // The end handler is attached before the controller is registered and started, so
                // an early end event is not missed.
                controller.PrintPreviewJobControllerEnd += OnPrintPreviewJobControllerEnd;
                // The controller is registered before Start because OnPrintPreviewJobControllerEnd
                // looks the job up in this table by controller, and the end event may arrive while
                // Start is still running.
                lock (mControllerJobIdTable)
                {
                    // Add throws for a key already present, but each launch creates a new
                    // controller, so this key is new.
                    mControllerJobIdTable.Add(controller, jid.Value);
                }
                IXpsData xpsData;
                IPreviewDocument previewDoc;
                IPrinterDeviceInfo dev;
                // Start fills the XPS data, preview document and page editor, and writes device
                // warnings into warningList.
                controller.Start(out xpsData, out previewDoc, out pageEditor, out dev, warningList, PrintPreviewController.defaultOptionsFile);

                // These are added only after Start returns. The warning list handed to Start is
                // filled by the controller, so the table holds the same instance the controller
                // writes to.
                mJobResourceTable.Add(jid.Value, xpsData);
                mJobResourceTable.Add(jid.Value, previewDoc);
                mJobResourceTable.Add(jid.Value, warningList);
                // The analyzer is started on the new preview document, the same call the warning
                // settings dialog uses to rerun analysis.
                StartPageWarningAnalysis(pageWarningAnalyzer, previewDoc, jobSummary);
            }
            else
            {
                mPageEditorVM.TogglePageSelection(true);
                jobSummary.PipelineStatus = EPipelineStatus.FINISHED;
            }
            // Only the job on top is shown. UpdateUI is posted to the dispatcher because this
            // method does not touch the view itself.
            if (jid.Value == mUITopJobId)
            {
                // Because UpdateUI runs later, the job on top can have changed by then; UpdateUI
                // still shows the launched job and makes it the one on top.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { UpdateUI(jid.Value); });
            }
        }

        /// <summary>
        /// This builds the smallest ticket from the finishing ticket, keeping the listed nodes that
        /// may carry validation errors. The user ticket is then merged over it at document scope,
        /// so user settings win.
        /// </summary>
        private XmlDocument MergedPrintTicket(XmlDocument finishingPT, XmlDocument userPT)
        {
            // This step uses only the finishing ticket; nothing from the user ticket is kept yet.
            XmlDocument output = PTHandler.CreateMinimumFeatureAndParamInitPrintTicket(finishingPT,
                                                                                        validationNodesThatCanHandleErrors,
                                                                                        validationNodesThatCanHandleErrorsAtFrameLevel);
            // AsyncLaunchPreview calls this method only inside its non-null user ticket branch, so
            // a null userPT never reaches this merge from there.
            output = PTHandler.MergeAndValidatePrintTicket(userPT, output, EPrintTicketScope.DocumentScope);
            return output;
        }

        // Copies the two element values of the source ticket into the validated ticket
        private void adjustHshiftAndComputerDescription(XmlDocument validateFinishingPT, ref XmlDocument validateUserFinishingPT)
        {
            // Both tickets must contain both elements, each holding the child the format names, or
            // the read or write below throws NullReferenceException.
            XmlNode finishingHShiftNode = null, finishingDescriptionNode = null;
            string prefix = null;
            // Both lookups write the same prefix variable. They read the same document, so the
            // second call yields the same prefix.
            GetPrefixAndRootNode(validateFinishingPT, hShiftElementName, out finishingHShiftNode, out prefix);
            GetPrefixAndRootNode(validateFinishingPT, computerDescriptionElementName, out finishingDescriptionNode, out prefix);
            // The framework prefix is passed as the propertyName argument;
            // extractElementValueByProperty formats it into the child element's name.
            string hShiftValue = extractElementValueByProperty(finishingHShiftNode, prefix);
            string descriptionValue = extractElementValueByProperty(finishingDescriptionNode, prefix);
            XmlNode userHShiftNode = null, userDescriptionNode = null;
            string userPrefix = null;
            // The target ticket can declare its own prefixes, so they are looked up in that
            // document rather than reused from the source.
            GetPrefixAndRootNode(validateUserFinishingPT, hShiftElementName, out userHShiftNode, out userPrefix);
            GetPrefixAndRootNode(validateUserFinishingPT, computerDescriptionElementName, out userDescriptionNode, out userPrefix);
            // Writing into the looked-up nodes changes the target document in place.
            setElementValueByProperty(userHShiftNode, hShiftValue, userPrefix);
            setElementValueByProperty(userDescriptionNode, descriptionValue, userPrefix);
        }

        /// <summary>
        /// This registers every namespace declared on the ticket root through the configured prefix
        /// attribute, then resolves the framework and keywords prefixes used to format the XPath.
        /// root is null when the element is absent.
        /// </summary>
        private void GetPrefixAndRootNode(XmlDocument xmlDocument, string elementName, out XmlNode root, out string prefix)
        {
            // The manager shares the document's name table and starts with only the built-in
            // prefixes, so every prefix the XPath needs is added below.
            XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // This first lookup runs without a namespace manager, so the root XPath must match
            // without prefixes; a missing root fails on Attributes.
            foreach (XmlAttribute currentAttribute in xmlDocument.SelectSingleNode(StringResources.xpathJDFTicket()).Attributes)
            {
                // Each attribute under the configured prefix registers its local name as a
                // namespace prefix for its value.
                if (currentAttribute.Prefix == StringResources.attrPrefix()) { nameSpaceManager.AddNamespace(currentAttribute.LocalName, currentAttribute.Value); }
            }
            // LookupPrefix returns null when the URI was not declared on the root, and
            // string.Format then writes an empty string in that slot.
            prefix = nameSpaceManager.LookupPrefix(ElteVikTicketSchema.FRAMEWORK_URI);
            string prefixKeywords = nameSpaceManager.LookupPrefix(ElteVikTicketSchema.KEYWORDS_URI);
            string rootXPathFormat = StringResources.str_rootXPathFmt();
            // The format takes the framework prefix, the keywords prefix and the element name, in
            // that order.
            string xpathString = string.Format(rootXPathFormat, prefix, prefixKeywords, elementName);
            root = xmlDocument.SelectSingleNode(xpathString, nameSpaceManager);
        }

        /// <summary>
        /// root must be non-null and must hold the formatted child; otherwise the indexer returns
        /// null and InnerText throws NullReferenceException.
        /// </summary>
        private string extractElementValueByProperty(XmlNode root, string propertyName)
        {
            // Here propertyName holds a namespace prefix, as adjustHshiftAndComputerDescription
            // passes it; the format builds the child element's name from it.
            string value = string.Format(StringResources.strAttrFmt(), propertyName);
            // The XmlNode indexer returns the first child element whose full name, prefix
            // included, matches; a ticket using another prefix would not match.
            return root[value].InnerText;
        }

        /// <summary>
        /// Same lookup as extractElementValueByProperty; setting InnerText replaces all content of
        /// that child with the given value.
        /// </summary>
        private void setElementValueByProperty(XmlNode root, string elementValue, string propertyName)
        {
            string value = string.Format(StringResources.strAttrFmt(), propertyName);
            root[value].InnerText = elementValue;
        }

        /// <summary>
        /// The source job's reader is listed first and the other jobs follow in the given order,
        /// which sets the page order of the merged job. The source jobs leave the list and the
        /// resource table at once, but stay in the store until the merged job's controller ends.
        /// </summary>
        public void MergeJob(string jobName, JobID srcJobId, JobID[] jobIds)
        {
            // Reader factories are collected, not open readers, so the merger decides when each
            // source package is read.
            List<GetXpsPackageReaderDelegate> list = new List<GetXpsPackageReaderDelegate>();
            list.Add(mPrintJobStore.GetJob(srcJobId).GetPackageReader);
            foreach (JobID id in jobIds)
            {
                list.Add(mPrintJobStore.GetJob(id).GetPackageReader);
            }
            // The merger is passed to AddJob as the generator, in the place of the named pipe,
            // with null initial data.
            XpsDataMerger dataMerger = new XpsDataMerger(list);
            IXpsData output = null;
            // The merged job takes the source job's printer and the shared options file.
            JobID id2 = AddJob(jobName, mPrintJobStore.GetJob(srcJobId).PrinterInfo, ref output, dataMerger, EJobSource.JobMerging,PrintPreviewController.defaultOptionsFile);
            // Example: merging job B into A builds readers [A, B] and merge info with source A and
            // the list {B}; the end handler later removes both from the store.
            IJobMergeInfo mergeInfo = new JobMergeInfo(srcJobId, jobIds);
            // The merge info is stored under the new job so the controller end handler can find
            // and remove the source jobs.
            mJobResourceTable.Add(id2, mergeInfo);
            mJobListModel.RemoveJob(srcJobId);
            foreach (JobID id3 in jobIds)
            {
                mJobListModel.RemoveJob(id3);
            }
            // Remove with only an id drops every resource of that job, unlike the typed Remove
            // used during a relaunch.
            mJobResourceTable.Remove(srcJobId);
            foreach (JobID id4 in jobIds)
            {
                mJobResourceTable.Remove(id4);
            }
        }

        /// <summary>
        /// The order matters in this method. mUITopJobId is assigned last, so the check for a job
        /// change compares against the job shown before this call.
        /// </summary>
        private void UpdateUI(JobID jid)
        {
            // Three display cases: a saved view state and a document restore the saved view; a
            // document alone is shown fresh; neither clears the display.
            if (mJobResourceTable.Contains(jid, typeof(IPreviewAreaState)) && mJobResourceTable.Contains(jid, typeof(IPreviewDocument)))
            {
                mJobResourceTable.Get(jid, out IPreviewDocument previewDoc);
                mJobResourceTable.Get(jid, out IPreviewAreaState viewState);
                // The saved state is pointed at the current document, since a relaunch replaces
                // the document while the saved state stays.
                viewState.PreviewDocument = previewDoc;
                mPrintPreviewAppView.PreviewDisplay.SetPreviewAreaState(viewState);
            }
            else if (mJobResourceTable.Contains(jid, typeof(IPreviewDocument)))
            {
                mJobResourceTable.Get(jid, out IPreviewDocument previewDoc);
                mPrintPreviewAppView.PreviewDisplay.SetPreviewDocument(previewDoc);
            }
            else
            {
                mPrintPreviewAppView.PreviewDisplay.Clear();
                // The window is minimized only when no job is selected and the job list is empty.
                if (jid == JobID.Empty && mJobListViewModel.JobCollection.Count == 0)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Minimized;
                }
            }
            IPrintJobUnit printJob = null;
            // printJob stays null for the empty id, which turns off the warning and savings panels
            // below.
            if(jid != JobID.Empty)
                printJob = mPrintJobStore.GetJob(jid);

            // The page editor view model is rebuilt only when the shown job changes or the editor
            // has no data context. Otherwise the current selection and scroll state are kept.
            if (mUITopJobId != jid || mPrintPreviewAppView.PageEditor.DataContext == null)
            {
                PageEditorLib.IPageEditor pageEditor = null;
                if (mJobResourceTable.Contains(jid, typeof(PageEditorLib.IPageEditor)))
                {
                    mJobResourceTable.Get(jid, out pageEditor);
                }
                else if ((jid != JobID.Empty) && printJob != null)
                {
                    // A live job with no page editor in the table is treated as an error; only the
                    // empty id may have none.
                    throw new InvalidOperationException(StringResources.strInvalidJobEditorInformation());
                }
                // The old view model is unhooked before disposal, so none of its events reach this
                // controller afterwards.
                if (mPageEditorVM != null)
                {
                    mPageEditorVM.PageSelectionAttempted -= OnPageEditorPageSelectionAttempted;
                    mPageEditorVM.PageSelectionChanged -= OnPageEditorPageSelectionChanged;
                    mPageEditorVM.DocumentSourceChanged -= OnDocumentSourceChanged;
                    mPageEditorVM.Dispose();
                    mPageEditorVM.ScrollPosition = mPrintPreviewAppView.PageEditorProperties.ScrollPosition;
                    mPageEditorVM = null;
                }
                // The new view model's handlers are attached before its document becomes the
                // editor's data context.
                if (pageEditor != null)
                {
                    mPageEditorVM = new PageEditorViewModelViewLib.LogicalDocumentViewViewModel.PageEditorViewModel(pageEditor);
                    mPageEditorVM.PageSelectionChanged += OnPageEditorPageSelectionChanged;
                    mPageEditorVM.PageSelectionAttempted += OnPageEditorPageSelectionAttempted;
                    mPageEditorVM.DocumentSourceChanged += OnDocumentSourceChanged;
                    mPrintPreviewAppView.PageEditor.DataContext = mPageEditorVM.LogicalPageDocument;
                    mPrintPreviewAppView.PageEditorProperties.ScrollPosition = mPageEditorVM.ScrollPosition;
                }
                else
                {
                    mPrintPreviewAppView.PageEditor.DataContext = null;
                }
            }

            // Both are disposed on every call, even when the shown job has not changed, and
            // rebuilt or cleared below.
            if (mWarningSummaryVM != null)
            {
                mWarningSummaryVM.Dispose();
            }
            if (mWarningNavigator != null)
            {
                mWarningNavigator.Dispose();
            }

            // The warning summary needs all three resources and a live job. Otherwise the panel is
            // unbound, and the old view model has already been disposed above.
            if (mJobResourceTable.Contains(jid, typeof(DeviceWarningList))
                 && mJobResourceTable.Contains(jid, typeof(PageWarningAnalyzer))
                  && mJobResourceTable.Contains(jid, typeof(PageEditorLib.IPageEditor))
                   && printJob != null)
            {
                mJobResourceTable.Get(jid, out DeviceWarningList deviceWarningList);
                mJobResourceTable.Get(jid, out PageWarningAnalyzer pageWarningAnalyzer);
                mJobResourceTable.Get(jid, out PageEditorLib.IPageEditor pageEditor);
                // Summary and navigator receive the same page editor, warning list and analyzer,
                // so both panels show the same warnings.
                mWarningSummaryVM = new WarningSummaryViewModel(pageEditor, new GetXpsPackageReaderDelegate(printJob.GetPackageReader), deviceWarningList, pageWarningAnalyzer);
                mPrintPreviewAppView.Warnings.DataContext = mWarningSummaryVM;
                mWarningNavigator = new WarningNavigation.WarningNavigator(pageEditor, deviceWarningList, pageWarningAnalyzer);
                mPrintPreviewAppView.WarningNavigation.DataContext = mWarningNavigator;
            }
            else
            {
                mWarningSummaryVM = null;
                mPrintPreviewAppView.Warnings.DataContext = null;
                mWarningNavigator = null;
                mPrintPreviewAppView.WarningNavigation.DataContext = null;
            }

            if(printJob != null)
            {
                // Page selection stays disabled while the job's render summary is not ready.
                // OnPrintPreviewJobControllerEnd re-enables it.
                if(!printJob.JobSummary.IsReady && mPageEditorVM != null)
                {
                   mPageEditorVM.TogglePageSelection(false);
                }
            }

            // The savings view model is rebuilt on every call, like the warning panels.
            if (mPrintSavingsVM != null)
            {
                mPrintSavingsVM.Dispose();
                mPrintSavingsVM = null;
            }
            // With no preview document in the table, the savings view model is still created, with
            // a null document, so the panel binds for any existing job.
            if (printJob != null)
            {
                if (mJobResourceTable.Contains(jid, typeof(IPreviewDocument)))
                {
                    mJobResourceTable.Get(jid, out IPreviewDocument previewDoc);
                    if (previewDoc != null)
                    {
                        mPrintSavingsVM = new PrintSavingsViewModel(new GetXpsPackageReaderDelegate(printJob.GetPackageReader), previewDoc, PrintSavingsUpdateMode.UpdateOnReady);
                        mPrintPreviewAppView.PrintSavings.DataContext = mPrintSavingsVM;
                    }
                }
                else
                {
                    mPrintSavingsVM = new PrintSavingsViewModel(new GetXpsPackageReaderDelegate(printJob.GetPackageReader), null, PrintSavingsUpdateMode.UpdateOnReady);
                    mPrintPreviewAppView.PrintSavings.DataContext = mPrintSavingsVM;
                }

            }
            else
            {
                mPrintPreviewAppView.PrintSavings.DataContext = null;
            }
            // The list selection is synced to the shown job, which matters when UpdateUI was
            // posted by a launch rather than by a list selection.
            mJobListViewModel.SelectJob(jid);
            mUITopJobId = jid;
        }

        /// <summary>
        /// The job leaves the list on the calling thread. Controller shutdown and resource release
        /// run on the thread pool, and a refused queue request throws.
        /// </summary>
        private void RemoveJob(JobID jid)
        {
            // The list entry goes first, so the job disappears at once while its controller
            // shutdown and resource release run later.
            mJobListModel.RemoveJob(jid);
            // The id is boxed into the work item's state, and AsyncCleanup reads it back with as
            // JobID?.
            if (ThreadPool.QueueUserWorkItem(AsyncCleanup, jid) == false)
            {
                throw new Exception(StringResources.strCleanupQueueFailed());
            }
        }
        /// <summary>
        /// Only the first controller mapped to the job is shut down. Resources and the store entry
        /// are removed afterwards either way. An empty id throws.
        /// </summary>
        private void AsyncCleanup(object arg)
        {
            JobID jid;
            // A null or non-JobID argument gives null, and the empty id is refused as well.
            JobID? inputJID = arg as JobID?;
            if (inputJID == null || inputJID == JobID.Empty)
                throw new Exception(StringResources.strInvalidCleanupArguments());
            else
                jid = inputJID.Value;
            PrintPreviewJobController assoc_controller = null;
            // The table is also changed on the UI thread and when a controller ends; the
            // controller is shut down outside the lock, since its end takes the lock too.
            lock (mControllerJobIdTable)
            {
                // ContainsValue is checked first, so the keys are copied only when some controller
                // belongs to this job.
                if (mControllerJobIdTable.ContainsValue(jid))
                {
                    List<PrintPreviewJobController> keySet = new List<PrintPreviewJobController>(mControllerJobIdTable.Keys);
                    foreach (PrintPreviewJobController controller in keySet)
                    {
                        if (mControllerJobIdTable[controller] == jid)
                        {
                            assoc_controller = controller;
                            break;
                        }
                    }
                }
            }
            if (assoc_controller != null)
            {
                assoc_controller.UserShutdown();
            }
            // Resources are dropped before the store entry, and both after the controller has been
            // asked to stop.
            mJobResourceTable.Remove(jid);
            mPrintJobStore.RemoveJob(jid);
        }

        /// <summary>
        /// Any non-empty job id triggers the Yes/No confirmation, and only Yes returns true. An
        /// empty id returns true without asking.
        /// </summary>
        private bool IsJobSummaryReadyIfExist(JobID jid)
        {
            if (jid != JobID.Empty)
            {
                // The message box is owned by the main window and blocks until answered, so this
                // runs only on the UI thread.
                MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, LocalizationData.Query(StringResources.GUI_Q_FinishingWarningsIgnore()), LocalizationData.Query(StringResources.GUI_C_TitleMessageBox()), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                return result == MessageBoxResult.Yes;
            }
            return true;
        }

        /// <summary>
        /// Cancelling asks for confirmation, then removes the job from the list and queues its
        /// cleanup.
        /// </summary>
        private void OnCancelJob(object sender, ExecutedRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            if (jid != JobID.Empty && IsJobSummaryReadyIfExist(jid))
            {   RemoveJob(jid); }
        }
        private void OnCanCancelJob(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            // Cancel is enabled only once the job's pipeline is FINISHED.
            e.CanExecute = IsJobSummaryExistIfSelected(jid);
        }

        private void OnDoPrint(object sender, ExecutedRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            // An empty id does nothing; SpoolSinglePageJob takes the job out of the list when it
            // spools.
            if (jid != JobID.Empty && (IsPageWarningAnalysisFinished(jid) || CanPrintWithoutAnalysis(jid)))
                { SpoolSinglePageJob(jid); }
        }
        private void OnCanDoPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            // Printing needs a FINISHED pipeline and IsContainPreviewData false for the job.
            e.CanExecute = IsJobSummaryExistIfSelected(jid) && !IsContainPreviewData(jid);
        }

        private void OnDoTrialPrint(object sender, ExecutedRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            // Trial printing goes through the same checks as printing but leaves the job in the
            // list afterwards.
            if (jid != JobID.Empty && (IsPageWarningAnalysisFinished(jid) || CanPrintWithoutAnalysis(jid)))
                { SpoolTrialPrintJob(jid); }
        }
        private void OnCanDoTrialPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            e.CanExecute = IsJobSummaryExistIfSelected(jid) && !IsContainPreviewData(jid);
        }

        private void OnOpenMergeJobDialog(object sender, ExecutedRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            // The merge dialog needs a concrete job to merge into, so nothing opens when no job is
            // given or on top.
            if (jid != JobID.Empty)
            {
                Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.MergeJob);
                if (dialog != null)
                {
                    dialog.Owner = Application.Current.MainWindow;
                    // The view model is built from the whole job list and the chosen job, and is
                    // disposed when the using block ends.
                    using (MergeJobViewModel MergeJobVM = new MergeJobViewModel(mJobListModel, mJobListModel.GetJob(jid)))
                    {
                        dialog.DataContext = MergeJobVM;
                        bool? isOk = dialog.ShowDialog();
                        dialog.Close();
                        // One job is merged per dialog, and only when the dialog returns true with
                        // a job selected.
                        if ((isOk == true) && (MergeJobVM.SelectedJob != null))
                        {
                            // The new name comes from the dialog, and jid is the source whose
                            // reader comes first in the merged pages.
                            this.MergeJob(MergeJobVM.NewJobName, jid, new JobID[] { MergeJobVM.SelectedJob.ID });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Merging is enabled only when this job is finished and at least one other job in the list
        /// has a ready summary.
        /// </summary>
        private void OnCanOpenMergeJobDialog(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            e.CanExecute = false;
            if (IsJobSummaryExistIfSelected(jid) == true)
            {
                // Example: with A finished, B not ready and C ready, merging from A is enabled
                // because of C; with only B beside A it stays disabled.
                foreach (JobModel jobModel in mJobListModel.JobList)
                {
                    if (jobModel.ID != jid && jobModel.JobSummary.IsReady == true)
                    {
                        e.CanExecute = true;
                    }
                }
            }
        }

        private void OnOpenPrintPreferences(object sender, ExecutedRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            IPrintJobUnit job = mPrintJobStore.GetJob(jid);
            PrinterInfo printerInfo = job.PrinterInfo;

            // A local printer is opened by queue name; a remote one by printer name and server
            // path.
            PrintingPreferences printingPrefs = printerInfo.IsLocal == true ? new PrintingPreferences(printerInfo.PrintQueueName, printerInfo.DisplayName)
                                                                                : new PrintingPreferences(printerInfo.PrinterName, printerInfo.ServerPath, printerInfo.DisplayName);
            using (printingPrefs)
            {
                // The preferences object is opened before its dialog is shown and disposed by the
                // using block.
                printingPrefs.Open();
                IXpsPackageReader reader = job.GetPackageReader();
                // The current job ticket from the package seeds the dialog.
                XmlDocument finishingPT = reader.GetFixedDocumentSequencePrintTicket();
                XmlDocument settingsPT;
                // The preview is relaunched only when the dialog returns true, and the returned
                // settings ticket becomes the user ticket.
                if (printingPrefs.ShowDialog(Application.Current.MainWindow, finishingPT, out settingsPT) == true)
                {
                    // Unlike delete and undelete, which set a page to show, this sets -1 before
                    // the relaunch.
                    mPrintPreviewAppView.PreviewDisplay.LogicalSideNumberToShowWhenAvailable = -1;
                    // The relaunch runs before the reader below is closed.
                    LaunchPreviewJob(jid, settingsPT);
                }
                // The reader is closed whether or not the dialog returned true, but not when an
                // exception leaves the block.
                reader.CloseReader();
            }
        }
        private void OnCanOpenPrintPreferences(object sender, CanExecuteRoutedEventArgs e)
        {
            // This stays disabled when the process runs at low integrity level.
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            e.CanExecute = IsJobSummaryExistIfSelected(jid) && !IsContainPreviewData(jid)
               // Detect UAC
               && NativeMethod.IsProcessLowIntegrityLevel() == false;
        }

        private void OnExit(object sender, ExecutedRoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }
        private void OnCanExit(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OnOpenWarningDetailsDialog(object sender, ExecutedRoutedEventArgs e)
        {
            // Works on the job on top only, since the command parameter is used as a warning
            // index.
            JobID jid = mUITopJobId;
            Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.WarningDetails);
            if (dialog != null && mJobResourceTable.Contains(jid, typeof(DeviceWarningList)))
            {
                mJobResourceTable.Get(jid, out DeviceWarningList deviceWarningList);
                mJobResourceTable.Get(jid, out PageWarningAnalyzer pageWarningAnalyzer);
                // The view model takes the device warnings and the shared warning settings, and is
                // disposed once the dialog closes.
                using (WarningDetailsDialogViewModel warningDialogVM
                    = new WarningDetailsDialogViewModel(deviceWarningList, PrintPreviewSettings.Warnings))
                {
                    // An optional int parameter selects the finishing warning to open at; any
                    // other parameter opens at the default.
                    int? jumpToWarningIndex = e.Parameter as int?;
                    dialog.Owner = Application.Current.MainWindow;
                    if (jumpToWarningIndex != null && jumpToWarningIndex.HasValue)
                    {
                        warningDialogVM.FinishingWarningsIndex = jumpToWarningIndex.Value;
                    }
                    dialog.DataContext = warningDialogVM;
                    dialog.ShowDialog();
                    dialog.Close();
                }
            }
        }
        private void OnCanOpenWarningDetailsDialog(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = mUITopJobId;
            e.CanExecute = false;
            // The dialog is enabled only with device warnings switched on, the job finished, and
            // at least one device warning present.
            if(PrintPreviewSettings.Warnings.DeviceWarnings.IsEnabled && IsJobSummaryExistIfSelected(jid)
            && mJobResourceTable.Contains(jid, typeof(DeviceWarningList)))
            {
                mJobResourceTable.Get(jid, out DeviceWarningList deviceWarningList);
                if (deviceWarningList.DeviceWarningsCollection.Count > 0)
                {      e.CanExecute = true;    }
            }
        }

        private string getFinishingWarningRegisteryPath()
        {
            // The registry path comes from the capability data, or the default path when that data
            // is missing.
            string regPath = "";
            PrvCap finishingWarningSettingInfo = PrvCapFactory.GetPrvCapData();
            if (finishingWarningSettingInfo == null)
            { regPath = StringResources.str_defaultRegPath(); }
            else
            { regPath = finishingWarningSettingInfo.Settings.RegistryPath.RegKeyWarningSetting.name.ToString(); }
            return regPath;
        }
        private string getPVWebVersion()
        {
            string version = "";
            WELTAREL.PrinterLib.Customize.PrintPreview PVWeb = WELTAREL.PrinterLib.Customize.PrvVersionFactory.GetPrvVersionData();
            // Example for the cut below: a 40-character version keeps characters 0 to 31, and the
            // shortened text replaces the stored version.
            if (PVWeb.Version == null)
            { version = StringResources.str_emptyVersion(); }
            else
            {
                // The version string is cut to its first 32 characters before display, and the cut
                // is written back to the data object.
                if (PVWeb.Version.Length > 32)
                { PVWeb.Version = PVWeb.Version.Substring(0, 32); }
                version = PVWeb.Version.ToString();
            }
            return version;
        }
        /// <summary>
        /// These three readers follow one pattern: the empty-version text when Version is null,
        /// else the version text without shortening.
        /// </summary>
        private string getPrvOptionVersion()
        {
            string version = "";
            WELTAREL.PrinterLib.Customize.PrvOption PVDA = WELTAREL.PrinterLib.Customize.PrvOptionFactory.GetPrvOptionData();
            if (PVDA.Version == null)
            { version = StringResources.str_emptyVersion(); }
            else
            { version = PVDA.Version.ToString(); }
            return version;
        }
        private string getPrvCapVersion()
        {
            string version = "";
            WELTAREL.PrinterLib.Customize.PrvCap PVCAP = WELTAREL.PrinterLib.Customize.PrvCapFactory.GetPrvCapData();
            if (PVCAP.Version == null)
            { version = StringResources.str_emptyVersion(); }
            else
            { version = PVCAP.Version.ToString(); }
            return version;
        }
        private string getPrvCstVersion()
        {
            string version = "";
            WELTAREL.PrinterLib.Customize.PrvCst PVCST = WELTAREL.PrinterLib.Customize.PrvCstFactory.GetPrvCstData();
            if (PVCST.Version == null)
            { version = StringResources.str_emptyVersion(); }
            else
            { version = PVCST.Version.ToString(); }
            return version;
        }

        private void OnOpenWarningSettings(object sender, ExecutedRoutedEventArgs e)
        {
            // The view model is filled from the current settings before the dialog opens, so
            // cancelling leaves the settings untouched.
            Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.WarningSettings);
            WarningSettingsViewModel settingsVM = new WarningSettingsViewModel(PrintPreviewSettings.Warnings);
            if (dialog != null)
            {
                dialog.Owner = Application.Current.MainWindow;
                dialog.DataContext = settingsVM;
                bool? isOk = dialog.ShowDialog();
                // Only a true result copies the values back, each dialog field to one setting.
                if (isOk.HasValue && isOk.Value == true)
                {
                    PrintPreviewSettings.Warnings.DeviceWarnings.IsEnabled = settingsVM.IsEnableFinishingWarnings;
                    PrintPreviewSettings.Warnings.PageWarnings.IsEnabled = settingsVM.IsEnablePageWarnings;
                    PrintPreviewSettings.Warnings.PageWarnings.IsDetectBlankPage = settingsVM.IsEnableBlankPageWarnings;
                    PrintPreviewSettings.Warnings.PageWarnings.IsDetectOverflowPage = settingsVM.IsEnableOverflowPageWarnings;
                    PrintPreviewSettings.Warnings.PageWarnings.IsDetectSmallTextPage = settingsVM.IsEnableSmallTextWarnings;
                    PrintPreviewSettings.Warnings.PageWarnings.BlankPageTolerance = settingsVM.BlankPageWarningsTolerance;
                    PrintPreviewSettings.Warnings.PageWarnings.SmallTextTolerance = settingsVM.SmallTextWarningsTolerance;
                    // The settings are persisted as XML under the registry path from the
                    // capability data, or under the default path when that data is missing.
                    AutomaticRegistryValue finishingWarningSettingsString = new AutomaticRegistryValue(getFinishingWarningRegisteryPath());
                    finishingWarningSettingsString.Value = PrintPreviewSettings.Warnings.GetXml();

                    // The top job's summary is refreshed at once, before the analyses are
                    // restarted.
                    if (mWarningSummaryVM != null)
                    { mWarningSummaryVM.Refresh(); }
                    // Page analysis is restarted for every job holding all three resources, so the
                    // new tolerances apply to jobs already rendered.
                    foreach (JobModel jobModel in mJobListModel.JobList)
                    {
                        if (mJobResourceTable.Contains(jobModel.ID, typeof(DeviceWarningList))
                         && mJobResourceTable.Contains(jobModel.ID, typeof(PageWarningAnalyzer))
                         && mJobResourceTable.Contains(jobModel.ID, typeof(IPreviewDocument)))
                        {
                            mJobResourceTable.Get(jobModel.ID, out DeviceWarningList deviceWarningList);
                            mJobResourceTable.Get(jobModel.ID, out PageWarningAnalyzer pageWarningAnalyzer);
                            mJobResourceTable.Get(jobModel.ID, out IPreviewDocument previewDoc);
                            // The running analysis is cancelled, then restarted on the same
                            // preview document with the new settings.
                            pageWarningAnalyzer.Cancel();
                            StartPageWarningAnalysis(pageWarningAnalyzer, previewDoc, jobModel.JobSummary);
                        }
                    }
                }
                // The dialog is closed whether or not the settings were accepted.
                dialog.Close();
            }
        }
        private void OnCanOpenWarningSettings(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OnHelp(object sender, ExecutedRoutedEventArgs e)
        {
            // A WinForms control serves as the parent the help call needs, and is disposed right
            // after.
            using (System.Windows.Forms.Control control = new System.Windows.Forms.Control())
            {
                System.Windows.Forms.Help.ShowHelp(control, HelpData.GetHelpFile(), System.Windows.Forms.HelpNavigator.Find, "");
            }
        }
        private void OnCanHelp(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OnAbout(object sender, ExecutedRoutedEventArgs e)
        {
            // Every version string is read before the dialog is shown; nothing opens when the
            // factory gives no window.
            Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.About);
            if (dialog != null)
            {
                // PVDL comes from the dialog's own resources, the other four from the
                // customization data.
                string PVWeb = getPVWebVersion();
                string PVDL = (string)dialog.Resources[StringResources.str_keyApplicationVersion()];
                string PRV_OPTION = getPrvOptionVersion();
                string PRV_CAP = getPrvCapVersion();
                string PRV_CST = getPrvCstVersion();
                dialog.Owner = Application.Current.MainWindow;
                // The view model lives only while the dialog is shown.
                using (AboutViewModel VM = new AboutViewModel(PVWeb, PVDL, PRV_OPTION, PRV_CAP, PRV_CST))
                {
                    dialog.DataContext = VM;
                    dialog.ShowDialog();
                }
            }
        }
        private void OnCanAbout(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// An explicit command parameter wins; without one the command acts on the job on top.
        /// </summary>
        private JobID GetJobIDorDefault(JobID? jid)
        {
            if (jid != null)
            {   return jid.Value;  }
            return mUITopJobId;
        }

        // True when the job exists and its pipeline has finished
        private bool IsJobSummaryExistIfSelected(JobID jid)
        {
            // GetJob is called only for a non-empty id.
            if (jid != JobID.Empty && mPrintJobStore.GetJob(jid).JobSummary.PipelineStatus == EPipelineStatus.FINISHED)
            { return true; }
            return false;
        }

        // True when the job's package has no fixed pages
        private bool IsContainPreviewData(JobID jid)
        {
            // A reader is opened and closed on every call, including each can-execute query that
            // uses this method.
            IXpsPackageReader reader = mPrintJobStore.GetJob(jid).GetPackageReader();
            Uri[] data = reader.GetFixedPageUriList();
            reader.CloseReader();
            if (jid != JobID.Empty
            &&  data == null || data.Length == 0)
            { return true; }
            return false;
        }

        private void OnSaveSpoolXps(object sender, ExecutedRoutedEventArgs e)
        {
            // Any exception, from the dialog or the save, ends in an error box instead of leaving
            // the command handler.
            try
            {
                JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
                if (IsJobSummaryExistIfSelected(jid))
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    saveFileDialog.Filter = StringResources.SaveSpoolXpsDialogFilter();
                    saveFileDialog.DefaultExt = StringResources.strXPSFileExtension();
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // This writes the job's spool package, not the rendered preview.
                        IXpsPackageReader spoolReader = mPrintJobStore.GetJob(jid).GetPackageReader();
                        spoolReader.SaveTo(saveFileDialog.FileName);
                        spoolReader.CloseReader();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(StringResources.strSaveXPSFileError(), ex.Message), LocalizationData.Query(StringResources.GUI_C_TitleMessageBox()));
            }
        }
        private void OnCanSaveSpoolXps(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            e.CanExecute = IsJobSummaryExistIfSelected(jid);
        }
        private void OnSavePreviewXps(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Same flow as the spool save, but the source is the preview XPS data stored by
                // the last launch.
                JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
                if (IsJobSummaryExistIfSelected(jid))
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    saveFileDialog.Filter = StringResources.SaveSpoolXpsDialogFilter();
                    saveFileDialog.DefaultExt = StringResources.strXPSFileExtension();
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        IXpsData previewXpsData;
                        // Get picks the IXpsData entry of this job by the out parameter's type.
                        mJobResourceTable.Get(jid, out previewXpsData);
                        if (File.Exists(saveFileDialog.FileName))
                        {
                            File.Delete(saveFileDialog.FileName);
                        }
                        // The existing file was removed above, so the save starts from no file at
                        // that path.
                        IXpsPackageReader reader = previewXpsData.GetXpsPackageReader();
                        reader.SaveTo(saveFileDialog.FileName);
                        reader.CloseReader();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(StringResources.strSavePrintPreviewXPSFileError(), ex.Message), LocalizationData.Query(StringResources.GUI_C_TitleMessageBox()));
            }
        }
        private void OnCanSavePreviewXps(object sender, CanExecuteRoutedEventArgs e)
        {
            JobID jid = GetJobIDorDefault(e.Parameter as JobID?);
            e.CanExecute = IsJobSummaryExistIfSelected(jid);
        }
        private void OnTest(object sender, ExecutedRoutedEventArgs e)
        {
        }
        private void OnCanTest(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Custom accessors over a private delegate; the event is raised from the render status
        /// handler when the selected job finishes rendering.
        /// </summary>
        public event FlashingWindowCheckedEventHandler FlashingWindowChecked
        {
            add { receiveFlashingWindowChecked += value; }
            remove { receiveFlashingWindowChecked -= value; }
        }
        private void SendFlashingWindowChecked(EventArgs e)
        {
            // The null check skips raising when nobody subscribed.
            if (receiveFlashingWindowChecked != null)
            { receiveFlashingWindowChecked(this, e); }
        }
        #region PreviewDisplay events
        /// <summary>
        /// Raised by the page editor view model after delete or undelete; the null ticket
        /// re-renders the job on top with its current tickets.
        /// </summary>
        private void OnDocumentSourceChanged()
        {
            LaunchPreviewJob(mUITopJobId, null);
        }
        /// <summary>
        /// Both selection handlers move the preview to the editor's current logical side, except
        /// when the event came from a deletion.
        /// </summary>
        private void OnPageEditorPageSelectionAttempted(object sender, PageSelectionAttemptedEventArgs e)
        {
            if (!e.Deleted)
            {
                mPrintPreviewAppView.PreviewDisplay.GoToLogicalPage(mPageEditorVM.CurrentSelectedLogicalSideNumber);
            }
        }
        private void OnPageEditorPageSelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            if ( !e.Deleted )
            {
                mPrintPreviewAppView.PreviewDisplay.GoToLogicalPage(mPageEditorVM.CurrentSelectedLogicalSideNumber);
            }
        }
        /// <summary>
        /// The outgoing job's view state is stored only when a document was shown, so UpdateUI does
        /// not restore an empty state.
        /// </summary>
        private void OnJobListSelectedJobChanged(object sender, JobListSelectedJobChangedEventArgs e)
        {
            // An empty old id means no job was shown, so there is no view state to save.
            if (e.OldJobID != JobID.Empty)
            {
                IPreviewAreaState previewState = mPrintPreviewAppView.PreviewDisplay.GetPreviewAreaState();
                // A view state without a document is not stored, so UpdateUI never restores an
                // empty view.
                if (previewState.PreviewDocument != null)
                {
                    mJobResourceTable.Add(e.OldJobID, previewState);
                }
            }
            // UpdateUI shows the new job and records it as the job on top.
            UpdateUI(e.NewJobID);
        }
        /// <summary>
        /// Merged source jobs leave the store only here, after the merged job's pipeline has ended,
        /// because the merger reads their packages until then. Anything other than FINISHED or
        /// USERCANCELLED is treated as a render failure: an error box is shown unless the
        /// controller already showed one, and the job is removed.
        /// </summary>
        private void OnPrintPreviewJobControllerEnd(object sender, PrintPreviewJobControllerEndEventArgs e)
        {
            PrintPreviewJobController controller = sender as PrintPreviewJobController;
            if (controller != null)
            {
                // Captured before the lock, so the posted delegates below need only this flag.
                bool errorMessageAlreadyDisplayed = e != null && e.ErrorMessageDisplayed;
                JobID jobId;
                lock (mControllerJobIdTable)
                {
                    // The indexer needs the controller to be registered, which AsyncLaunchPreview
                    // does before Start.
                    jobId = mControllerJobIdTable[controller];
                    // Unhooking and removal happen under the lock, so AsyncCleanup and this
                    // handler never both find this entry.
                    controller.PrintPreviewJobControllerEnd -= OnPrintPreviewJobControllerEnd;
                    mControllerJobIdTable.Remove(controller);
                }
                // Only a merged job has merge info; its sources leave the store here, and the info
                // is removed so this runs once.
                if (mJobResourceTable.Contains(jobId, typeof(IJobMergeInfo)))
                {
                    IJobMergeInfo mergeInfo;
                    mJobResourceTable.Get(jobId, out mergeInfo);
                    foreach (JobID sourceJobId in mergeInfo.SourceJobs)
                    {
                        mPrintJobStore.RemoveJob(sourceJobId);
                    }
                    mJobResourceTable.Remove(jobId, typeof(IJobMergeInfo));
                }
                // Example: FINISHED or USERCANCELLED keeps the job and may re-enable page
                // selection; any other status removes the job, with an error box unless the
                // controller showed one.
                if (e.Status != EPipelineStatus.FINISHED && e.Status != EPipelineStatus.USERCANCELLED)
                {
                    // This handler is not guaranteed to run on the UI thread, so every UI effect
                    // is posted to the dispatcher.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { Kick_o_PrintPreviewJobControllerComplete(jobId, !errorMessageAlreadyDisplayed); });
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        // The top id is read when the posted delegate runs, not when the
                        // controller ended.
                        if (jobId == mUITopJobId)
                        {
                            mPageEditorVM.TogglePageSelection(true);
                        }
                    });
                }
            }
            // Command states depend on pipeline status, so they are requeried after every
            // controller end, including when the sender is not a controller.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate { CommandManager.InvalidateRequerySuggested(); });
        }
        #endregion
        #region Menu_Navigate
        /// <summary>
        /// The converter turns the display's zoom value into a percent for the dialog, and the
        /// result back into a display value on OK.
        /// </summary>
        private void OnZoomToSpecifiedLevel(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                ZoomValueConverter converter = new ZoomValueConverter();
                NumberStringFormatter formatter = new NumberStringFormatter();
                // The dialog's number format uses one decimal place with rounding up turned off.
                formatter.ShouldRoundUp = false;
                formatter.NumberOfDecimalPlaces = 1;
                Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.SpecifyZoom);
                IManualZoomDialog specifyZoomDialog = dialog as IManualZoomDialog;
                if (dialog != null && specifyZoomDialog != null)
                {
                    specifyZoomDialog.ZoomValueResult = converter.UintToPercent(mPrintPreviewAppView.PreviewDisplay.ZoomValue);
                    specifyZoomDialog.NumberFormatter = formatter;
                    dialog.Owner = Application.Current.MainWindow;
                    dialog.ShowDialog();
                    // Only a true dialog result applies the zoom.
                    if (dialog.DialogResult.HasValue && dialog.DialogResult.Value)
                    {
                        mPrintPreviewAppView.PreviewDisplay.SetManualZoom(converter.PercentToUint(specifyZoomDialog.ZoomValueResult));
                    }
                }
            }
        }
        private void OnCanZoomToSpecifiedLevel(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                // Enabled while zooming is possible in either direction; with no display,
                // CanExecute keeps its default of false.
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanZoomIn() || mPrintPreviewAppView.PreviewDisplay.CanZoomOut();
            }
        }

        private void OnResetToDefault(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.ResetRotation();
            }
        }
        private void OnCanResetToDefault(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanResetRotation();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnRotateRightBy90(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.Rotate90ClockWise();
            }
        }
        private void OnCanRotateRightBy90(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanRotate90ClockWise();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Turning left by 90 degrees is done as a 270-degree clockwise turn.
        /// </summary>
        private void OnRotateLeftBy90(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.Rotate270ClockWise();
            }
        }
        private void OnCanRotateLeftBy90(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanRotate270ClockWise();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnRotateBy180(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.Rotate180();
            }
        }
        private void OnCanRotateBy180(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanRotate180();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnSpreadView(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.SpreadView();
            }
        }
        private void OnCanSpreadView(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanSpreadView();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnOnePageView(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.OnePageView();
            }
        }
        private void OnCanOnePageView(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanOnePageView();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnZoomIn(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.ZoomIn();
            }
        }
        private void OnCanZoomIn(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanZoomIn();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnZoomOut(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.ZoomOut();
            }
        }
        private void OnCanZoomOut(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanZoomOut();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnPanUp(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.PanUp();
            }
        }
        private void OnCanPanUp(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanPanUp();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnPanDown(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.PanDown();
            }
        }
        private void OnCanPanDown(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanPanDown();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnPanLeft(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.PanLeft();
            }
        }
        private void OnCanPanLeft(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanPanLeft();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnPanRight(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.PanRight();
            }
        }
        private void OnCanPanRight(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanPanRight();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnZoomToFitPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.FitToPage();
            }
        }
        private void OnCanZoomToFitPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanFitToPage();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnZoomToFitWidth(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.FitToWidth();
            }
        }
        private void OnCanZoomToFitWidth(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanFitToWidth();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnZoomToFitHeight(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.FitToHeight();
            }
        }
        private void OnCanZoomToFitHeight(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanFitToHeight();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The handler and its can-execute pass the same fixed value, so the command is enabled
        /// exactly when that zoom can be set.
        /// </summary>
        private void OnZoomTo100(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.SetManualZoom(1000);
            }
        }
        private void OnCanZoomTo100(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanSetManualZoom(1000);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnGoToSpecifiedPage(object sender, ExecutedRoutedEventArgs e)
        {
            Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.GoToPage);
            IGoToSpecifiedPageDialog gotoPageDialog = dialog as IGoToSpecifiedPageDialog;
            if (dialog != null && gotoPageDialog != null)
            {
                // The dialog is 1-based and the display 0-based, and entries past the end go to
                // the last page. With 10 pages, an entry of 3 goes to index 2, and 12 goes to
                // index 9.
                int totalPages = mPrintPreviewAppView.PreviewDisplay.PreviewDocument.LogicalSidePreviewDocSheetMap.Count;
                // The dialog opens at the current page number as the display reports it.
                int currentPageNum = mPrintPreviewAppView.PreviewDisplay.LogicalPageNumber;

                gotoPageDialog.TotalPages = totalPages;
                gotoPageDialog.SpecifiedPageNumber = currentPageNum;
                dialog.Owner = Application.Current.MainWindow;
                dialog.ShowDialog();

                // Zero or negative entries are ignored.
                if (dialog.DialogResult.HasValue && dialog.DialogResult.Value == true && gotoPageDialog.SpecifiedPageNumber > 0)
                {
                    if (gotoPageDialog.SpecifiedPageNumber < totalPages)
                    { mPrintPreviewAppView.PreviewDisplay.GoToLogicalPage(gotoPageDialog.SpecifiedPageNumber - 1); }
                    else
                    { mPrintPreviewAppView.PreviewDisplay.GoToLogicalPage(totalPages - 1); }
                }
            }
        }

        /// <summary>
        /// Enabled when the display can move to the first or the last sheet.
        /// </summary>
        private void OnCanGoToSpecifiedPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = (mPrintPreviewAppView.PreviewDisplay.CanGoToFirstSheet() || mPrintPreviewAppView.PreviewDisplay.CanGoToLastSheet());
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The first, next, previous and last commands move by sheet, while the go-to dialog works
        /// on logical pages.
        /// </summary>
        private void OnGoToFirstPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.GoToFirstSheet();
            }
        }
        private void OnCanGoToFirstPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanGoToFirstSheet();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnGoToNextPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.GoToNextSheet();
            }
        }
        private void OnCanGoToNextPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanGoToNextSheet();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnGoToPrevPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.GoToPrevSheet();
            }
        }
        private void OnCanGoToPrevPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanGoToPrevSheet();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnGoToLastPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                mPrintPreviewAppView.PreviewDisplay.GoToLastSheet();
            }
        }
        private void OnCanGoToLastPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPrintPreviewAppView.PreviewDisplay != null)
            {
                e.CanExecute = mPrintPreviewAppView.PreviewDisplay.CanGoToLastSheet();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        #endregion
        #region PageEditor Menu Commands
        /// <summary>
        /// Each page editor handler does nothing, and each can-execute reports false, when no page
        /// editor view model is bound.
        /// </summary>
        private void OnAddPrevPageToSelection(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                mPageEditorVM.LogicalPageDocument.AddRemovePreviousPageToSelectionRange();
            }
        }
        private void OnCanAddPrevPageToSelection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanAddRemovePreviousPageToSelectionRange();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnAddNextPageToSelection(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                mPageEditorVM.LogicalPageDocument.AddRemoveNextPageToSelectionRange();
            }
        }
        private void OnCanAddNextPageToSelection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanAddRemoveNextPageToSelectionRange();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnSelectPreviousPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                mPageEditorVM.LogicalPageDocument.SelectPreviousPage();
            }
        }
        private void OnCanSelectPreviousPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanSelectPreviousPage();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnSelectNextPage(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                mPageEditorVM.LogicalPageDocument.SelectNextPage();
            }
        }
        private void OnCanSelectNextPage(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanSelectNextPage();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Nothing opens when the factory gives no window or a window that is not a page selection
        /// dialog.
        /// </summary>
        private void OnSelectPages(object sender, ExecutedRoutedEventArgs e)
        {
            Window dialog = _printPreviewDialogsFactory.GetDialogView(EPrintPreviewDialog.SelectPage);
            ISelectPagesDialog selPagesDialog = dialog as ISelectPagesDialog;
            if (dialog != null && selPagesDialog != null)
            {
                // The dialog is seeded with the document's page count and the current selection
                // bounds.
                selPagesDialog.TotalPages = mPageEditorVM.LogicalPageDocument.OriginalPages;
                dialog.Owner = Application.Current.MainWindow;
                selPagesDialog.StartPageNumber = mPageEditorVM.LogicalPageDocument.GetSelectedPageNumberStart();
                selPagesDialog.EndPageNumber = mPageEditorVM.LogicalPageDocument.GetSelectedPageNumberEnd();
                dialog.ShowDialog();
                // On a true result the chosen range is applied through the document's commands
                // interface.
                if (dialog.DialogResult.HasValue && dialog.DialogResult.Value == true)
                {
                    ((IPageEditorLogicalPageDocumentCommands)mPageEditorVM.LogicalPageDocument).SelectPageRange(selPagesDialog.StartPageNumber, selPagesDialog.EndPageNumber);
                }
            }
        }
        private void OnCanSelectPages(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanSelectPages();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Order matters: stop the running controller, record the page to show, change the
        /// document, then raise the event that relaunches.
        /// </summary>
        private void OnDeletePages(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                // The running controller for the job on top is shut down before the edit. Raising
                // the document-source event then relaunches the preview with a null user ticket.
                ReSelectPreviousPage(mUITopJobId);
                // The page to show is recorded before the edit, so the display can jump to it once
                // the new render is available.
                mPrintPreviewAppView.PreviewDisplay.LogicalSideNumberToShowWhenAvailable = mPageEditorVM.LogicalSideNumberOfPageToShowAfterDelete;
                mPageEditorVM.LogicalPageDocument.DeleteSelected();
                mPageEditorVM.TriggerDocumentSourceChangedEvent();
            }
        }
        private void OnCanDeletePages(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanDeleteSelected();
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void OnUndeletePages(object sender, ExecutedRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                // Same order as delete: stop the running controller, record the page to show,
                // change the document, relaunch.
                ReSelectPreviousPage(mUITopJobId);
                mPrintPreviewAppView.PreviewDisplay.LogicalSideNumberToShowWhenAvailable = mPageEditorVM.LogicalSideNumberOfPageToShowAfterUndelete;
                mPageEditorVM.LogicalPageDocument.UndeleteSelected();
                mPageEditorVM.TriggerDocumentSourceChangedEvent();
            }
        }
        private void OnCanUndeletePages(object sender, CanExecuteRoutedEventArgs e)
        {
            if (mPageEditorVM != null)
            {
                e.CanExecute = mPageEditorVM.LogicalPageDocument.CanUndeleteSelected();
            }
            else
            {
                e.CanExecute = false;
            }
        }
        #endregion

        /// <summary>
        /// A real print removes the job from the list first and cleans it up after the print thread
        /// finishes. A trial print keeps the job. Print threads are STA because XPS writing uses
        /// WPF objects.
        /// </summary>
        private void SpoolSinglePageJob(JobID jid)
        {
            // A job missing from the store spools nothing.
            IPrintJobUnit job = mPrintJobStore.GetJob(jid);
            if (job != null)
            {
                if (job.IsFilePortEnabled)
                {
                    // For a file port the job is written to a user-chosen XPS file, and cancelling
                    // the dialog leaves the job untouched.
                    String fileName = getSpoolOutputFilePathFromUser();
                    if(fileName != null)
                    {
                        // The list entry is removed on the UI thread before the print thread
                        // starts; cancelling the file dialog skips both.
                        mJobListModel.RemoveJob(jid);
                        Thread printThread = new Thread(new ParameterizedThreadStart(asyncPrintPath));
                        printThread.Priority = ThreadPriority.BelowNormal;
                        printThread.SetApartmentState(ApartmentState.STA);
                        printThread.Name = string.Format(StringResources.strPrintPathThreadNameFmt(), jid.ToString());
                        // The id and path travel in an object[] that asyncPrintPath unpacks.
                        printThread.Start(new object[]{jid, fileName});
                    }
                }
                else
                {
                    mJobListModel.RemoveJob(jid);
                    Thread printThread = new Thread(new ParameterizedThreadStart(asyncPrintNoPath));
                    printThread.Priority = ThreadPriority.BelowNormal;
                    printThread.SetApartmentState(ApartmentState.STA);
                    printThread.Name = string.Format(StringResources.strPrintThreadNameFmt(), jid.ToString());
                    printThread.Start(jid);
                }
            }
        }
        private void asyncPrintNoPath(object jobInput)
        {
            // The job is cleaned up only after Print returns. If Print throws, the thread ends
            // without cleanup.
            JobID? job = jobInput as JobID?;
            if (job == null || job == JobID.Empty)
                throw new Exception(StringResources.strInvalidPrintArguments());
            else
                mPrintJobStore.Print(job.Value);
            // Cleanup runs on this print thread, not on the pool.
            AsyncCleanup(job.Value);
        }
        private void asyncPrintPath(object inputParams)
        {
            JobID currentJob = JobID.Empty;
            String fileName = null;

            object[] paramPackage = inputParams as object[];
            JobID? jobInput = null;
            // Exactly two elements are accepted; any other shape leaves jobInput null and throws
            // below.
            if(paramPackage != null && paramPackage.Length == 2)
            {
                jobInput = paramPackage[0] as JobID?;
                fileName = paramPackage[1] as String;
            }

            if (jobInput == null || jobInput == JobID.Empty || fileName == null)
                throw new Exception(StringResources.strInvalidPrintPathArguments());
            else
                currentJob = jobInput.Value;

            // Write, then clean up, both on this thread; an exception in the write skips the
            // cleanup.
            WriteJobToXpsFile(currentJob, fileName);
            AsyncCleanup(currentJob);
        }

        /// <summary>
        /// Same thread setup as SpoolSinglePageJob, except that the job stays in the list and no
        /// cleanup follows.
        /// </summary>
        private void SpoolTrialPrintJob(JobID jid)
        {
            IPrintJobUnit job = mPrintJobStore.GetJob(jid);
            if (job != null)
            {
                if (job.IsFilePortEnabled)
                {
                    String fileName = getSpoolOutputFilePathFromUser();
                    if (fileName != null)
                    {
                        Thread printThread = new Thread(new ParameterizedThreadStart(asyncTrialPrintPath));
                        printThread.Priority = ThreadPriority.BelowNormal;
                        printThread.SetApartmentState(ApartmentState.STA);
                        printThread.Name = string.Format(StringResources.strTrialPrintPathThreadNameFmt(), jid.ToString());
                        printThread.Start(new object[] { jid, fileName });
                    }
                }
                else
                {
                    Thread printThread = new Thread(new ParameterizedThreadStart(asyncTrialPrintNoPath));
                    printThread.Priority = ThreadPriority.BelowNormal;
                    printThread.SetApartmentState(ApartmentState.STA);
                    printThread.Name = string.Format(StringResources.strTrialPrintThreadNameFmt(), jid.ToString());
                    printThread.Start(jid);
                }
            }
        }
        /// <summary>
        /// Prints and ends, leaving the job and its resources in place.
        /// </summary>
        private void asyncTrialPrintNoPath(object jobInput)
        {
            JobID? job = jobInput as JobID?;
            if (job == null || job == JobID.Empty)
                throw new Exception(StringResources.strInvalidTrialPrintArguments());
            else
                mPrintJobStore.Print(job.Value);
        }
        /// <summary>
        /// Unpacks the id and path like asyncPrintPath, with its own error message.
        /// </summary>
        private void asyncTrialPrintPath(object inputParams)
        {
            JobID currentJob = JobID.Empty;
            String fileName = null;

            object[] paramPackage = inputParams as object[];
            JobID? jobInput = null;
            if (paramPackage != null && paramPackage.Length == 2)
            {
                jobInput = paramPackage[0] as JobID?;
                fileName = paramPackage[1] as String;
            }

            if (jobInput == null || jobInput == JobID.Empty || fileName == null)
                throw new Exception(StringResources.strInvalidTrialPrintPathArguments());
            else
                currentJob = jobInput.Value;

            // No cleanup follows, so the job stays available after a trial file write.
            WriteJobToXpsFile(currentJob, fileName);
        }

        /// <summary>
        /// Returns null when the user cancels; the dialog is disposed either way.
        /// </summary>
        private string getSpoolOutputFilePathFromUser()
        {
            using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Title = LocalizationData.Query(StringResources.GUI_C_SaveSpoolOutputTitle());
                saveFileDialog.Filter = LocalizationData.Query(StringResources.GUI_C_SaveSpoolOutputFilter());
                saveFileDialog.DefaultExt = StringResources.strXPSFileExtension();
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return saveFileDialog.FileName;
                }
            }
            return null;
        }

        private void WriteJobToXpsFile(JobID jid, string fileName)
        {
            // A job missing from the store writes nothing and leaves any existing file in place.
            IPrintJobUnit job = mPrintJobStore.GetJob(jid);
            if (job != null)
            {
                // Any existing file is deleted first so the package is created fresh. File.Delete
                // does not throw when the file is missing.
                File.Delete(fileName);
                using (System.Windows.Xps.Packaging.XpsDocument xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(fileName, FileAccess.ReadWrite))
                {
                    // The package printer reads the job's spool package and writes it through the
                    // document writer; it is disposed even when writing throws, before the
                    // document closes.
                    XpsPackagePrinter packagePrinter = new XpsPackagePrinter(job.GetPackageReader());
                    XpsDocumentWriter documentWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                    try
                    {
                        packagePrinter.WriteToXpsDocumentWriter(documentWriter);
                    }
                    finally
                    {
                        packagePrinter.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Used by both print commands to decide whether analysis is done.
        /// </summary>
        private bool IsPageWarningAnalysisFinished(JobID jid)
        {
            if (jid != JobID.Empty && mJobResourceTable.Contains(jid, typeof(PageWarningAnalyzer)))
            {
                PageWarningAnalyzer pageWarningAnalyzer;
                mJobResourceTable.Get(jid, out pageWarningAnalyzer);
                // Only Finished counts; Analyzing or Error returns false.
                return pageWarningAnalyzer.Status == EWarningAnalyzerStatus.Finished;
            }
            // A job without an analyzer counts as finished, so printing is not blocked.
            return true;
        }

        private bool CanPrintWithoutAnalysis(JobID jid)
        {
            return true;
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher; the job name is read from the store before
        /// RemoveJob queues its removal.
        /// </summary>
        private void Kick_o_PrintPreviewJobControllerComplete(JobID jid, bool warnMsgBX)
        {
            if (warnMsgBX)
            {
                MessageBox.Show(Application.Current.MainWindow,
                                                String.Format(LocalizationData.Query(StringResources.GUI_Q_HardRenderFailure()), mPrintJobStore.GetJob(jid).JobName),
                                                LocalizationData.Query(StringResources.GUI_C_TitleMessageBox()),
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Hand,
                                                MessageBoxResult.None,
                                                MessageBoxOptions.None);
            }
            // The job is removed whether or not a message box was shown.
            RemoveJob(jid);
        }

        /// <summary>
        /// Controllers are shut down from a copy of the keys, because shutdown can remove entries
        /// from the table. All resources and jobs are then released.
        /// </summary>
        public void Shutdown()
        {
            List<PrintPreviewJobController> controllerSet = new List<PrintPreviewJobController>(mControllerJobIdTable.Keys);
            foreach (PrintPreviewJobController controller in controllerSet)
            {
                controller.UserShutdown();
            }
            // Resources and jobs are released on the calling thread right after the shutdown
            // requests.
            mJobResourceTable.RemoveAll();
            mPrintJobStore.RemoveAllJobs();
        }

        /// <summary>
        /// The status is set to Analyzing before the work is queued, so it is already visible when
        /// this returns. Any exception from the analyzer ends as Error instead of escaping on the
        /// pool thread.
        /// </summary>
        private void StartPageWarningAnalysis(PageWarningAnalyzer pageWarningAnalyser, IPreviewDocument previewDoc, IJobRenderSummary jobSummary)
        {
            jobSummary.WarningAnalyzerStatus = EWarningAnalyzerStatus.Analyzing;
            ThreadPool.QueueUserWorkItem(delegate (object param)
            {
                try
                {
                    // Start runs the whole analysis on the pool thread; Finished is set only after
                    // it returns.
                    pageWarningAnalyser.Start(previewDoc);
                    jobSummary.WarningAnalyzerStatus = EWarningAnalyzerStatus.Finished;
                }
                catch { jobSummary.WarningAnalyzerStatus = EWarningAnalyzerStatus.Error; }
            });
        }

        /// <summary>
        /// Stops the first controller mapped to the job; does nothing for the empty id.
        /// </summary>
        private void ReSelectPreviousPage(JobID jid)
        {
            if (jid != JobID.Empty)
            {
                // The loop breaks right after the shutdown, so an entry removed by it does not
                // disturb the enumeration.
                foreach (KeyValuePair<PrintPreviewJobController, JobID> entry in mControllerJobIdTable)
                {
                    if (entry.Value == jid)
                    {
                        entry.Key.UserShutdown();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Without a pipe name the job name must be an existing XPS file path, or this throws
        /// ArgumentException. With a pipe, data arrives through the returned pipe, the return value
        /// is null, and JobId must parse as an int.
        /// </summary>
        private IXpsData InitialXpsData(SystemPrintJobInformation printJobInfo, out XpsNamedPipe pipe)
        {
            IXpsData xpsData = null;
            pipe = null;
            if (string.IsNullOrEmpty(printJobInfo.PipeName))
            {
                // The job name doubles as the spool file path in this case.
                if (!string.IsNullOrEmpty(printJobInfo.JobName) && File.Exists(printJobInfo.JobName))
                {
                    xpsData = new XpsData(printJobInfo.JobName);
                }
                else
                {
                    throw new ArgumentException(StringResources.strJobFileNotFound());
                }
            }
            else
            {
                // int.Parse throws FormatException when JobId is not a number. The method taking
                // IXpsDataGenerator converts to Predicate<XpsNamedPipe>, which holds because the
                // pipe is a generator.
                pipe = new XpsNamedPipe(printJobInfo.JobName, printJobInfo.PrinterInfo, printJobInfo.PipeName, int.Parse(printJobInfo.JobId), new Predicate<XpsNamedPipe>(isXpsGeneratorAssociatedWithSelectedJob));
            }
            return xpsData;
        }

        /// <summary>
        /// Only the view models are disposed here. Controllers and job data are released by
        /// Shutdown.
        /// </summary>
        public void Dispose()
        {
            // Each field is nulled after disposal, so a second Dispose does nothing.
            if (mPageEditorVM != null)
            {
                mPageEditorVM.Dispose();
                mPageEditorVM = null;
            }
            if (mPrintSavingsVM != null)
            {
                mPrintSavingsVM.Dispose();
                mPrintSavingsVM = null;
            }
            if (mWarningSummaryVM != null)
            {
                mWarningSummaryVM.Dispose();
                mWarningSummaryVM = null;
            }
            if (mWarningNavigator != null)
            {
                mWarningNavigator.Dispose();
                mWarningNavigator = null;
            }
        }
    }
}
