/*
 * Scans the pages of an XPS package and records, per one-based page number, blank, overflow and
 * small-text warnings produced by an advice module. A run can be started synchronously or on the
 * thread pool, and it holds one lock throughout. It first waits for the preview document to
 * complete and then for the page editor to become ready, and only then walks the fixed pages in
 * order. For each page it merges the sequence, document and page print tickets into a driver
 * setting, can rasterize a thumbnail, and passes streams, settings and thumbnail to the advice
 * call. Package change events refresh cached first and last paper sizes and wake the loop while
 * pages are still being written, and Cancel and Dispose stop a run and wait for it to release the
 * lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Xml;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.Rasterizer.Rasterizers.Emperor;
using WELTAREL.XpsDocument;
using DorviVan;
using PageEditorLib;
using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using XpsRasterizer;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// The analyzer provides functions for XPS package analyzing.
    /// </summary>
    public class PageWarningAnalyzer : IDisposable
    {
        // Needed events for usages.
        public event EventHandler<PageWarningAnalyzerCompleteEventArgs> Completed = delegate { };
        /// <summary>
        /// Both events start with an empty delegate, so raising them needs no null check.
        /// AnalyzeStarting fires inside the run's lock on the running thread, while Completed fires
        /// after the lock is released when the work ends normally, even when no preview document
        /// was given.
        /// </summary>
        public event EventHandler AnalyzeStarting = delegate { };

        /// <summary>
        /// The XPS package reader, for getting required resources from package.
        /// </summary>
        private IXpsPackageReader xpsReader;

        /// <summary>
        /// The page editor wrapper instance.
        /// </summary>
        private IPageEditor pageEditor;

        /// <summary>
        /// Output paper sizes in dots of the first and last fixed page, read from merged tickets.
        /// Each run resets them to Size.Empty, and the package change handler can update them while
        /// the page loop copies them into each driver setting.
        /// </summary>
        private Size firstRawPageSize;
        private Size lastRawPageSize;
        /// <summary>
        /// Read by both wait loops and by the page loop. Cancel sets it, and Start and StartAsync
        /// clear it; the run itself never clears it.
        /// </summary>
        private bool isCanceled;
        /// <summary>
        /// Signalled while the page editor reports Ready and reset when it leaves Ready. It is
        /// created at the start of each run and closed and set to null in that run's finally block,
        /// so PageEditor_StatusChanged and GetEditorPageNumber depend on a run being active.
        /// </summary>
        private ManualResetEvent pageEditorCompletedEvent;
        /// <summary>
        /// Set when the preview document completes, or by hand when it is already complete at run
        /// start. The run polls it every 500 ms.
        /// </summary>
        private ManualResetEvent previewDocCompletedEvent;
        /// <summary>
        /// Auto-reset, so each package change wakes one wait in the page loop. It is created only
        /// after both waits succeed, right before the change handler is attached, because that
        /// handler calls Set on it.
        /// </summary>
        private AutoResetEvent fpCountChangedEvent;
        private IPrinterDeviceInfo deviceInfo;
        private bool disposed = false;
        /// <summary>
        /// Held for the whole of a run, so two runs never overlap. Cancel takes it only to wait for
        /// a run to end.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// The analyzed page warnings.
        /// </summary>
        public PageWarningList PageWarnings { get; private set; }

        /// <summary>
        /// The status.
        /// </summary>
        public EWarningAnalyzerStatus Status { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageWarningAnalyzer"/> class.
        /// </summary>
        /// <param name="getXpsReaderDelegate">
        /// The tool that could provide currently opened <see cref="IXpsPackageReader"/> instance.
        /// </param>
        /// <param name="pageEditor">
        /// The <see cref="IPageEditor"/> object, used to adjust preview page indexes.
        /// </param>
        /// <param name="deviceInfo">
        /// A <see cref="IPrinterDeviceInfo"/> the device info.
        /// </param>
        public PageWarningAnalyzer(GetXpsPackageReaderDelegate getXpsReaderDelegate, IPageEditor pageEditor, IPrinterDeviceInfo deviceInfo)
        {
            // Warnings are keyed by one-based page number and tied to the page editor. Status is
            // already Analyzing from construction, before any run starts.
            this.PageWarnings = new PageWarningList(pageEditor);
            this.Status = EWarningAnalyzerStatus.Analyzing;

            // The delegate is invoked only here, so every later run and Dispose use this same
            // reader instance.
            this.xpsReader = getXpsReaderDelegate();
            this.pageEditor = pageEditor;
            this.deviceInfo = deviceInfo;

            this.isCanceled = false;
        }
        
        /// <summary>
        /// Start to analyze, function will block until analyzing has been done.
        /// </summary>
        public void Start(IPreviewDocument previewDocument)
        {
            // Clearing the flag first lets an analyzer that was cancelled run again. The work then
            // executes on the calling thread, including the Completed event.
            this.isCanceled = false;
            AnalyzeWork(previewDocument);
        }

        /// <summary>
        /// Start to analyze asynchronously, function will return immediately.
        /// </summary>
        public void StartAsync(IPreviewDocument previewDocument)
        {
            this.isCanceled = false;
            // The document is passed as the work item's state, and AnalyzeWork casts it back,
            // reporting Error when the cast yields null. Completed is raised on the pool thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(AnalyzeWork), previewDocument);
        }

        /// <summary>
        /// Cancels the analyze work.
        /// </summary>
        public void Cancel()
        {
            // This function will lock while still doing analyzing work, and will return once analyzing work stopped.
            this.isCanceled = true;
            // The empty lock blocks until a running AnalyzeWork releases lockObject, so when
            // Cancel returns no page is being processed. When called on the running thread itself,
            // for example from an AnalyzeStarting handler, the lock is re-entered and Cancel
            // returns at once.
            lock (lockObject)
            {
            }
        }

        /// <summary>
        /// Called when analyze is started.
        /// </summary>
        private void OnAnalyzeStarting()
        {
            this.AnalyzeStarting(this, new EventArgs());
        }

        /// <summary>
        /// Called when analyze is completed.
        /// </summary>
        private void OnCompleted(PageWarningAnalyzerCompleteEventArgs args)
        {
            this.Completed(this, args);
        }

        /// <summary>
        /// Called when xps package changed.
        /// </summary>
        private void xpsReader_XpsPackageChangedEvent(object sender, XpsPackageChangedEventArgs e)
        {
            // Runs on whatever thread the reader raises its event on, which can be while the page
            // loop is reading the size fields.
            switch (e.ChangeType)
            {
                case EXpsPackageChangeType.NewFixedPage:
                    // Set first page size.
                    if (this.firstRawPageSize == Size.Empty)
                    {
                        // While the first page size is still Size.Empty, each new page retries
                        // reading it. Once a size is known, later new pages leave it alone.
                        this.firstRawPageSize = GetFirstPageSize(xpsReader);
                    }
                    break;
                // Each change of the page count rereads the last page's size, because the last
                // page moves as pages are appended.
                case EXpsPackageChangeType.FixedPageCountChanged:
                    // Set last page size.
                    this.lastRawPageSize = GetLastPageSize(xpsReader);
                    break;
                case EXpsPackageChangeType.DeletedFixedPage:
                case EXpsPackageChangeType.FixedPageUpdated:
                case EXpsPackageChangeType.MovedFixedPage:
                    // Deletions, updates and moves throw here, so they never reach the Set below
                    // and do not wake the page loop.
                    throw new NotImplementedException("Not expected chanes occurs.");
                default:
                    break;
            }

            // Raise warning analyzer event to tell it contents changed.
            fpCountChangedEvent.Set();
        }

        /// <summary>
        /// Called when [page editor status changed].
        /// </summary>
        private void PageEditor_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            // The event is set or reset in step with the editor's status, so a wait on it only
            // passes while the editor is Ready.
            if (this.pageEditor.Status == PageEditorStatus.Ready)
            {
                this.pageEditorCompletedEvent.Set();
            }
            else
            {
                this.pageEditorCompletedEvent.Reset();
            }
        }

        /// <summary>
        /// Called when [preview document completed].
        /// </summary>
        private void PreviewDocument_DocumentCompleted(object sender, EventArgs e)
        {
            // Raise warning analyzer event to tell it contents changed.
            previewDocCompletedEvent.Set();
        }
        
        /// <summary>
        /// Work for warning analyzing, it will be changed to ThreadPool work if async method invoked.
        /// </summary>
        private void AnalyzeWork(object state)
        {
            // A null state, or one that is not an IPreviewDocument, skips the lock and all
            // waiting. It goes straight to Error and the Completed event without raising
            // AnalyzeStarting.
            IPreviewDocument previewDocument = state as IPreviewDocument;
            if (previewDocument != null)
            {
                // Synch other Page Processing events.
                lock (lockObject)
                {
                    // These fields are reset at each run. The cancel flag is reset by Start and
                    // StartAsync, so the same analyzer can be started again after a Cancel.
                    this.firstRawPageSize = Size.Empty;

                    this.lastRawPageSize = Size.Empty;
                    // Status returns to Analyzing for each run, and AnalyzeStarting is raised
                    // while the lock is already held.
                    this.Status = EWarningAnalyzerStatus.Analyzing;
                    this.OnAnalyzeStarting();

                    try
                    {
                        // Both wait events start unsignalled. The handlers are attached before the
                        // current state is checked, so a completion that lands between attaching
                        // and checking still sets the event.
                        this.pageEditorCompletedEvent = new ManualResetEvent(false);
                        this.previewDocCompletedEvent = new ManualResetEvent(false);
                        this.pageEditor.StatusChanged += PageEditor_StatusChanged;
                        previewDocument.DocumentCompleted += PreviewDocument_DocumentCompleted;
                        // A document that completed before the handler was attached raises no
                        // further event, so its state is copied into the wait event by hand.
                        if (previewDocument.IsDocumentCompleted)
                        {
                            previewDocCompletedEvent.Set();
                        }
                        // Polls every 500 ms so that a Cancel is noticed within about half a
                        // second while the document is still being built.
                        while ((previewDocCompletedEvent.WaitOne(500, false) == false) &&
                            (this.isCanceled == false))
                        {
                            // Do nothing, just wait or been cancelled.
                        }

                        if (this.isCanceled == false)
                        {
                            // Same pattern for the page editor: a Ready state reached before this
                            // run subscribed would otherwise never set the event.
                            if (this.pageEditor.Status == PageEditorStatus.Ready)
                            {
                                this.pageEditorCompletedEvent.Set();
                            }
                            // Entered only if the first wait ended without a cancel. A cancel
                            // during either wait skips the page analysis entirely.
                            while ((this.pageEditorCompletedEvent.WaitOne(500, false) == false) &&
                                (this.isCanceled == false))
                            {
                                // Do nothing, just wait or been cancelled.
                            }
                        }

                        if (this.isCanceled == false)
                        {
                            // The event must exist before the change handler is attached, since
                            // the handler signals it.
                            this.fpCountChangedEvent = new AutoResetEvent(false);
                            // Attach event.
                            this.xpsReader.XpsPackageChangedEvent += new XpsPackageChangedEventHandler(xpsReader_XpsPackageChangedEvent);
                            // The sizes are read once up front, and afterwards only package
                            // changes refresh them.
                            this.firstRawPageSize = GetFirstPageSize(xpsReader);
                            this.lastRawPageSize = GetLastPageSize(xpsReader);

                            // detectWarnings is passed on as the LogicalPage argument of the
                            // advice call. The three selectors capture the preview document and
                            // the page editor, and GetDriverSetting invokes them per page.
                            DoPageWarningAnalyzeWork(
                                detectWarnings: true,
                                frontSideSelector: (pageIndex) =>
                                    {
                                        return IsFrontSidePage(pageIndex, this.pageEditor, previewDocument);
                                    },
                                frontCoverSelector: (pageIndex) =>
                                    {
                                        return IsFrontCoverPage(pageIndex, this.pageEditor, previewDocument);
                                    },
                                backCoverSelector: (pageIndex) =>
                                    {
                                        return IsBackCoverPage(pageIndex, this.pageEditor, previewDocument);
                                    }
                            );
                        }
                    }
                    finally
                    {
                        // This cleanup runs whether the run finished, was cancelled or threw. It
                        // detaches every handler and closes the events so the next run can create
                        // them again. Removing a newly created delegate works because delegates
                        // compare equal by target and method.
                        if (previewDocument != null)
                        {
                            previewDocument.DocumentCompleted -= PreviewDocument_DocumentCompleted;
                        }
                        if (this.xpsReader != null)
                        {
                            this.xpsReader.XpsPackageChangedEvent -= new XpsPackageChangedEventHandler(xpsReader_XpsPackageChangedEvent);
                        }
                        if (this.pageEditor != null)
                        {
                            this.pageEditor.StatusChanged -= PageEditor_StatusChanged;
                        }
                        if (this.previewDocCompletedEvent != null)
                        {
                            this.previewDocCompletedEvent.Close();
                            this.previewDocCompletedEvent = null;
                        }
                        if (this.pageEditorCompletedEvent != null)
                        {
                            this.pageEditorCompletedEvent.Close();
                            this.pageEditorCompletedEvent = null;
                        }
                        if (this.fpCountChangedEvent != null)
                        {
                            this.fpCountChangedEvent.Close();
                            this.fpCountChangedEvent = null;
                        }
                    }

                    // A cancelled run ends as Error, not Finished. If the work throws, the lock is
                    // released and the exception propagates without setting either status or
                    // raising Completed.
                    if (this.isCanceled == false)
                    {
                        this.Status = EWarningAnalyzerStatus.Finished;
                    }
                    else
                    {
                        this.Status = EWarningAnalyzerStatus.Error;
                    }
                }
            }
            else
            {
                this.Status = EWarningAnalyzerStatus.Error;
            }

            // Raised outside the lock, so a handler that calls Cancel does not wait on this run.
            this.OnCompleted(new PageWarningAnalyzerCompleteEventArgs(this.Status));
        }
        
        #region do page warning analyze work

        /// <summary>
        /// Each selector maps a zero-based logical page index to a yes or no answer.
        /// GetDriverSetting treats a null selector as front side true and cover false.
        /// </summary>
        private delegate bool FrontSideSelector(int pageIndex);
        private delegate bool FrontCoverSelector(int pageIndex);
        private delegate bool BackCoverSelector(int pageIndex);

        /// <summary>
        /// Does the page warning analyze work.
        /// </summary>
        /// <param name="detectWarnings">The flag passed to the advice module.</param>
        /// <param name="frontSideSelector">Tells whether a page lies on the front side of a sheet.</param>
        /// <param name="frontCoverSelector">Tells whether a page is a front cover page.</param>
        /// <param name="backCoverSelector">Tells whether a page is a back cover page.</param>
        private void DoPageWarningAnalyzeWork(bool detectWarnings, FrontSideSelector frontSideSelector, FrontCoverSelector frontCoverSelector, BackCoverSelector backCoverSelector)
        {
            // Zero-based index over the fixed pages, including deleted ones. Warnings are stored
            // under pageIndex + 1.
            int pageIndex = 0;

            string mimetypeName;

            {
                Uri xpsName = xpsReader.GetFixedDocumentSequenceUri();
                XmlDocument xpsTickets = xpsReader.GetFixedDocumentSequencePrintTicket();

                // The sequence-level ticket stream stays open for the whole page loop and is
                // shared by every page's advice call.
                // A sequence without a ticket gives no stream.
                Uri seqTicketUri = xpsReader.GetPrintTicketUri(xpsName);
                // mimetypeName is only an out target for GetStream here and below, and its value
                // is never read.
                using (Stream seqTicketStream = seqTicketUri == null ? null : xpsReader.GetStream(seqTicketUri, out mimetypeName))
                {
                    // Find fixed page list, and then do scan.
                    while (this.isCanceled == false)
                    {
                        // A null URI means no page exists at this index yet. While the reader
                        // reports a write session, the loop waits up to one second for a package
                        // change and retries the same index; otherwise it ends. Example: with
                        // three pages written and writing finished, indexes 0 to 2 are analysed
                        // and index 3 ends the loop.
                        Uri uriFp = this.xpsReader.GetFixedPageUri(pageIndex, true);
                        if (uriFp != null)
                        {
                            // Deleted pages are skipped but still use up an index, so later pages
                            // keep their package position as page number.
                            if(this.xpsReader.IsFixedPageDeleted(uriFp) == true)
                            {
                                pageIndex++;
                                continue;
                            }

                            Stream pageTicketStream = null;

                            // The ticket stream of the page's fixed document is opened per page
                            // and disposed in the finally below, even if the advice call throws.
                            Uri uriFd = this.xpsReader.GetFixedDocumentUriOfFixedPage(uriFp);
                            XmlDocument fdTicket = xpsReader.GetFixedDocumentPrintTicket(uriFd);
                            Uri ticketUriFd = this.xpsReader.GetPrintTicketUri(uriFd);

                            try
                            {
                                if (ticketUriFd != null)
                                {
                                    pageTicketStream = this.xpsReader.GetStream(ticketUriFd, out mimetypeName);
                                }

                                XmlDocument fpTicket = this.xpsReader.GetFixedPagePrintTicket(uriFp);

                                // The fixed page content stream is passed to the advice call as
                                // FixedPageStream and closed when the page is done.
                                using (Stream fdRangeStream = this.xpsReader.GetStream(uriFp, out mimetypeName))
                                {
                                    // Warnings already recorded for this page number switch off
                                    // the matching detectors, as decided in
                                    // GetModuleSettingOfPage.
                                    WarningModuleSetting settingRange = this.PageWarnings.PageWarnings.ContainsKey(pageIndex + 1) ?
                                        GetModuleSettingOfPage(PrintPreviewSettings.Warnings.PageWarnings, this.PageWarnings.PageWarnings[pageIndex + 1]) :
                                        GetModuleSettingOfPage(PrintPreviewSettings.Warnings.PageWarnings, null);

                                    // When all three detectors are off, the page is skipped
                                    // without rasterizing or calling the advice module, but
                                    // pageIndex still advances.
                                    if (settingRange.BlankAdviceSetting.BlankPage ||
                                        settingRange.OutsidePrintAdviceSetting.OutsidePrint ||
                                        settingRange.SmallCharPrintAdviceSetting.SmallChar)
                                    {
                                        XpsRasterizer.IXpsPartIterator xpsPartIterator = new XpsPartIterator(xpsReader, uriFp);
                                        IXpsPartReader xpsPartReader = new XpsPartReader(this.xpsReader);

                                        // Built per page from the merged tickets, and only when at
                                        // least one detector runs.
                                        DriverSetting driverSetting = GetDriverSetting(xpsTickets, fdTicket, fpTicket, pageIndex, frontSideSelector, frontCoverSelector, backCoverSelector);

                                        Stream imageStream = null;

                                        try
                                        {
                                            // A thumbnail is rendered only for blank or overflow
                                            // detection. With only small-text detection on,
                                            // ThumbnailStream is null.
                                            if (settingRange.BlankAdviceSetting.BlankPage ||
                                                settingRange.OutsidePrintAdviceSetting.OutsidePrint)
                                            {
                                                XpsPackagePage xpsPage = new XpsPackagePage(xpsReader, xpsName, uriFd, uriFp, true);

                                                IXpsPackagePageImage imageData = xpsPage.Rasterize(0.01);

                                                imageStream = imageData.ImageStream;

                                                // Rewound so the advice call reads the image from
                                                // its first byte.
                                                imageStream.Seek(0, SeekOrigin.Begin);
                                            }

                                            // A new advice object is created per page. Its result
                                            // fields are read only for the detectors that were
                                            // enabled.
                                            AdviceWarn adviceWarn = new AdviceWarn();

                                            IWarningResult result =
                                                adviceWarn.DorviVan(
                                                    FixedDocSeqPTStream: seqTicketStream,
                                                    FixedDocPTStream: pageTicketStream,
                                                    FixedPageStream: fdRangeStream,
                                                    FixedPageParts: xpsPartIterator,
                                                    PartReader: xpsPartReader,
                                                    warningsetting: settingRange as IWarningSetting,
                                                    driversetting: driverSetting as IDriverSetting,
                                                    ThumbnailStream: imageStream,
                                                    LogicalPage: detectWarnings);

                                            // All three Add calls use the one-based page number,
                                            // which matches the lookup that disabled detectors
                                            // above.
                                            if (settingRange.BlankAdviceSetting.BlankPage)
                                            {
                                                this.PageWarnings.AddBlankWarning(pageIndex + 1, result.BlankAdviceResult.dbBlankRate);
                                            }
                                            if (settingRange.OutsidePrintAdviceSetting.OutsidePrint)
                                            {
                                                // Any outside result other than the not-outside
                                                // value counts as an overflow.
                                                this.PageWarnings.AddOverflowWarning(pageIndex + 1,
                                                    ((result.OutsidePrintAdviceResult.iOutsideResult == OutsideResultEnum.DRADANIX_OUTSIDE_NOT) ? false : true));
                                            }
                                            if (settingRange.SmallCharPrintAdviceSetting.SmallChar)
                                            {
                                                this.PageWarnings.AddSmallTextWarning(pageIndex + 1, result.SmallCharPrintAdviceResult.iFontSize);
                                            }
                                        }
                                        finally
                                        {
                                            // The thumbnail stream is closed here even if the
                                            // advice call throws.
                                            if (imageStream != null)
                                            {
                                                imageStream.Close();
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if (pageTicketStream != null)
                                {
                                    pageTicketStream.Dispose();
                                    pageTicketStream = null;
                                }
                            }

                            // Advances only after a page was found; a missing page keeps the same
                            // index for the retry.
                            ++pageIndex;
                        }
                        else
                        {
                            // Check if write session is available.
                            if (this.xpsReader.IsWriteSessionExist)
                            {
                                // Wait for other notification then.
                                this.fpCountChangedEvent.WaitOne(1000, false);
                            }
                            else
                            {
                                // With no write session and no page at this index, the package is
                                // complete and the scan ends without waiting.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the page editor page number of a logical page index.
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="editor">The page editor.</param>
        /// <returns>The one based page number.</returns>
        private int GetEditorPageNumber(int pageIndex, IPageEditor editor)
        {
            // Without a page editor the page number is the one-based index, so index 4 gives 5.
            if (editor == null)
            {
                return pageIndex + 1;
            }

            int pipelinePageIndex = editor.ConvertLogicalPageIndexToVirtualPipelinePageIndex(pageIndex);
            // -1 means the editor cannot map the index yet. The call then blocks with no timeout
            // until the editor is Ready and retries once, so a second -1 returns 0. This depends
            // on pageEditorCompletedEvent existing, which holds only during a run. Example: index
            // 2 mapped to pipeline index 5 gives page number 6.
            if (pipelinePageIndex == -1)
            {
                // Wait until the page editor has completed, then try again.
                this.pageEditorCompletedEvent.WaitOne();
                pipelinePageIndex = editor.ConvertLogicalPageIndexToVirtualPipelinePageIndex(pageIndex);
            }
            return pipelinePageIndex + 1;
        }

        /// <summary>
        /// Determines whether the page is placed on the front side of its sheet.
        /// </summary>
        private bool IsFrontSidePage(int pageIndex, IPageEditor editor, IPreviewDocument previewDocument)
        {
            int pageNumber = GetEditorPageNumber(pageIndex, editor);

            int sheetNumber;
            // The map gives a one-based sheet number for an editor page number. A page missing
            // from the map counts as front side.
            if (previewDocument.LogicalSidePreviewDocSheetMap.TryGetValue(pageNumber, out sheetNumber))
            {
                // Converted to a zero-based index into SheetCollection.
                sheetNumber--;
                foreach (IPreviewPage page in previewDocument.SheetCollection[sheetNumber].FrontSide.PageCollection.Keys)
                {
                    if (page.PageEditorPageNum == pageNumber)
                    {
                        return true;
                    }
                }
                // The front side is searched first, so a page listed on both sides is reported as
                // front. A page listed on neither side also falls through to true.
                foreach (IPreviewPage page in previewDocument.SheetCollection[sheetNumber].BackSide.PageCollection.Keys)
                {
                    if (page.PageEditorPageNum == pageNumber)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether the page is a front cover page.
        /// </summary>
        private bool IsFrontCoverPage(int pageIndex, IPageEditor editor, IPreviewDocument previewDocument)
        {
            int pageNumber = GetEditorPageNumber(pageIndex, editor);

            int sheetNumber;
            // Requires a mapped sheet number of at least 1 before indexing SheetCollection at
            // sheetNumber - 1.
            if (previewDocument.LogicalSidePreviewDocSheetMap.TryGetValue(pageNumber, out sheetNumber) && sheetNumber >= 1)
            {
                // The cover setting of the page's sheet decides. A missing value, or one that is
                // not a CoverSetting, means no cover.
                CoverSetting coverSetting = previewDocument.SheetCollection[sheetNumber - 1].Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
                if (coverSetting == null)
                {
                    return false;
                }
                // True only when covers are enabled and the type is one of the two front cover
                // kinds, printed or blank.
                return coverSetting.Enabled &&
                    (coverSetting.CoverType == CoverTypeEnum.FrontCoverPrint || coverSetting.CoverType == CoverTypeEnum.FrontCoverBlank);
            }
            return false;
        }

        /// <summary>
        /// Determines whether the page is a back cover page.
        /// </summary>
        private bool IsBackCoverPage(int pageIndex, IPageEditor editor, IPreviewDocument previewDocument)
        {
            int pageNumber = GetEditorPageNumber(pageIndex, editor);

            int sheetNumber;
            if (previewDocument.LogicalSidePreviewDocSheetMap.TryGetValue(pageNumber, out sheetNumber) && sheetNumber >= 1)
            {
                CoverSetting coverSetting = previewDocument.SheetCollection[sheetNumber - 1].Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
                if (coverSetting == null)
                {
                    return false;
                }
                // Same rule as IsFrontCoverPage, but for the two back cover kinds.
                return coverSetting.Enabled &&
                    (coverSetting.CoverType == CoverTypeEnum.BackCoverBlank || coverSetting.CoverType == CoverTypeEnum.BackCoverPrint);
            }
            return false;
        }

        /// <summary>
        /// Gets the driver setting.
        /// </summary>
        /// <param name="xpsTickets">The XPS tickets.</param>
        /// <param name="documentTickets">The document tickets.</param>
        /// <param name="pageTickets">The page tickets.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="frontSideSelector">Tells whether a page lies on the front side of a sheet.</param>
        /// <param name="frontCoverSelector">Tells whether a page is a front cover page.</param>
        /// <param name="backCoverSelector">Tells whether a page is a back cover page.</param>
        /// <returns></returns>
        private DriverSetting GetDriverSetting(XmlDocument xpsTickets, XmlDocument documentTickets, XmlDocument pageTickets, int pageIndex, FrontSideSelector frontSideSelector, FrontCoverSelector frontCoverSelector, BackCoverSelector backCoverSelector)
        {
            // If the page is not found in the page URI list, this object is returned with its
            // field defaults and no ticket values applied.
            DriverSetting driverSetting = new DriverSetting();
            // Tickets are merged from outer to inner scope. The sequence and document tickets are
            // merged at job scope, then that result with the page ticket at page scope, so each
            // section below reads one combined ticket.
            XmlDocument printTicketForPage = PTHandler.MergeAndValidatePrintTicket(xpsTickets, documentTickets, EPrintTicketScope.JobScope);
            printTicketForPage = PTHandler.MergeAndValidatePrintTicket(printTicketForPage, pageTickets, EPrintTicketScope.PageScope);

            Uri fpUri = this.xpsReader.GetFixedPageUri(pageIndex, true);
            // fpIndex is the page's position in the reader's full fixed page list, and Uri's ==
            // compares values. The cover sections use it to find the first, second, last and
            // second-to-last pages.
            int fpIndex = new List<Uri>(this.xpsReader.GetFixedPageUriList()).FindIndex(param => param == fpUri);
            if (fpIndex >= 0)
            {
                #region Booklet
                // Booklet starts false and can only turn true, first from the N-in-1 data and then
                // from the duplex data.
                driverSetting.bBooklet = false;
                #endregion

                #region First/Last page
                // The front side comes from the preview's sheet layout through the selector, not
                // from the ticket.
                driverSetting.bFrontSide = frontSideSelector != null ? frontSideSelector(pageIndex) : true;
                #endregion

                #region Zoom parameter
                KMScalingData kmScalingData = new KMScalingData();
                // Manual scaling gives zoom type 1, and anything else 0. ScaleValue is copied even
                // when retrieval fails, so the zoom value is whatever the data object holds after
                // that attempt.
                if (kmScalingData.RetrieveFrom(printTicketForPage) == true)
                {
                    driverSetting.iZoomType = (kmScalingData.IsManual == true) ? 1 : 0;
                    driverSetting.iZoomValue = kmScalingData.ScaleValue;
                }
                else
                {
                    driverSetting.iZoomType = 0;
                    driverSetting.iZoomValue = kmScalingData.ScaleValue;
                }
                #endregion

                #region (N In 1 / Poster) parameter
                NIn1Data nin1Data = new NIn1Data();
                if (nin1Data.RetrieveFrom(printTicketForPage) == true)
                {
                    driverSetting.bNin1 = nin1Data.IsXIn1();
                    driverSetting.bPoster = nin1Data.IsPoster();

                    // The ticket option maps to the module's numbering: 2, 4, 6, 9 and 16 in 1 map
                    // to 0 through 4. Poster33 and Poster44 are poster types 1 and 2. Poster22 and
                    // unknown values give 0 and 0.
                    switch (nin1Data.Type)
                    {
                        case NIn1DataSchema.ENIn1TypeOption.NUp2In1:   //2 In 1
                            driverSetting.iNin1Type = 0;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.NUp4In1:   //4 In 1
                            driverSetting.iNin1Type = 1;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.NUp6In1:   //6 In 1
                            driverSetting.iNin1Type = 2;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.NUp9In1:   //9 In 1
                            driverSetting.iNin1Type = 3;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.NUp16In1:   //16 In 1
                            driverSetting.iNin1Type = 4;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.Poster22:
                            driverSetting.iNin1Type = 0;
                            driverSetting.iPosterType = 0;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.Poster33:
                            driverSetting.iNin1Type = 0;
                            driverSetting.iPosterType = 1;
                            break;
                        case NIn1DataSchema.ENIn1TypeOption.Poster44:
                            driverSetting.iNin1Type = 0;
                            driverSetting.iPosterType = 2;
                            break;
                        default:
                            driverSetting.iNin1Type = 0;
                            driverSetting.iPosterType = 0;
                            break;
                    }

                    if (driverSetting.bBooklet == false)
                    {
                        // Booklet is still false at this point, so it takes the N-in-1 booklet
                        // flag.
                        driverSetting.bBooklet = nin1Data.IsBooklet();
                    }
                }
                else
                {
                    driverSetting.bNin1 = false;
                    driverSetting.bPoster = false;
                    driverSetting.iNin1Type = 0;
                    driverSetting.iPosterType = 0;
                }
                #endregion

                #region Page Duplex parameter
                KMPageDuplexData pageDuplexData = new KMPageDuplexData();
                // The duplex data can set booklet only if the N-in-1 data did not already.
                if (pageDuplexData.RetrieveFrom(printTicketForPage) == true)
                {
                    if (driverSetting.bBooklet == false)
                    {
                        driverSetting.bBooklet = pageDuplexData.IsBooklet();
                    }
                }
                #endregion

                #region Booklet Setting parameter
                KMBookletPropertyData pbookletData = new KMBookletPropertyData();
                if (pbookletData.RetrieveFrom(printTicketForPage) == true)
                {
                    // A driver booklet gives type 1, otherwise 0. A ticket without booklet data
                    // also gives 1.
                    driverSetting.iBookletType = (pbookletData.IsDriver() == true) ? 1 : 0;
                }
                else
                {
                    driverSetting.iBookletType = 1;
                }
                #endregion

                #region Resolution parameter
                KMPrintQualityResolutionData PrintQualityResolutionData = new KMPrintQualityResolutionData();
                if (PrintQualityResolutionData.RetrieveFrom(printTicketForPage) == true)
                {
                    // Only DPI_600 gives 600. Every other resolution option gives 1200, and a
                    // missing setting gives 600.
                    driverSetting.iResolution =
                        (PrintQualityResolutionData.qualityResolution == KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_600) ? 600 : 1200;
                }
                else
                {
                    driverSetting.iResolution = 600;
                }
                #endregion

                #region Orientation parameter
                KMPageOrientationData pageOrientationData = new KMPageOrientationData();
                if (pageOrientationData.RetrieveFrom(printTicketForPage) == true)
                {
                    // Portrait gives 0, and any other orientation gives 1. A missing orientation
                    // gives 0.
                    driverSetting.iOrientation =
                        (pageOrientationData.Orientation == PageOrientationDataSchema.EOrientationOption.Portrait) ? 0 : 1;
                }
                else
                {
                    driverSetting.iOrientation = 0;
                }
                #endregion

                #region Paper Setting parameter
                SybeTecData paperSizeData = new SybeTecData();
                if (paperSizeData.RetrieveFrom(printTicketForPage) == true)
                {
                    // Input, output and half paper sizes are taken in dots from the ticket.
                    driverSetting.szInputPaper = new Size(paperSizeData.inputPage.GetPageWidthDot(), paperSizeData.inputPage.GetPageHeightDot());
                    driverSetting.szOutputPaper = new Size(paperSizeData.outputPage.GetPageWidthDot(), paperSizeData.outputPage.GetPageHeightDot());
                    driverSetting.szHalfPaper = new Size(paperSizeData.halfPage.GetPageWidthDot(), paperSizeData.halfPage.GetPageHeightDot());

                    // Margins come from the device's paper size info for the output paper, stored
                    // as left, top, right and bottom in dots.
                    PrinterLib.Customize.PaperSize ps = this.deviceInfo.GetPaperSizeInfo(
                            paperSizeData.outputPage.bstrNamespace,
                            paperSizeData.outputPage.bstrDevName);

                    double[] dbMargin = new double[4];
                    dbMargin[0] = ps.MarginDotsLeft;
                    dbMargin[1] = ps.MarginDotsTop;
                    dbMargin[2] = ps.MarginDotsRight;
                    dbMargin[3] = ps.MarginDotsBottom;

                    driverSetting.dbMargin = dbMargin;
                }
                else
                {
                    // Without paper data the three sizes are Size.Empty and the margins are an
                    // array of four zeros.
                    driverSetting.szInputPaper = Size.Empty;
                    driverSetting.szOutputPaper = Size.Empty;
                    driverSetting.szHalfPaper = Size.Empty;

                    double[] dbMargin = new double[4];
                    driverSetting.dbMargin = dbMargin;
                }
                #endregion

                #region Binding Position
                DocumentBindingPositionData bindPosData = new DocumentBindingPositionData(BriroRoSchema.BINDING_POSITION_FEATURE);
                if (bindPosData.RetrieveFrom(printTicketForPage) == true)
                {
                    // Auto, Left, Right and Top map to 0, 1, 2 and 3.
                    switch (bindPosData.bindingPosition)
                    {
                        case BriroRoSchema.EBindingPositionOption.Auto:
                            driverSetting.iBindPosition = 0;
                            break;
                        case BriroRoSchema.EBindingPositionOption.Left:
                            driverSetting.iBindPosition = 1;
                            break;
                        case BriroRoSchema.EBindingPositionOption.Right:
                            driverSetting.iBindPosition = 2;
                            break;
                        case BriroRoSchema.EBindingPositionOption.Top:
                            driverSetting.iBindPosition = 3;
                            break;
						default:

							// An unknown binding option falls back on orientation: Landscape binds
							// at position 2, otherwise at 0. The same rule applies when no binding
							// data exists.
							if (pageOrientationData.Orientation == PageOrientationDataSchema.EOrientationOption.Landscape)
							{
								driverSetting.iBindPosition = 2;
							}
							else
							{
								driverSetting.iBindPosition = 0;
							}

							break;
                    }
                }
                else
                {
                    // Same orientation fallback as the default case above. The orientation object
                    // is read even if its own retrieval failed, so it holds whatever value that
                    // attempt left.
                    if (pageOrientationData.Orientation == PageOrientationDataSchema.EOrientationOption.Landscape)
                    {
                        driverSetting.iBindPosition = 2;
                    }
                    else
                    {
                        driverSetting.iBindPosition = 0;
                    }
                }
                #endregion

                #region Binding Shift
                KMBindShiftData bindShiftData = new KMBindShiftData();
                if (bindShiftData.RetrieveFrom(printTicketForPage) == true)
                {
                    driverSetting.bBindShift = bindShiftData.IsEnabled;
                    // Auto mode gives shift type 1 and manual gives 0. With no bind shift data,
                    // the type is 1 and both shifts are 0.
                    driverSetting.iBindShiftType = bindShiftData.IsModeAuto ? 1 : 0;
                    if (bindShiftData.IsUnitInch)
                    {
                        driverSetting.iFrontShiftValue = bindShiftData.LengthFront;
                        driverSetting.iBackShiftValue = bindShiftData.LenghtBack;
                    }
                    else
                    {
                        // Lengths not in inches are divided by 25.4 and rounded by
                        // Convert.ToInt32, which rounds halves to even. For example, 254 gives 10,
                        // and 64 gives about 2.52, which rounds to 3. Inch lengths are copied
                        // unchanged.
                        driverSetting.iFrontShiftValue = Convert.ToInt32(Convert.ToDouble(bindShiftData.LengthFront) / 25.4);
                        driverSetting.iBackShiftValue = Convert.ToInt32(Convert.ToDouble(bindShiftData.LenghtBack) / 25.4);
                    }
                }
                else
                {
                    driverSetting.bBindShift = false;
                    driverSetting.iBindShiftType = 1;
                    driverSetting.iFrontShiftValue = 0;
                    driverSetting.iBackShiftValue = 0;
                }
                #endregion

                #region Cover Page
                KMFrontCoverPropertyData frontCoverData = new KMFrontCoverPropertyData();
                KMCoverPageData coverpageSetting = new KMCoverPageData();
                // Front cover values are set only when both the front cover property and the cover
                // page data are in the merged ticket. Otherwise all three front cover fields are
                // cleared.
                if ((frontCoverData.RetrieveFrom(printTicketForPage) == true) &&
                    (coverpageSetting.RetrieveFrom(printTicketForPage) == true))
                {
                    driverSetting.bFCover = coverpageSetting.isFrontCoverEnabled;
                    // In driver mode the cover position follows package order. Otherwise it comes
                    // from the preview's sheet settings through the selector.
                    if (frontCoverData.IsDriver())
                    {
                        // Index 0 is a cover page when the front cover is enabled, and index 1
                        // only when the cover is also duplex. Example: an enabled duplex cover
                        // gives true for indexes 0 and 1, while an enabled simplex cover gives
                        // true only for index 0.
                        switch (fpIndex)
                        {
                            case 0:
                                driverSetting.bFCoverPage = (coverpageSetting.isFrontCoverEnabled ? true : false);
                                break;
                            case 1:
                                driverSetting.bFCoverPage = (coverpageSetting.isFrontCoverEnabled && coverpageSetting.IsFrontCoverDuplex()) ? true : false;
                                break;
                            default:
                                driverSetting.bFCoverPage = false;
                                break;
                        }

                        // Simplex gives type 1, duplex gives 2, and neither gives 0.
                        if (coverpageSetting.IsFrontCoverSimplex())
                        {
                            driverSetting.iFCoverType = 1;
                        }
                        else if (coverpageSetting.IsFrontCoverDuplex())
                        {
                            driverSetting.iFCoverType = 2;
                        }
                        else
                        {
                            driverSetting.iFCoverType = 0;
                        }
                    }
                    else
                    {
                        // For non-driver covers, a printed cover gives type 4 and any other gives
                        // 3.
                        driverSetting.bFCoverPage = frontCoverSelector != null ? frontCoverSelector(pageIndex) : false;
                        if (coverpageSetting.IsFrontCoverPrint())
                        {
                            driverSetting.iFCoverType = 4;
                        }
                        else
                        {
                            driverSetting.iFCoverType = 3;
                        }
                    }
                }
                else
                {
                    driverSetting.bFCover = false;
                    driverSetting.bFCoverPage = false;
                    driverSetting.iFCoverType = 0;
                }

                KMBackCoverPropertyData backCoverData = new KMBackCoverPropertyData();
                // The cover page data is retrieved again into the same object before the back
                // cover values are read.
                if ((backCoverData.RetrieveFrom(printTicketForPage) == true) &&
                    (coverpageSetting.RetrieveFrom(printTicketForPage) == true))
                {
                    driverSetting.bBCover = coverpageSetting.isBackCoverEnabled;
                    if (backCoverData.IsDriver())
                    {
                        // A page already marked as front cover page is never also a back cover
                        // page.
                        if (driverSetting.bFCoverPage == false)
                        {
                            // The count is taken now, so while pages are still being appended the
                            // last page means the last one written so far. Example: with 10 pages,
                            // index 9 is a back cover page when the back cover is enabled, and
                            // index 8 only with a duplex back cover.
                            int totalFpCount = xpsReader.GetFixedPageUriList().Length;
                            if (fpIndex == totalFpCount - 1)
                            {
                                driverSetting.bBCoverPage = coverpageSetting.isBackCoverEnabled;
                            }
                            else if (fpIndex == totalFpCount - 2)
                            {
                                driverSetting.bBCoverPage = (coverpageSetting.isBackCoverEnabled && coverpageSetting.IsBackCoverDuplex()) ? true : false;
                            }
                            else
                            {
                                driverSetting.bBCoverPage = false;
                            }
                        }
                        else
                        {
                            driverSetting.bBCoverPage = false;
                        }

                        // Simplex gives type 1, duplex gives 2, and otherwise 0.
                        if (coverpageSetting.IsBackCoverSimplex())
                        {
                            driverSetting.iBCoverType = 1;
                        }
                        else if (coverpageSetting.IsBackCoverDuplex())
                        {
                            driverSetting.iBCoverType = 2;
                        }
                        else if (backCoverData.IsDriver())
                        {
                            driverSetting.iBCoverType = 0;
                        }
                    }
                    else
                    {
                        // For non-driver covers, the position comes from the selector, and the
                        // type is 4 for a printed back cover and 3 otherwise.
                        driverSetting.bBCoverPage = backCoverSelector != null ? backCoverSelector(pageIndex) : false;
                        if (coverpageSetting.IsBackCoverPrint())
                        {
                            driverSetting.iBCoverType = 4;
                        }
                        else
                        {
                            driverSetting.iBCoverType = 3;
                        }
                    }
                }
                else
                {
                    driverSetting.bBCover = false;
                    driverSetting.bBCoverPage = false;
                    driverSetting.iBCoverType = 0;
                }
                #endregion

                // These are the cached first and last page sizes, which package change events may
                // have refreshed since the run started.
                driverSetting.szFirstPaper = this.firstRawPageSize;
                driverSetting.szLastPaper = this.lastRawPageSize;
            }
            return driverSetting;
        }

        /// <summary>
        /// Gets the module setting of page.
        /// </summary>
        /// <param name="pageSettings">The page settings.</param>
        /// <param name="warnings">The warnings.</param>
        /// <returns></returns>
        private static WarningModuleSetting GetModuleSettingOfPage(PageWarningSettings pageSettings, List<IPageWarning> warnings)
        {
            // Each detector runs only if page warnings are enabled overall and its own detection
            // flag is set.
            bool enableBlankAdvice = false;
            bool enableOverflowAdvice = false;
            bool enableSmallTextAdvice = false;
            if (pageSettings.IsEnabled == true)
            {
                if (pageSettings.IsDetectBlankPage == true)
                {
                    enableBlankAdvice = true;
                }
                if (pageSettings.IsDetectOverflowPage == true)
                {
                    enableOverflowAdvice = true;
                }
                if (pageSettings.IsDetectSmallTextPage == true)
                {
                    enableSmallTextAdvice = true;
                }
            }

            // An existing warning of the exact same type for this page turns that detector off, so
            // a page that already has a warning is not analysed again for it. Example: with blank
            // and small text enabled and a BlankPageWarning already on the page, only small text
            // runs.
            if (warnings != null)
            {
                if (warnings.Find(param => param.GetType() == typeof(BlankPageWarning)) != null)
                {
                    enableBlankAdvice = false;
                }

                if (warnings.Find(param => param.GetType() == typeof(OverflowPageWarning)) != null)
                {
                    enableOverflowAdvice = false;
                }
                if (warnings.Find(param => param.GetType() == typeof(SmallTextPageWarning)) != null)
                {
                    enableSmallTextAdvice = false;
                }
            }

            // Blank rate 100 and small text size 1 are fixed values passed in every page's
            // setting.
            return new WarningModuleSetting(
                        warnBlank: enableBlankAdvice,
                        blankRate: 100,
                        warnOverflow: enableOverflowAdvice,
                        warnSmallText: enableSmallTextAdvice,
                        smallTextSize: 1);
        }

        #endregion

        #region get page size
        
        /// <summary>
        /// Gets the size of the first page.
        /// </summary>
        /// <returns></returns>
        private static Size GetFirstPageSize(IXpsPackageReader xpsReader)
        {
            // Get first page size.
            Uri uriFp = xpsReader.GetFixedPageUri(0);
            // Index 0 is looked up with the one-argument overload. A missing page or missing paper
            // data gives Size.Empty.
            if (uriFp != null)
            {
                XmlDocument seqTickets = xpsReader.GetFixedDocumentSequencePrintTicket();
                XmlDocument docTickets = xpsReader.GetFixedDocumentPrintTicket(xpsReader.GetFixedDocumentUriOfFixedPage(uriFp));
                XmlDocument fixedPageTickets = xpsReader.GetFixedPagePrintTicket(uriFp);

                // Uses the same sequence, document and page merge order as GetDriverSetting, so
                // the size matches the output paper that method reads.
                XmlDocument printTicketForPage =
                    PTHandler.MergeAndValidatePrintTicket(seqTickets, docTickets, EPrintTicketScope.JobScope);

                printTicketForPage =
                     PTHandler.MergeAndValidatePrintTicket(printTicketForPage, fixedPageTickets, EPrintTicketScope.PageScope);

                SybeTecData paperSizeData = new SybeTecData();
                if (paperSizeData.RetrieveFrom(printTicketForPage) == true)
                {
                    return new Size(paperSizeData.outputPage.GetPageWidthDot(), paperSizeData.outputPage.GetPageHeightDot());
                }
            }

            return Size.Empty;
        }

        /// <summary>
        /// Gets the size of the last page.
        /// </summary>
        /// <returns></returns>
        private static Size GetLastPageSize(IXpsPackageReader xpsReader)
        {
            // Get last page size.
            if (xpsReader.IsWriteSessionAvailable)
            {
                // Last index in the current list. An empty list gives -1 and therefore Size.Empty,
                // and the lookup happens only while the reader reports a write session as
                // available.
                int fpCount = xpsReader.GetFixedPageUriList().Length - 1;
                if (fpCount >= 0)
                {
                    Uri uriFp = xpsReader.GetFixedPageUri(fpCount);
                    if (uriFp != null)
                    {
                        XmlDocument seqTickets = xpsReader.GetFixedDocumentSequencePrintTicket();
                        XmlDocument docTickets = xpsReader.GetFixedDocumentPrintTicket(xpsReader.GetFixedDocumentUriOfFixedPage(uriFp));
                        XmlDocument fixedPageTickets = xpsReader.GetFixedPagePrintTicket(uriFp);

                        XmlDocument printTicketForPage =
                            PTHandler.MergeAndValidatePrintTicket(seqTickets, docTickets, EPrintTicketScope.JobScope);

                        printTicketForPage =
                             PTHandler.MergeAndValidatePrintTicket(printTicketForPage, fixedPageTickets, EPrintTicketScope.PageScope);

                        SybeTecData paperSizeData = new SybeTecData();
                        if (paperSizeData.RetrieveFrom(printTicketForPage) == true)
                        {
                            return new Size(paperSizeData.outputPage.GetPageWidthDot(), paperSizeData.outputPage.GetPageHeightDot());
                        }
                    }
                }
            }

            return Size.Empty;
        }

        #endregion

        #region Handling IDisposable
        ~PageWarningAnalyzer()
        {
            // The finalizer path only marks the object disposed; it neither cancels nor closes the
            // reader.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Guarded so that a second Dispose does nothing and never touches the reader that was
            // already set to null.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Cancel waits for a running analysis to leave the lock, so the reader is not
                    // closed while the page loop is using it.
                    Cancel();

                    // It is required to close xpsreader when page warning analzer is closed.
                    xpsReader.CloseReader();
                    xpsReader = null;
                }

                this.disposed = true;
            }
        }
        #endregion
    }
}
