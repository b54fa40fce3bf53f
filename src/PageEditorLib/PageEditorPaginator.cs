using System;
using System.Collections.Generic;
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using WELTAREL.PrintPreviewApp.JobStore;
using WELTAREL.XpsDocument;
using System.Printing;
using System.Windows.Xps;
using WELTAREL.PrintPreviewApp.Model;
using PageEditorAdapters;


namespace PageEditorLib
{
    /// <summary>
    /// PageEditorPaginator lays out the pages of a PageEditorBadgedDocument onto
    /// sheet sides and sheets, either synchronously or asynchronously as pages arrive.
    /// </summary>
    public class PageEditorPaginator
    {
        /// <summary>
        ///  A Nickname used for looking up the PrintSettingIds that we need
        ///  to write badges for during the pagination.
        /// </summary>
        private Dictionary<string, PrintSettingId> mDynamicPrintSettingsWithPageLevelOption;
        /// <summary>
        ///  Badged Document of which the print setting displayed.
        /// </summary>
        private PageEditorBadgedDocument mBadgedDoc;
        /// <summary>
        ///  Paginated Document results of pagination.
        /// </summary>
        private PageEditorPaginatedDocument mPagedDoc;
        /// <summary>
        ///  The PageEditorSharedDataLib.IPrintSettingsFactory instance the PageEditorViewModel has created.
        /// </summary>
        private IPrintSettingsFactory mPagePrintSettingFactory;



        /// <summary>
        ///  Uri of the page the previous pagination stopped at.
        /// </summary>
        private Uri mPreviousPageUri;
        /// <summary>
        ///  The page classifier that is managining classifying pages as them come on an off of the
        ///  paginator during pagination.
        /// </summary>
        private PageEditorPageClassifier mPageClassifier;

        /// <summary>
        ///  Sheet that is currently being filled.
        /// </summary>
        private Sheet2 mPaginatedFrontBackSheet;
        /// <summary>
        ///  Sheet side that is currently being filled.
        /// </summary>
        private SheetSide2 mPaginatedFrontBackSheetSide;
        /// <summary>
        /// One-based counters: the first paginated page gets number 1, because they start at zero
        /// and are incremented before use.
        /// </summary>
        private int mLogicalPageNumber;
        private int mSheetSideNumber;
        private int mLogicalSheetSideNumber;
        /// <summary>
        ///  The page that is being paginated.
        /// </summary>
        private PageEditorBadgedPage mPreviousPage;
        private bool bIsLastPage;
        private bool bPaginationStarted;
        private bool bAlreadyHandledLast;
        private bool mBlankPageNeedfulThisPagination;
        private Collection<int> mPagesToPaginate;
        private EPageEditorPageLocation mLogicalPageLocation = EPageEditorPageLocation.NextSheet;
        private bool bIsIncremental;
        /// <summary>
        ///  Time in milliseconds the asynchronous pagination waits for new pages.
        /// </summary>
        private int nWaitForldleTimeout = 300000;
        private bool isAsync;
        private bool bWaitForPageQueue = true;
        private ManualResetEvent mSignal;
        private WaitHandle[] mPaginationSignals;
        private Queue<PageEditorBadgedPage> mPageQueue;
        private ReaderWriterLock mPageQueueLock;
        private System.ComponentModel.BackgroundWorker paginatorAsyncWork;
        private IBadgedDocumentAsyncEvents mBadgedDocAsyncEvents;

		public event PageEditorPaginatorPaginationFinishedDelegate PaginationFinished;

        /// <summary>
        ///  This public constructor creates a paginator for the given document.
        /// </summary>
        /// <param name="badgedDoc">Document of which pagination to be done</param>
        /// <param name="printSettingsFactory">Print Setting Factory that need to be updated during the pagination</param>
        public PageEditorPaginator(PageEditorBadgedDocument badgedDoc
                                  , IPrintSettingsFactory printSettingsFactory)
        {
            if (badgedDoc != null
            &&  printSettingsFactory != null)
            {
                mDynamicPrintSettingsWithPageLevelOption = printSettingsFactory.GetPageLevelSettingIds();
                mPagePrintSettingFactory = printSettingsFactory;
                mBadgedDoc = badgedDoc;

                // reset page classifier!
                mPageClassifier = new PageEditorPageClassifier();
                mPageClassifier.Reset();
                this.mPagesToPaginate = new Collection<int>();
            }
            else
            {
                throw new System.Exception("Error bad/null arguements for PageEditorPaginator");
            }
        }

        /// <summary>
        ///  This constructor creates a paginator that paginates the pages asynchronously
        ///  as they are added to the document.
        /// </summary>
        /// <param name="badgedDoc">Document of which pagination to be done</param>
        /// <param name="printSettingsFactory">Print Setting Factory that need to be updated during the pagination</param>
        /// <param name="asyncEvents">Events raised when pages arrive and when the document is complete</param>
        public PageEditorPaginator(PageEditorBadgedDocument badgedDoc
                                  , IPrintSettingsFactory printSettingsFactory
                                  , IBadgedDocumentAsyncEvents asyncEvents)
            : this(badgedDoc, printSettingsFactory)
        {
            mPageQueue = new Queue<PageEditorBadgedPage>();
            mPageQueueLock = new ReaderWriterLock();
            isAsync = true;
            // In async mode this flag turns into "document complete"; the worker drains the queue
            // and stops only once it is true.
            bWaitForPageQueue = false;
            mSignal = new ManualResetEvent(false);
            mSignal.Reset();
            mPaginationSignals = new WaitHandle[1];
            mPaginationSignals[0] = mSignal;
            mBadgedDocAsyncEvents = asyncEvents;
            // Pages arriving from the document are queued; pagination runs on a background worker
            // started by Paginate.
            mBadgedDocAsyncEvents.PageEditorBadgedDocumentNewPageEvent += new PageEditorBadgedDocumentNewPageEventDelegate(NewPageEventHandler);
            mBadgedDocAsyncEvents.PageEditorBadgedDocumentDocumentComplete += new PageEditorBadgedDocumentDocumentCompleteEvent(DocumentCompleteEventHandler);
        }


        /// <summary>
        ///  Execute a pagination of the mbadgedDoc document.
        /// </summary>
        /// <param name="paginatedDoc"></param>
        /// <param name="pagesToPaginate"></param>
        public void Paginate(ref PageEditorPaginatedDocument paginatedDoc, List<Uri> pagesToPaginate)
        {
            mPagedDoc = paginatedDoc;
            // Each run rebuilds the sheets from scratch, from the first sheet on.
            mPagedDoc.Sheets.Clear();
            resetPaginationState();

            // Marks the run as incremental, which keeps deleted pages going through the classifier
            // like other pages.
            bIsIncremental = true;
            for (int index = 0; index < pagesToPaginate.Count; index++)
            {
                //If we are doing an incremental pagination then make sure we know our last page.
                if (index == pagesToPaginate.Count - 1)
                    bIsLastPage = true;

                //For each page create a page instance that we can insert badges into.
                updateDocumentWithBadges(mBadgedDoc.GetPage(pagesToPaginate[index]));
            }
			if( PaginationFinished != null)
			{
				PaginationFinished();
			}
        }

        
        /// <summary>
        /// In async mode this returns at once and the sheets fill on a worker thread; otherwise
        /// pages are laid out from the last stop position to the end.
        /// </summary>
        public void Paginate(ref PageEditorPaginatedDocument paginatedDoc, Uri pageStartUri)
        {
            mPagedDoc = paginatedDoc;
            mPagedDoc.Sheets.Clear();
            resetPaginationState();
            if (isAsync)
            {
                this.paginatorAsyncWork = new System.ComponentModel.BackgroundWorker();
                this.paginatorAsyncWork.DoWork += new DoWorkEventHandler(
                  this.paginatorAsyncWork_DoWork);
                this.paginatorAsyncWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                  this.paginatorAsyncWork_RunWorkerCompleted);
                this.paginatorAsyncWork.RunWorkerAsync();
                return;
            }

            // init index = 0 as a margin value, when the checking below will return the correct information
            int index = 0;

            // if the page uri is not the same as the given page uri, try to search the index base on the page uri
            if (mPreviousPageUri == null || mPreviousPageUri == mBadgedDoc.Uri)
            {
                index = 0;
            }
            else
            {
                // Resumes from the page the previous run stopped at; a page that is no longer in
                // the document gives -1 and the exception below.
                index = mBadgedDoc.GetPageIndex(mPreviousPageUri);
            }

            // if the page uri is invalid, then throw exception
            if (index != PageEditorBadgedDocument.PAGE_URI_INDEX_NOT_FOUND)
            {
                for (int i = index; i < mBadgedDoc.Pages.Count; i++)
                {
                    // The page at Count - 1 is the last one, e.g. with 3 pages index 2 triggers
                    // the closing of incomplete sheets.
                    if (i + 1 == mBadgedDoc.Pages.Count)
                        bIsLastPage = true;
                    //For each page create a page instance that we can insert badges into.
                    updateDocumentWithBadges(mBadgedDoc.Pages[i]);
                }
            }
            else
            {
                throw new System.Exception("PageEditorPaginator::Paginate\r\nError : Given Page Uri is invalid");
            }
			if( PaginationFinished != null)
			{
				PaginationFinished();
			}
        }

        /// <summary>
        ///  Clears what an earlier run left: the classifier, the open sheet and sheet side, the
        ///  counters and the last-page flags.
        /// </summary>
        private void resetPaginationState()
        {
            mPageClassifier.Reset();
            mPaginatedFrontBackSheet = null;
            mPaginatedFrontBackSheetSide = null;
            mPreviousPage = null;
            mLogicalPageNumber = 0;
            mSheetSideNumber = 0;
            mLogicalSheetSideNumber = 0;
            bIsLastPage = false;
            bPaginationStarted = false;
            bAlreadyHandledLast = false;
            mBlankPageNeedfulThisPagination = false;
            mLogicalPageLocation = EPageEditorPageLocation.NextSheet;
        }

        /// <summary>
        ///  This method creates a instance of Sheet2.
        /// </summary>
        /// <returns>An instance of Sheet2</returns>
        private Sheet2 createNewPaginatedSheet()
        {
            return new Sheet2();
        }

        /// <summary>
        /// This method creates a instance of SheetSide2
        /// </summary>
        /// <returns>An instance of SheetSide2</returns>
        private SheetSide2 createNewPaginatedSheetSidePage()
        {
            return new SheetSide2();
        }

        /// <summary>
        ///  This method creates a pagination page with the logical page number
        ///  for a visible page element.
        /// </summary>
        /// <param name="page">Instance that contains the logical printing details of the page.</param>
        /// <returns>An instance of PageEditorPageAdapter</returns>
        private PageEditorPageAdapter createPaginatedPage(PageEditorBadgedPage page)
        {
            PageEditorPageAdapter paginatedPage = new PageEditorPageAdapter(page);
            paginatedPage.Types.Add(PageEditorDocumentPartType.Normal);

            mLogicalPageNumber++;
            paginatedPage.LogicalPageNumber = mLogicalPageNumber;
            paginatedPage.SheetSideLogicalNumber = mLogicalSheetSideNumber;

            return paginatedPage;
        }


        /// <summary>
        ///  This method creates a blank sheet side instance holding a blank page.
        /// </summary>
        /// <returns>SheetSide2 which is blank</returns>
        private SheetSide2 createBlankSheetSidePage()
        {
            SheetSide2 frontPaginatedBackPartSheet = new SheetSide2();
            PageEditorBlankSheetSidePage paginatedPageBlankPage = new PageEditorBlankSheetSidePage();

            frontPaginatedBackPartSheet.Types.Add(PageEditorDocumentPartType.Blank);
            frontPaginatedBackPartSheet.Pages.Add(paginatedPageBlankPage);
            return frontPaginatedBackPartSheet;
        }

        /// <summary>
        ///  This method handles adding blank or incomplete pages to
        ///  incomplete sheets during pagination.
        /// </summary>
        private void handleIncompleteSheets()
        {
            // A sheet with both sides filled is added to the document before the pending side is
            // placed on a new one.
            if (mPaginatedFrontBackSheet != null
            &&  mPaginatedFrontBackSheet.Front != null
            &&  mPaginatedFrontBackSheet.Back != null)
            {
                flipBack(mPaginatedFrontBackSheet);
                mPaginatedFrontBackSheet = null;
            }
            if (mPaginatedFrontBackSheetSide != null)
            {
                mPaginatedFrontBackSheetSide.SheetSideNumber = mSheetSideNumber;
                mSheetSideNumber++;
                addPageToSheetPage(mPaginatedFrontBackSheetSide);
                mPaginatedFrontBackSheetSide = null;

                // After the pending side is placed the sheet is completed with blanks; with no
                // pending side an open half-filled sheet is left as it is.
                flipBack(mPaginatedFrontBackSheet);
                mPaginatedFrontBackSheet = null;
            }
        }

        /// <summary>
        ///  This method fills the empty sides of the sheet with blank sides
        ///  and adds the sheet to the paginated document.
        /// </summary>
        private void flipBack(Sheet2 sheet)
        {
            // Every added sheet has both sides set; each blank side still takes the next sheet
            // side number.
            if (sheet.Front == null)
            {
                SheetSide2 blank = createBlankSheetSidePage();
                blank.SheetSideNumber = mSheetSideNumber;
                mSheetSideNumber++;
                sheet.Front = blank;
            }
            if (sheet.Back == null)
            {
                SheetSide2 blank = createBlankSheetSidePage();
                blank.SheetSideNumber = mSheetSideNumber;
                mSheetSideNumber++;
                sheet.Back = blank;
            }
            mPagedDoc.Sheets.Add(sheet);
        }

        /// <summary>
        ///  This method adds a sheet side to the current sheet during pagination.
        /// </summary>
        /// <param name="sheetSide">Sheet side to add to the sheet.</param>
        private void addPageToSheetPage(SheetSide2 sheetSide)
        {
            // if mPaginatedFrontBackSheet is null
            if (mPaginatedFrontBackSheet == null)
            {
                mPaginatedFrontBackSheet = createNewPaginatedSheet();
            }
            

            // Insert sheetSide to the mPaginatedFrontBackSheet instance
            // Find the appropriate slot and fit the sheetSide in
            if (mPaginatedFrontBackSheet.Front == null)
            {
                mPaginatedFrontBackSheet.Front = sheetSide;
            }
            else if (mPaginatedFrontBackSheet.Back == null)
            {
                mPaginatedFrontBackSheet.Back = sheetSide;
            }
            else
            {
                // A sheet holds at most two sides; callers must flip back a full sheet before
                // adding another side.
                throw new System.Exception("PageEditorPaginator::addPageToSheetPage\r\nError : no more place in a sheet -> OVERFLOW");
            }
        }

        /// <summary>
        ///  This method adds a page to a sheet side during pagination.
        /// </summary>
        /// <param name="pageContainer">Page to add to the sheet side.</param>
        private void addPageToSheetSidePage(PageEditorPageAdapter pageContainer)
        {
            // if the current sheet side is null, then create new SheetSide2
            if (mPaginatedFrontBackSheetSide == null)
            {
                mPaginatedFrontBackSheetSide = createNewPaginatedSheetSidePage();
                mPaginatedFrontBackSheetSide.Types.Add(PageEditorDocumentPartType.Normal);
            }

            mPaginatedFrontBackSheetSide.Pages.Add(pageContainer);
            // The side takes the logical side number of the latest page added to it.
            mPaginatedFrontBackSheetSide.SheetSideLogicalNumber = mLogicalSheetSideNumber;
        }

        /// <summary>
        /// Each page received from the document is classified to decide whether it
        /// goes on the same sheet side, the next sheet side or the next sheet.
        /// After the last page the incomplete sheets are completed.
        /// </summary>
        /// <param name="page">Page get from the document</param>
        private void updateDocumentWithBadges(PageEditorBadgedPage page)
        {
            mPreviousPage = page;

            markPaginationStarted();

            // update page if a new page has appeared in document
            updateIfNewPage();

            if (bIsLastPage == true)
            {
                // handle the last page
                handleLastPage();
            }
        }

        private void markPaginationStarted()
        {
            if (bPaginationStarted == false)
            {
                bPaginationStarted = true;
            }
        }

        /// <summary>
        ///  This method checks to see if the page stored in mPreviousPage has been 
        ///  added to the sheets.
        /// </summary>
        private void updateIfNewPage()
        {
            if (mPreviousPage != null)
            {
                // a deleted page of a non incremental pagination is added to the
                // current sheet side as it is
                if (bIsIncremental == false
                && mPreviousPage.Deleted == true)
                {
                    addPageToSheetSidePage(createPaginatedPage(mPreviousPage));
                    mPreviousPage = null;
                    return;
                }

                if (mPreviousPage != null)
                {
                    // The classifier compares this page's ticket with what it has seen so far to
                    // decide whether it joins the current side, starts a new side, or starts a new
                    // sheet.
                    mLogicalPageLocation = mPageClassifier.GetNextLogicalPageLocation(((PageEditorBadgedPage)mPreviousPage).GetPrintTicket().PrintTicket);

                    if (mLogicalPageLocation == EPageEditorPageLocation.NextSheetSide ||
                        mLogicalPageLocation == EPageEditorPageLocation.NextSheet) 

                    {
                        // Both a new side and a new sheet open a new logical sheet side, so pages
                        // placed after get the incremented number.
                        mLogicalSheetSideNumber++;
                    }

                    if (mPreviousPage != null)
                    {
                        if (mLogicalPageLocation == EPageEditorPageLocation.NextSheet)
                        {
                            performSheetSwitchActions();
                        }
                        else if (mLogicalPageLocation == EPageEditorPageLocation.NextSheetSide)
                        {
                            performSheetSideSwitchActions();
                        }
                        else if (mLogicalPageLocation == EPageEditorPageLocation.SameSheetSide)
                        {
                            performSameSheetActions();
                        }
                    }
                }
            }
        }

        private void handleLastPage()
        {
            // Guarded so closing the sheets happens once per run.
            if (bAlreadyHandledLast == false)
            {
                mBlankPageNeedfulThisPagination = true;
                mLogicalPageLocation = EPageEditorPageLocation.NextSheet;
                handleIncompleteSheets();
                bAlreadyHandledLast = true;
            }
        }

        private void performSheetSideSwitchActions()
        {
            // close the current sheet side and start a new one with the page
            if (mPaginatedFrontBackSheetSide != null)
            {
                mPaginatedFrontBackSheetSide.SheetSideNumber = mSheetSideNumber;
                mSheetSideNumber++;

                if (mPaginatedFrontBackSheetSide != null)
                {
                    addPageToSheetPage(mPaginatedFrontBackSheetSide);
                    mPaginatedFrontBackSheetSide = null;
                }
            }
            if (mPreviousPage != null)
            {
                addPageToSheetSidePage(createPaginatedPage((PageEditorBadgedPage)mPreviousPage));
                mPreviousPage = null;
            }


        }

        /// <summary>
        /// Closes the current sheet side and sheet and starts a new sheet side with the page.
        /// A first sheet side that holds only deleted pages is kept open.
        /// </summary>
        private void performSheetSwitchActions()
        {
            bool onlyDeletedPages = false;
            // With only the first logical side open, a side made solely of deleted pages is not
            // closed, so the next page joins it instead of a separate sheet.
            if (mLogicalSheetSideNumber == 1 && mPaginatedFrontBackSheetSide != null)
            {
                onlyDeletedPages = true;
                foreach (IPageEditorSheetSidePage sheetSidePage in mPaginatedFrontBackSheetSide.Pages)
                {
                    if (sheetSidePage.Deleted == false)
                    {
                        onlyDeletedPages = false;
                        break;
                    }
                }
            }
            if (mPaginatedFrontBackSheetSide != null && onlyDeletedPages == false)
            {
                mPaginatedFrontBackSheetSide.SheetSideNumber = mSheetSideNumber;
                mSheetSideNumber++;
                addPageToSheetPage(mPaginatedFrontBackSheetSide);
                mPaginatedFrontBackSheetSide = null;

                // Starting a new sheet completes the current one with blank sides, e.g. a
                // front-only sheet gets a blank back.
                flipBack(mPaginatedFrontBackSheet);
                mPaginatedFrontBackSheet = null;
            }
            if (mPreviousPage != null)
            {
                addPageToSheetSidePage(createPaginatedPage(mPreviousPage));
                mPreviousPage = null;
            }
        }

        private void performSameSheetActions()
        {
            if (mPreviousPage != null)
            {
                addPageToSheetSidePage(createPaginatedPage((PageEditorBadgedPage)mPreviousPage));
                mPreviousPage = null;
            }
        }



        private PageEditorBadgedPage AtomicDequeueFromPageQueue()
        {
            PageEditorBadgedPage nextUp = null;
            try
            {
                mPageQueueLock.AcquireWriterLock(Timeout.Infinite);
                // Dequeue throws on an empty queue; callers check Count first.
                nextUp = mPageQueue.Dequeue();
            }
            finally
            {
                mPageQueueLock.ReleaseWriterLock();
            }
            return nextUp;
        }

        private void paginatorAsyncWork_DoWork(object sender, DoWorkEventArgs e)
        {
          this.processPagesOnQueue();
        }


        private void paginatorAsyncWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A pagination stopped by an error is ended all the same, so the editor leaves
                // Updating and can paginate again.
                if (PaginationFinished != null)
                {
                    PaginationFinished();
                }
            }
        }

        private void processPagesOnQueue()
        {
            int signalCode = 0;
            while (true)
            {
                // The third argument leaves the synchronization context before waiting; the return
                // is the signalled index or WaitTimeout.
                signalCode = WaitHandle.WaitAny(this.mPaginationSignals, this.nWaitForldleTimeout, true);
                if (signalCode == WaitHandle.WaitTimeout)
                {
                    // Timed out: keep waiting until the document is complete,
                    // then empty the queue and skip out of this method!
                    if (bWaitForPageQueue == false)
                    {
                        // Before the document is complete a timeout is just another idle period,
                        // so waiting goes on indefinitely.
                        continue;
                    }

                    while (mPageQueue.Count > 0)
                    {
                        // Count is read outside the lock; only this worker removes pages, so a
                        // count of 1 means this is the final page of the queue.
                        if (mPageQueue.Count == 1)
                            bIsLastPage = true;
                        updateDocumentWithBadges(AtomicDequeueFromPageQueue());
                    }
					if( PaginationFinished != null)
					{
						PaginationFinished();
					}
                    return;
                }

                // The page queue has been signalled
                mSignal.Reset();
                if (this.bWaitForPageQueue == true)
                {
                    // the document is complete, so paginate the whole queue
                    while (mPageQueue.Count > 0)
                    {
                        if (mPageQueue.Count == 1)
                            bIsLastPage = true;
                        updateDocumentWithBadges(AtomicDequeueFromPageQueue());
                    }
					if( PaginationFinished != null)
					{
						PaginationFinished();
					}
                    return;
                }

                // One page is always left in the queue so the final page can still be marked as
                // last once the document completes.
                if (mPageQueue.Count > 1)
                {
                    updateDocumentWithBadges(AtomicDequeueFromPageQueue());
                }
            }
        }

		public void EndAsyncPagination()
		{
            if ( isAsync ){
                // Acts as if the document-complete event arrived, letting the worker drain the
                // queue and finish.
                DocumentCompleteEventHandler();
            }
		}

        /// <summary>
        /// Helper method used to add a page to the pagination page queue in a thread-safe manner.
        /// </summary>
        /// <param name="page">Page to add to the queue.</param>
        private void AtomicEnqueueToPageQueue(PageEditorBadgedPage page)
        {
            try
            {
                mPageQueueLock.AcquireWriterLock(Timeout.Infinite);
                mPageQueue.Enqueue(page);
            }
            finally
            {
                mPageQueueLock.ReleaseWriterLock();
            }
        }


        /// <summary>
        /// Call back function when new page has arrived
        /// </summary>
        /// <param name="args"></param>
        public void NewPageEventHandler(PageEditorBadgedDocumentNewPageEventArgs args)
        {
            AtomicEnqueueToPageQueue(args.NewPage);

            // Wakes the worker after the page is queued, so it never sees the signal without the
            // page.
            mSignal.Set();
        }

        /// <summary>
        /// Call back function when the complete document has been arrived
        /// </summary>
        public void DocumentCompleteEventHandler()
        {
           	mBadgedDocAsyncEvents.PageEditorBadgedDocumentNewPageEvent -= new PageEditorBadgedDocumentNewPageEventDelegate(NewPageEventHandler);
            mBadgedDocAsyncEvents.PageEditorBadgedDocumentDocumentComplete -= new PageEditorBadgedDocumentDocumentCompleteEvent(DocumentCompleteEventHandler);
            // Signal end of pagination ...
            bWaitForPageQueue = true;
            mSignal.Set();


        }
    }
}
