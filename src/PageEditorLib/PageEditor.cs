using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using PageEditorLib.PageEditorWarnings;
using PageEditorPrintSettingLib;
using WELTAREL.XpsDocument;

namespace PageEditorLib
{
    /// <summary>
    /// The page editor of one job. It holds the job's logical pages (every fixed page of the
    /// package, deleted ones included, in package order) in a badged document, and lays them out
    /// onto sheet sides in a paginated document. Pages are only ever appended to the badged
    /// document; a deleted page stays in it, marked deleted in the package. A pagination follows
    /// the package while it is being written (a job still spooling): it is fed each page as the
    /// page arrives and ends when the write session closes.
    /// </summary>
    public class PageEditor : IPageEditor, IBadgedDocumentAsyncEvents
    {
        private GetXpsPackageReaderDelegate mGetReader;
        private IPageEditorXpsPackageBridge mXpsPackageBridge;
        private PrintSettingsFactory mPrintSettingsFactory;
        private PageEditorBadgedDocument mBadgedDocument;
        private PageEditorPaginatedDocument mPaginatedDocument;
        private PageEditorWarningManager mWarningManager;
        /// <summary>
        /// Updating until the first pagination has ended.
        /// </summary>
        private PageEditorStatus mStatus = PageEditorStatus.Updating;
        private object mPaginationLock = new object();
        private Collection<Uri> mSelectedPagesCollection = new Collection<Uri>();
        private Uri mPageSelectionCursor;
        private double mScrollPosition;
        private int mCurrentDisplayedLogicalPageNumber;
        /// <summary>
        /// True from Repaginate until the paginator has laid out the last page.
        /// </summary>
        private bool mPaginating;
        /// <summary>
        /// The reader the running pagination follows the package with until the package holds
        /// all pages; null otherwise.
        /// </summary>
        private IXpsPackageReader mFollowedReader;
        /// <summary>
        /// The pages fed to the running pagination.
        /// </summary>
        private List<Uri> mFedPageUris = new List<Uri>();

        public event PaginationFinishedDelegate PaginationFinished;
        public event DocumentSourceChangedHandler DocumentSourceChanged;
        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        public event EventHandler CurrentDisplayedLogicalPageNumberChanged;
        public event EventHandler CurrentDisplayedLogicalPageNumberChangedAttempted;
        public event PageEditorBadgedDocumentNewPageEventDelegate PageEditorBadgedDocumentNewPageEvent;
        public event PageEditorBadgedDocumentDocumentCompleteEvent PageEditorBadgedDocumentDocumentComplete;

        /// <summary>
        /// Creates the page editor over a job's package. Nothing is read until Repaginate.
        /// </summary>
        /// <param name="getReader">Opens a reader on the job's package.</param>
        /// <param name="getWriter">Opens a writer on the job's package.</param>
        public PageEditor(GetXpsPackageReaderDelegate getReader, GetXpsPackageWriterDelegate getWriter)
        {
            mGetReader = getReader;
            mXpsPackageBridge = new PageEditorXpsPackageBridge(getReader, getWriter);
            mPrintSettingsFactory = new PrintSettingsFactory();
            mBadgedDocument = new PageEditorBadgedDocument(mXpsPackageBridge, mPrintSettingsFactory);
            mPaginatedDocument = new PageEditorPaginatedDocument(mBadgedDocument);
            mWarningManager = new PageEditorWarningManager();
        }

        #region Print Ticket Methods

        public void SetJobSettings(XmlDocument pt)
        {
            if (pt == null)
            {
                throw new ArgumentNullException("pt");
            }
            mXpsPackageBridge.SetJobPrintTicket(pt);
        }

        public XmlDocument GetJobPrintTicket()
        {
            return mXpsPackageBridge.GetJobPrintTicket();
        }

        #endregion

        #region Pagination Related

        public IPageEditorPaginatedDocument PaginatedDocument
        {
            get { return mPaginatedDocument; }
        }

        public PageEditorBadgedDocument BadgedDocument
        {
            get { return mBadgedDocument; }
        }

        public PageEditorStatus Status
        {
            get { return mStatus; }
        }

        /// <summary>
        /// Repaginates and then tells that the document source changed, so the preview is built
        /// again.
        /// </summary>
        public void Refresh()
        {
            Repaginate();
            TriggerDocumentSourceChangedEvent();
        }

        /// <summary>
        /// Lays all pages out again with a new paginator (a paginator keeps its counters from run
        /// to run), fed with the package's pages, those new to the badged document appended to
        /// it. The pagination runs in the background: the status is Updating until it has laid
        /// out the last page, after the package's write session (if any) has closed, and Ready
        /// afterwards. While a pagination runs, it already takes every page, so a call then does
        /// nothing.
        /// </summary>
        public void Repaginate()
        {
            lock (mPaginationLock)
            {
                if (mPaginating)
                {
                    return;
                }
                mPaginating = true;
                SetStatus(PageEditorStatus.Updating);
                mFollowedReader = mGetReader();
                if (mBadgedDocument.Uri == null)
                {
                    mBadgedDocument.Uri = mFollowedReader.GetFixedDocumentSequenceUri();
                }
                mFedPageUris.Clear();
                PageEditorPaginatedDocument paginatedDocument = mPaginatedDocument;
                PageEditorPaginator paginator = new PageEditorPaginator(mBadgedDocument, mPrintSettingsFactory, this);
                paginator.PaginationFinished += OnPaginationFinished;
                paginator.Paginate(ref paginatedDocument, mBadgedDocument.Uri);
                mFollowedReader.XpsPackageNewPageEvent += OnXpsPackageNewPage;
                mFollowedReader.XpsPackageCloseWriterEvent += OnXpsPackageCloseWriter;
                foreach (Uri pageUri in mFollowedReader.GetFixedPageUriList(true))
                {
                    FeedPage(pageUri);
                }
                if (!mFollowedReader.IsWriteSessionExist)
                {
                    CompleteDocument();
                }
            }
        }

        public void TriggerDocumentSourceChangedEvent()
        {
            if (DocumentSourceChanged != null)
            {
                DocumentSourceChanged();
            }
        }

        /// <summary>
        /// Hands the page to the running pagination once, appending it to the badged document if
        /// it is new there.
        /// </summary>
        private void FeedPage(Uri pageUri)
        {
            if (mFedPageUris.Contains(pageUri))
            {
                return;
            }
            mFedPageUris.Add(pageUri);
            PageEditorBadgedPage badgedPage = mBadgedDocument.GetPage(pageUri);
            if (badgedPage == null)
            {
                PageEditorPage page = new PageEditorPage(mXpsPackageBridge, pageUri, mBadgedDocument.PageLevelSettings, mGetReader);
                badgedPage = new PageEditorBadgedPage(mBadgedDocument.PageLevelSettings, mPrintSettingsFactory, page);
                mBadgedDocument.Pages.Add(badgedPage);
            }
            if (PageEditorBadgedDocumentNewPageEvent != null)
            {
                PageEditorBadgedDocumentNewPageEventArgs args = new PageEditorBadgedDocumentNewPageEventArgs();
                args.NewPage = badgedPage;
                args.Index = mBadgedDocument.Pages.IndexOf(badgedPage);
                PageEditorBadgedDocumentNewPageEvent(args);
            }
        }

        /// <summary>
        /// The package holds all pages: the pagination lays out the last ones and ends.
        /// </summary>
        private void CompleteDocument()
        {
            mFollowedReader.XpsPackageNewPageEvent -= OnXpsPackageNewPage;
            mFollowedReader.XpsPackageCloseWriterEvent -= OnXpsPackageCloseWriter;
            mFollowedReader.CloseReader();
            mFollowedReader = null;
            if (PageEditorBadgedDocumentDocumentComplete != null)
            {
                PageEditorBadgedDocumentDocumentComplete();
            }
        }

        private void OnXpsPackageNewPage(object sender, XpsPackageNewPageEventArgs e)
        {
            lock (mPaginationLock)
            {
                if (mFollowedReader != null)
                {
                    FeedPage(e.FixedPageUri);
                }
            }
        }

        private void OnXpsPackageCloseWriter(object sender, XpsPackageCloseWriterEventArgs e)
        {
            lock (mPaginationLock)
            {
                if (mFollowedReader != null)
                {
                    CompleteDocument();
                }
            }
        }

        /// <summary>
        /// Raised by the paginator on its worker once the last page is laid out.
        /// </summary>
        private void OnPaginationFinished()
        {
            if (PaginationFinished != null)
            {
                PaginationFinished();
            }
            lock (mPaginationLock)
            {
                mPaginating = false;
                SetStatus(PageEditorStatus.Ready);
            }
        }

        private void SetStatus(PageEditorStatus newStatus)
        {
            if (newStatus != mStatus)
            {
                StatusChangedEventArgs args = new StatusChangedEventArgs();
                args.PreviousStatus = mStatus;
                args.NewStatus = newStatus;
                mStatus = newStatus;
                if (StatusChanged != null)
                {
                    StatusChanged(this, args);
                }
            }
        }

        #endregion

        #region GetLogicalSideNumbers

        /// <summary>
        /// Lays out only the given pages, each as a page that is not deleted, and gives the
        /// logical sheet side number each of them gets in that layout (-1 for a page not found).
        /// </summary>
        public void GetLogicalSideNumbers(List<Uri> pagesToPaginate, List<int> sideNumbers)
        {
            PageEditorPaginatedDocument paginatedDocument = new PageEditorPaginatedDocument(mBadgedDocument);
            PageEditorPaginator paginator = new PageEditorPaginator(mBadgedDocument, mPrintSettingsFactory);
            paginator.Paginate(ref paginatedDocument, pagesToPaginate);
            foreach (Uri pageUri in pagesToPaginate)
            {
                sideNumbers.Add(paginatedDocument.GetSheetSideLogicalNumber(pageUri));
            }
        }

        #endregion GetLogicalSideNumbers

        #region Warning Related Funtionality

        public IPageEditorWarningManager WarningsManager
        {
            get { return mWarningManager; }
        }

        public IPageEditorWarningContainer WarningsContainer
        {
            get { return mWarningManager; }
        }

        #endregion

        #region Page Conversion

        /// <summary>
        /// The pipeline sees the pages that are not deleted, so a page's pipeline index is the
        /// number of pages before it that are not deleted. A deleted page, or one the editor does
        /// not hold yet, gives -1.
        /// </summary>
        public int ConvertLogicalPageIndexToVirtualPipelinePageIndex(int logicalPageIndex)
        {
            if (logicalPageIndex < 0 || logicalPageIndex >= mBadgedDocument.Pages.Count || mBadgedDocument.Pages[logicalPageIndex].Deleted)
            {
                return -1;
            }
            int pipelinePageIndex = 0;
            for (int i = 0; i < logicalPageIndex; i++)
            {
                if (!mBadgedDocument.Pages[i].Deleted)
                {
                    pipelinePageIndex++;
                }
            }
            return pipelinePageIndex;
        }

        /// <summary>
        /// Gives the logical page index of the page at the pipeline index, or an empty list when
        /// there is none.
        /// </summary>
        public List<int> ConvertVirtualPipelinePageIndexToLogicalPageIndex(int virtualPipelinePageIndex)
        {
            List<int> logicalPageIndexes = new List<int>();
            int pipelinePageIndex = 0;
            for (int i = 0; i < mBadgedDocument.Pages.Count; i++)
            {
                if (!mBadgedDocument.Pages[i].Deleted)
                {
                    if (pipelinePageIndex == virtualPipelinePageIndex)
                    {
                        logicalPageIndexes.Add(i);
                        break;
                    }
                    pipelinePageIndex++;
                }
            }
            return logicalPageIndexes;
        }

        #endregion

        #region Navigation Related

        /// <summary>
        /// Setting another page raises CurrentDisplayedLogicalPageNumberChanged; setting the page
        /// already displayed raises CurrentDisplayedLogicalPageNumberChangedAttempted.
        /// </summary>
        public int CurrentDisplayedLogicalPageNumber
        {
            get
            {
                return mCurrentDisplayedLogicalPageNumber;
            }
            set
            {
                if (value != mCurrentDisplayedLogicalPageNumber)
                {
                    mCurrentDisplayedLogicalPageNumber = value;
                    if (CurrentDisplayedLogicalPageNumberChanged != null)
                    {
                        CurrentDisplayedLogicalPageNumberChanged(this, EventArgs.Empty);
                    }
                }
                else if (CurrentDisplayedLogicalPageNumberChangedAttempted != null)
                {
                    CurrentDisplayedLogicalPageNumberChangedAttempted(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region IPageEditorPageSelectionInfo Members

        public Collection<Uri> SelectedPagesCollection
        {
            get { return mSelectedPagesCollection; }
        }

        /// <summary>
        /// Null until a page is selected.
        /// </summary>
        public Uri PageSelectionCursor
        {
            get { return mPageSelectionCursor; }
            set { mPageSelectionCursor = value; }
        }

        public double ScrollPosition
        {
            get { return mScrollPosition; }
            set { mScrollPosition = value; }
        }

        #endregion

        /// <summary>
        /// Ends a pagination that still follows the package, releasing its reader.
        /// </summary>
        public void Dispose()
        {
            lock (mPaginationLock)
            {
                if (mFollowedReader != null)
                {
                    CompleteDocument();
                }
            }
        }
    }
}
