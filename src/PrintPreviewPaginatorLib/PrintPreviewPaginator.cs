/*
 * Builds the sheet list of a PaginatedDocument from a collection of print sides, on a background
 * worker. Paginate either subscribes to the collection's new-side and completion events or, for a
 * finished collection, queues every side up front. Producers enqueue under a writer lock and set a
 * manual-reset signal that DoPagination waits on. Each dequeued side goes through PushPrintSide:
 * the collection-level ticket is parsed once, the PageClassifier and the page-level settings
 * decide whether the side starts a new sheet or takes the other face of the current one, and the
 * side is held pending until that is known. Pushing the final side runs FinalizePagination, which
 * flushes the pending sheet, adds blank sheets and tags cover sheets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;

using Localization;

namespace PrintPreviewPaginatorLib
{

    using PrintTicketLib.Device.PrintSettingsData;
    using PrintTicketLib.TalbeDex;
    using PrintTicketLib.TalbeDex.Schema;
    using static PrintTicketLib.TalbeDex.Schema.PageDuplexSchema;
    using static PrintTicketLib.Device.PrintTicketSchema.PageOrientationDataSchema;

    public class PrintPreviewPaginator
    {
        /// <summary>
        /// Timeout in milliseconds for each wait in DoPagination; when it expires and the
        /// collection is complete, the worker drains the queue and stops.
        /// </summary>
        const int defaultWaitTime = 300000;    // 5 minutes
        /// <summary>
        /// Position in sides.Sides of the newest queued side, -1 before any; OnPrintSidesCompleted
        /// queues everything after it.
        /// </summary>
        private int maxIndex = -1;

        private IPrintSideCollection sides;
        private PaginatedDocument doc;
        /// <summary>
        /// Placement chosen for the side being pushed: NextSheet closes the current sheet
        /// (LoadThird), NextSheetSide shares it (LoadFirst), and None throws.
        /// </summary>
        private EPageLocation eprintLocation
            = EPageLocation.NextSheet;

        // used for inserting sheets into the document.
        private PageClassifier pageClassifier;
        /// <summary>
        /// Sheet being filled; InsertSheetSide fills Front first, then Back.
        /// </summary>
        private Sheet loadingSheet;
        /// <summary>
        /// Sheet side built from the previously pushed print side, held back until the next side's
        /// placement decides where it goes.
        /// </summary>
        private SheetSide fullSditeSide;
        /// <summary>
        /// Print side currently being pushed; set to null once LoadSideSheet has turned it into the
        /// pending side.
        /// </summary>
        private IPrintSide prevPrintSide;
        /// <summary>
        /// Set when a face's settings request a blank page; the next finalizing call of
        /// HandleInsertBlankPageSetting inserts a blank sheet and clears it.
        /// </summary>
        private bool needBlankSheet;
        private IPageLevelSettingsContainer pageLevelSettingsContainer;
        /// <summary>
        /// Counts blank sides added by InsertSheet and pending sides flushed by InsertLoading.
        /// </summary>
        private int sheetSideIndex;
        /// <summary>
        /// Incremented once per pushed side, before settings are processed, so the first side uses
        /// key 1 in pageLevelSettingsContainer and its predecessor key 0.
        /// </summary>
        private int faceIndex;
        /// <summary>
        /// Set by DoPagination just before pushing the last queued side, which makes PushPrintSide
        /// finalize.
        /// </summary>
        private bool last;
        /// <summary>
        /// Keeps FinalizePagination to one run per instance.
        /// </summary>
        private bool finalized;
        /// <summary>
        /// Only true during finalization, and HandleInsertBlankPageSetting does nothing unless it
        /// is set.
        /// </summary>
        private bool finalizing;
        /// <summary>
        /// Read with sides.Completed to decide whether the queue may be drained.
        /// </summary>
        private bool added;
        private JobPerPageSetCollectionData jPPSCD;

        // stores the chapter information.
        private PrintTicketLib.ChapterData chapterData;
        /// <summary>
        /// True once PageSideLoadingProcess has parsed the collection-level ticket.
        /// </summary>
        private bool parseChapterInfo;

        /// <summary>
        /// Manual-reset, so it stays set until DoPagination resets it; PushSide,
        /// OnPrintSidesCompleted and Paginate set it.
        /// </summary>
        private ManualResetEvent signal;
        private WaitHandle[] waitHandles;
        private Queue<IPrintSide> queue;
        /// <summary>
        /// Guards queue between the event handlers that enqueue and the worker that dequeues.
        /// </summary>
        private ReaderWriterLock queueLock;
        /// <summary>
        /// Runs DoPagination, so Paginate returns before any sheet is added.
        /// </summary>
        private BackgroundWorker theLoop;

        public PrintPreviewPaginator()
        {
            queueLock = new ReaderWriterLock();
            // The classifier is reset here and again whenever page-level or chapter settings make
            // its earlier state unusable.
            pageClassifier = new PageClassifier(true);
            pageClassifier.Reset();
            pageLevelSettingsContainer = new PageLevelSettingsContainer();
            queue = new Queue<IPrintSide>();
            // Created unsignalled so the worker blocks until a side is queued or completion
            // arrives.
            signal = new ManualResetEvent(false);
            signal.Reset();
            waitHandles = new WaitHandle[1] { signal };
        }

        /// <summary>
        /// Paginates the sheet sides into the document.
        /// </summary>
        /// <param name="sheetSides"></param>
        /// <param name="paginatedDoc">
        /// This doc will be re-initalized with new data.
        /// </param>
        public void Paginate(IPrintSideCollection sheetSides, ref PaginatedDocument paginatedDoc)
        {
            // With a null collection or document nothing is cleared and no worker starts.
            if (sheetSides != null
                && paginatedDoc != null)
            {
                this.sides = sheetSides;

                doc = paginatedDoc;
                // The caller's document object is reused and its sheets cleared; the ref parameter
                // is never reassigned.
                doc.Sheets.Clear();


                // For a collection that is still growing, sides arrive through events; for a
                // finished one, everything is queued up front and the loop is signalled to drain it.
                if (!sides.Completed)
                {
                    sides.NewPrintSideEvent += new NewPrintSideEventDelegate(PushSide);
                    sides.PrintSideCollectionCompleteEvent += new PrintSideCollectionCompleteEventDelegate(OnPrintSidesCompleted);
                }
                else
                {
                    try
                    {
                        // A timeout of -1 waits for the lock without limit.
                        queueLock.AcquireWriterLock(-1);

                        foreach (IPrintSide side in sides.Sides)
                        {
                            queue.Enqueue(side);

                            maxIndex = sides.Sides.IndexOf(side);
                        }
                    }
                    finally
                    {
                        queueLock.ReleaseWriterLock();
                    }
                    // Set only after the lock is released, so the worker wakes to a fully filled
                    // queue.
                    signal.Set();
                }


                theLoop = new BackgroundWorker();

                theLoop.DoWork
                    += new DoWorkEventHandler(RunPagination);

                // The completion handler does nothing.
                theLoop.RunWorkerCompleted
                    += new RunWorkerCompletedEventHandler(RunPagination);

                theLoop.RunWorkerAsync();
            }
        }

        private void RunPagination(object sender, DoWorkEventArgs e)
        {
            DoPagination();
        }
        private void RunPagination(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Example for a completed collection of three sides: Paginate queues all three and sets
        /// the signal, WaitAny returns 0, and the drain pushes sides one and two, then sets last
        /// before side three, so that push finalizes.
        /// </summary>
        private void DoPagination()
        {
            int retval = 0;

            while (true)
            {
                // Returns 0 when the signal is set, or WaitTimeout when the wait expires.
                retval = WaitHandle.WaitAny(waitHandles, defaultWaitTime, true);

                if (retval == WaitHandle.WaitTimeout)
                {
                    // timed out. can't do anything if the wait timed out but the sheet sides
                    // were incomplete.
                    if (!sides.Completed
                        && !added)
                    {
                        // An incomplete collection may still produce sides, so the worker keeps
                        // waiting.
                        continue;
                    }

                    // try to paginate what we have.
                    while (queue.Count > 0)
                    {
                        // Marking the final queued side makes its PushPrintSide call run
                        // FinalizePagination.
                        if (queue.Count == 1)
                        {
                            // last page since nothing more for now.
                            last = true;
                        }
                        PushPrintSide(DequeueSide());
                    }

                    // Ends DoWork and with it the worker.
                    return;
                }

                // reset signal prior to making another blocking call below.
                signal.Reset();

                // note: if sides is complete all print sides are in queue by the time we get here.
                // so, just read until we're done.
                if (sides.Completed || added)
                {
                    // Once the collection is complete every remaining side is already queued, so
                    // draining here finishes pagination.
                    while (queue.Count > 0)
                    {
                        if (queue.Count == 1)
                        {
                            // last page since nothing more for now.
                            last = true;
                        }
                        PushPrintSide(DequeueSide());
                    }

                    // done with pagination.
                    return;
                }

                // paginate any remaining pages, but DO NOT SET LAST unless content has actually ended.
                if (queue.Count > 1)
                {
                    // Only one side is pushed per signal, and the newest is always kept back so it
                    // can still be flagged last when completion arrives; remaining sides wait for
                    // the next signal or timeout.
                    PushPrintSide(DequeueSide());
                }
            }
        }

        /// <summary>
        /// Pushes the sides into the queue as they come in.
        /// </summary>
        /// <param name="e"></param>
        private void PushSide(NewPrintSideEventArgs e)
        {
            try
            {
                queueLock.AcquireWriterLock(-1);
                queue.Enqueue(e.NewSheetSide);

                // Records the new side's position so OnPrintSidesCompleted knows which sides were
                // already queued.
                maxIndex = sides.Sides.IndexOf(e.NewSheetSide);

                signal.Set();
            }
            finally
            {
                queueLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Example: with maxIndex 4 and seven sides, sides 5 and 6 are queued before the handlers
        /// are detached.
        /// </summary>
        private void OnPrintSidesCompleted()
        {
            // in case completion was reached prior to marshalling of the last events to us.
            if (maxIndex < sides.Sides.Count - 1)
            {
                try
                {
                    queueLock.AcquireWriterLock(-1);

                    for (int i = maxIndex + 1; i < sides.Sides.Count; i++)
                    {
                        queue.Enqueue(sides.Sides[i]);

                        maxIndex = i;
                    }
                }
                finally
                {

                    queueLock.ReleaseWriterLock();
                }
            }

            // Delegates built from the same target and method compare equal, so these new
            // instances remove the handlers added in Paginate.
            sides.NewPrintSideEvent -= new NewPrintSideEventDelegate(PushSide);
            sides.PrintSideCollectionCompleteEvent -= new PrintSideCollectionCompleteEventDelegate(OnPrintSidesCompleted);

            // need to stop waiting and inspect queue to dump whatever we have.
            signal.Set();
        }

        /// <summary>
        /// Used by DoPagination().
        /// </summary>
        /// <returns></returns>
        private IPrintSide DequeueSide()
        {
            IPrintSide side = null;
            try
            {
                // dequeue PrintSide
                queueLock.AcquireWriterLock(-1);
                // A writer lock is taken because Dequeue changes the queue.
                side = queue.Dequeue();
            }
            finally
            {
                queueLock.ReleaseWriterLock();
            }

            return side;
        }

        private Sheet empty()
        {
            return new Sheet();
        }

        /// <summary>
        /// Builds a side tagged Blank, used to fill empty faces and blank sheets.
        /// </summary>
        private SheetSide emp()
        {
            SheetSide ss = new SheetSide();
            ss.Types.Add(DocumentPartType.Blank);


            return ss;
        }

        /// <summary>
        /// Builds an untagged side; LoadSideSheet tags it Normal.
        /// </summary>
        private SheetSide full()
        {
            SheetSide ss = new SheetSide();
            return ss;
        }

        /// <summary>
        /// Flushes everything still pending: a full loadingSheet is added first, then any pending
        /// side is placed on a sheet that is added at once, with InsertSheet filling its missing
        /// back with a blank.
        /// </summary>
        private void InsertLoading()
        {
            if (loadingSheet != null
                && loadingSheet.Front != null
                && loadingSheet.Back != null)
            {
                InsertSheet(loadingSheet);
                loadingSheet = null;
            }

            if (fullSditeSide != null)
            {
                sheetSideIndex++;

                InsertSheetSide(fullSditeSide);
                fullSditeSide = null;

                InsertSheet(loadingSheet);
                loadingSheet = null;
            }
        }

        /// <summary>
        /// Example: a sheet with only a Front gets a blank Back, sheetSideIndex grows by one, and
        /// the sheet is appended, so every added sheet has both faces.
        /// </summary>
        private void InsertSheet(Sheet s)
        {
            if (s.Front == null)
            {
                // insert blank side.;
                SheetSide blankSide = emp();
                sheetSideIndex++;
                s.Front = blankSide;
            }

            if (s.Back == null)
            {
                // insert blank side.;
                SheetSide blankSide = emp();
                sheetSideIndex++;
                s.Back = blankSide;
            }

            doc.Sheets.Add(s);
        }

        /// <summary>
        /// Throws when both faces of the current sheet are already filled.
        /// </summary>
        private void InsertSheetSide(SheetSide ss)
        {
            if (loadingSheet == null)
            {
                // reinit a new sheet to accept sidesheet.
                loadingSheet = empty();
            }

            if (loadingSheet.Front == null)
            {
                loadingSheet.Front = ss;
                return;
            }
            else if (loadingSheet.Back == null)
            {
                loadingSheet.Back = ss;
                return;
            }
            // no overwrite situation.
            throw new Exception(StringResources.invalid_sheet_detected);
        }

        /// <summary>
        /// Reads the job's page-set collection from the ticket into jPPSCD.
        /// </summary>
        private void ParsePageSetInfo(System.Xml.XmlDocument doc)
        {
            jPPSCD = new JobPerPageSetCollectionData();
            jPPSCD.RetrieveFrom(doc);

            foreach (JobPerPageSetData ppsd in jPPSCD.JobPerPageSetCollection.Values)
            {
                foreach (int index in ppsd.PageList)
                {
                }
            }
        }

        /// <summary>
        /// Uses the collection-level ticket rather than any single side's settings.
        /// </summary>
        private void ParseFirst()
        {
            LoadChapterData(sides.Settings);
            ParsePageSetInfo(sides.Settings);
        }

        private void LoadChapterData(System.Xml.XmlDocument pt)
        {
            chapterData = new PrintTicketLib.ChapterData();
            chapterData.RetrieveFrom(pt);
        }

        private void ParseChapterInfo()
        {
            // n/a in preview
        }

        private void ParsePageSetEnabling()
        {
            // n/a in preview
        }

        private void ParsePageSetData()
        {
            // n/a in preview
        }

        /// <summary>
        /// Parsing runs only for the first pushed side.
        /// </summary>
        private void PageSideLoadingProcess()
        {
            if (!parseChapterInfo)
            {
                ParseFirst();
                ParseChapterInfo();
                ParsePageSetEnabling();
                parseChapterInfo = true;
            }
        }

        /// <summary>
        /// Order matters: the classifier proposes a placement, faceIndex moves to the current face,
        /// ProcessSettings may override the placement, and only then is the pending side placed.
        /// </summary>
        private void SetLocation()
        {
            if (prevPrintSide != null)
            {
                // gets whether next chapter, next sheet, or next sheet side.
                eprintLocation = pageClassifier.GetNextLogicalPageLocation(prevPrintSide.Settings);

                faceIndex++;

                // Runs after the increment so the settings lookups use the current face.
                ProcessSettings();

                if (prevPrintSide != null)
                {
                    if (eprintLocation == EPageLocation.NextSheet)
                    {
                        LoadThird();
                    }
                    else if (eprintLocation == EPageLocation.NextSheetSide)
                    {
                        LoadFirst();
                    }
                    else if (eprintLocation == EPageLocation.None)
                    {
                        // A side whose placement cannot be decided stops pagination with an
                        // exception.
                        throw new Exception(StringResources.paginate_detects_page_location_ambiguity);
                    }
                }
            }
        }

        /// <summary>
        /// Chapter settings are processed after page-level settings, so a chapter placement takes
        /// precedence.
        /// </summary>
        private void ProcessSettings()
        {
            ProcessPageLevelSettings();
            ProcessChapterSetting();
        }

        private void ProcessPageLevelSettings()
        {
            ProcessDuplexSetting();
            HandleInsertBlankPageSetting();
        }

        private void ReleaseSheets()
        {
            // n/a in preview
        }

        /// <summary>
        /// Forcing NextSheet and processing settings with finalizing set lets a pending blank-page
        /// request be handled before the last sheet is flushed.
        /// </summary>
        private void FinalizePagination()
        {
            if (!finalized)
            {
                finalizing = true;

                eprintLocation = EPageLocation.NextSheet;

                ProcessSettings();

                InsertLoading();

                ParsePageSetData();

                TryAppendCover();

                FormatSort();

                ReleaseSheets();

                finalized = true;
            }
        }

        /// <summary>
        /// Tags the first sheet with a Normal face as Cover; Front and Back are never null here
        /// because InsertSheet fills missing faces.
        /// </summary>
        private void TryAppendCover()
        {
            bool foundFlag = false;
            Sheet theSheet = null;
            foreach (Sheet sheet in doc.Sheets)
            {
                if (sheet.Front.Types.Contains(DocumentPartType.Normal)
                    || sheet.Back.Types.Contains(DocumentPartType.Normal))
                {
                    theSheet = sheet;
                    foundFlag = true;
                    break;
                }
            }

            if (foundFlag)
            {
                theSheet.Types.Add(DocumentPartType.Cover);
            }
        }

        /// <summary>
        /// Same test as TryAppendCover but scanning from the end, so the last sheet with a Normal
        /// face is tagged Cover.
        /// </summary>
        private void FormatSort()
        {
            bool foundFlag = false;
            Sheet theSheet = null;
            for (int i = doc.Sheets.Count - 1; i >= 0; i-- )
            {
                if (doc.Sheets[i].Front.Types.Contains(DocumentPartType.Normal)
                    || doc.Sheets[i].Back.Types.Contains(DocumentPartType.Normal))
                {
                    theSheet = doc.Sheets[i];
                    foundFlag = true;
                    break;
                }
            }

            if (foundFlag)
            {
                theSheet.Types.Add(DocumentPartType.Cover);
            }
        }

        /// <summary>
        /// Any side can trigger parsing, placement and, when last is set, finalization, in that
        /// order.
        /// </summary>
        private void PushPrintSide(IPrintSide printSide)
        {
            prevPrintSide = printSide;

            PageSideLoadingProcess();

            SetLocation();

            if (last)
            {
                FinalizePagination();
            }
        }

        /// <summary>
        /// Example: loadingSheet holds side A on its Front and B is pending; B goes to the Back,
        /// the sheet is added, and the pushed side becomes the new pending side.
        /// </summary>
        private void LoadThird()
        {
            if (fullSditeSide != null)
            {
                InsertSheetSide(fullSditeSide);
                fullSditeSide = null;

                InsertSheet(loadingSheet);
                loadingSheet = null;
            }

            if (prevPrintSide != null)
            {
                LoadSideSheet(prevPrintSide);
                prevPrintSide = null;
            }
        }

        private void LoadSideSheet(IPrintSide prevSheetSide)
        {
            fullSditeSide =full();
            // Stores the side's position in the source collection so the sheet side can be traced
            // back to it.
            fullSditeSide.SheetSideIndex = sides.Sides.IndexOf(prevSheetSide);
            fullSditeSide.Types.Add(DocumentPartType.Normal);
        }

        /// <summary>
        /// The pending side joins the current sheet without closing it, so the next side can take
        /// its other face.
        /// </summary>
        private void LoadFirst()
        {
            if (fullSditeSide != null)
            {
                InsertSheetSide(fullSditeSide);
                fullSditeSide = null;
            }
            if (prevPrintSide != null)
            {
                LoadSideSheet(prevPrintSide);
                prevPrintSide = null;
            }
        }

        /// <summary>
        /// Does nothing outside finalization; during it, a recorded request adds a whole blank
        /// sheet after flushing pending sides and restarts the classifier.
        /// </summary>
        private void HandleInsertBlankPageSetting()
        {
            if (finalizing)
            {
                if (needBlankSheet)
                {
                    InsertLoading();

                    SheetSide front, back;
                    Sheet nextSheet;

                    front = emp();
                    back = emp();
                    nextSheet = empty();

                    front.Types.Add(DocumentPartType.Blank);
                    back.Types.Add(DocumentPartType.Blank);
                    nextSheet.Types.Add(DocumentPartType.Blank);

                    nextSheet.Front = front;
                    nextSheet.Back = back;

                    InsertSheet(nextSheet);

                    needBlankSheet = false;

                    pageClassifier.Reset();

                    if (prevPrintSide != null)
                    {
                        // get next activity
                        eprintLocation = pageClassifier.GetNextLogicalPageLocation(prevPrintSide.Settings);
                    }
                }

                // Records a blank-page request for the next call and clears the flag on the
                // settings object so the same face cannot request again.
                IPageLevelSettings ps = pageLevelSettingsContainer.GetPageLevelSettings(faceIndex);
                if (ps != null
                    && ps.PerPageSettings.BlankPage)
                {
                    // consolidate so we don't end up with all blank sheets.
                    needBlankSheet = true;
                    ps.PerPageSettings.BlankPage = false;
                }

            }
        }

        /// <summary>
        /// Example: both faces enabled, same ElementNumber, both Duplex, same tray and a pending
        /// side give NextSheetSide; a tray difference or any other mismatch gives NextSheet; when
        /// exactly one face is enabled and the other has no settings, the classifier is reset and
        /// asked again; otherwise the placement is left unchanged.
        /// </summary>
        private void ProcessDuplexSetting()
        {
            IPageLevelSettings current = pageLevelSettingsContainer.GetPageLevelSettings(faceIndex);
            IPageLevelSettings previous = pageLevelSettingsContainer.GetPageLevelSettings(faceIndex - 1);


            // both needed
            if (current != null
                && current.PerPageSettings.IsAnyPerPageSettingEnabled
                && previous != null
                && previous.PerPageSettings.IsAnyPerPageSettingEnabled)
            {
                // Trays match only when both faces agree on having a tray setting and on the tray
                // itself.
                bool trayMatch = ((current.PerPageSettings.HasTraySetting == previous.PerPageSettings.HasTraySetting)
                    && (current.PerPageSettings.InputTray == previous.PerPageSettings.InputTray));

                if (current.PerPageSettings.ElementNumber == previous.PerPageSettings.ElementNumber)
                {
                    if (current.PerPageSettings.HasDuplexSetting
                        && previous.PerPageSettings.HasDuplexSetting)
                    {

                        if ((current.PerPageSettings.DuplexType == EDuplexOption.Duplex)
                            && (previous.PerPageSettings.DuplexType == EDuplexOption.Duplex))
                        {
                            if (trayMatch)
                            {
                                if (fullSditeSide != null)
                                {
                                    // continuation sheet side available
                                    eprintLocation = EPageLocation.NextSheetSide;
                                    return;
                                }
                                else
                                {
                                    // treat new sheet normally
                                    eprintLocation = EPageLocation.NextSheet;
                                    return;
                                }
                            }
                            else
                            {
                                // duplex printing with different trays are to be handled as different sheet sides.
                                eprintLocation = EPageLocation.NextSheet;
                                return;
                            }
                        }
                    }
                }

                // if we get this far, it's not a two sided rule.
                eprintLocation = EPageLocation.NextSheet;
                return;
            }
            else if (((previous != null
                        && previous.PerPageSettings.IsAnyPerPageSettingEnabled)
                    && (current == null
                        || current.PerPageSettings.IsAnyPerPageSettingEnabled))
                    || (current != null
                        && current.PerPageSettings.IsAnyPerPageSettingEnabled
                        && (previous == null
                            || previous.PerPageSettings.IsAnyPerPageSettingEnabled)))
            {
                // disable rule since the status of page level settings
                // becomes unstable.
                pageClassifier.Reset();

                if (prevPrintSide != null)
                {
                    // get next logical page location based on reset internal status
                    eprintLocation = pageClassifier.GetNextLogicalPageLocation(prevPrintSide.Settings);
                }
            }
        }

        /// <summary>
        /// When the current face has chapter settings, the classifier is reset and asked again,
        /// replacing whatever duplex processing chose.
        /// </summary>
        private void ProcessChapterSetting()
        {
            IPageLevelSettings ps = null;

            // get the prhint settings for the current index
            ps=  pageLevelSettingsContainer.GetPageLevelSettings(faceIndex);

            if (ps != null
                && ps.Chapter.IsEnabled)
            {
                // disable special rule because chapter position is now known.
                pageClassifier.Reset();

                // check for next chapter location.
                eprintLocation = pageClassifier.GetNextLogicalPageLocation(prevPrintSide.Settings);
            }
        }
    }
}
