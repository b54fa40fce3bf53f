/*
 * Presents a badged document's pages as a list of logical page view models, and holds page
 * selection, focus, navigation targets and per-page warnings for them. The constructor builds the
 * list, restores any selection the page editor kept as URIs, and subscribes to page-collection
 * changes and pagination completion. Later changes append view models for new badged pages and
 * refresh the page counts. Selection methods keep three things in step: each page's Selected flag,
 * the local selected-items collection, and the page editor's URI collection and cursor. Setting
 * Warnings detaches any earlier container before attaching the new one, and Dispose unhooks all
 * events and disposes every page.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using System.Runtime.CompilerServices;

using PageEditorLib;
using PageEditorLib.PageEditorWarnings;
using PageEditorViewModels;

#endregion using

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
    /// <summary>
    /// Serves both the view model and the command interfaces from one page list and selection
    /// state, and raises property changes through the hand-written PropertyChanged accessors
    /// further down.
    /// </summary>
    public class PageEditorLogicalPageDocumentViewModel : IPageEditorLogicalPageDocumentViewModel, IPageEditorLogicalPageDocumentCommands, INotifyPropertyChanged, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Warning container attached through the Warnings setter, or null when none is attached.
        /// Its keys are 1-based logical page numbers, so key n maps to m_LogicalDocumentPages[n -
        /// 1].
        /// </summary>
        private IPageEditorWarningContainer                                       m_WarningContainer;

        // document
        private const int                                                         NO_PAGE_INDEX = -1;
        /// <summary>
        /// The page editor keeps the selected page URIs, the cursor URI and the scroll position, so
        /// that this state outlives the short-lived page view models.
        /// </summary>
        private IPageEditorViewModel                                              m_PageEditor;
        private PageEditorBadgedDocument                                          m_BadgedDocument;
        /// <summary>
        /// Handed to every page view model this class creates.
        /// </summary>
        private IPageEditorPaginatedDocument                                      m_PaginatedDocument;
        private ObservableCollection<IPageEditorLogicalPageViewModel>             m_LogicalDocumentPages;
        /// <summary>
        /// Holds the zero-based index of the last badged page turned into a view model, or
        /// NO_PAGE_INDEX before any exist; a page-collection change resumes building at this value
        /// plus one.
        /// </summary>
        private int                                                               m_SelectedPageIndex      = NO_PAGE_INDEX;
        /// <summary>
        /// Taken in writer mode while pages are appended to or cleared from m_LogicalDocumentPages.
        /// </summary>
        private ReaderWriterLock                                                  m_ReaderWriterLock;
        /// <summary>
        /// TotalPages counts only pages not flagged Deleted; OriginalPages counts every view model,
        /// deleted or not.
        /// </summary>
        private int                                                               m_TotalPages;
        private int                                                               m_OriginalPages;

        // selection/focus
        private bool                                                              m_PageSelection          = true;
        /// <summary>
        /// Anchor of the keyboard range selection: AddRemoveNext/PreviousPageToSelectionRange
        /// select from here to the moved cursor. Clicking a page with SelectSinglePage or
        /// SelectDeselectPage resets it.
        /// </summary>
        private IPageEditorLogicalPageViewModel                                   m_PageSelectionRootPage;
        /// <summary>
        /// Page the selection cursor is on. Its URI is mirrored into the page editor so the cursor
        /// can be found again by GetPageWithUri.
        /// </summary>
        private IPageEditorLogicalPageViewModel                                   m_PageSelectionCursor;    
        /// <summary>
        /// Holds every item marked selected through SelectItem, stored as objects; readers test
        /// each item's type before treating it as a page.
        /// </summary>
        private CompositeCollection                                               m_SelectedItems;
        /// <summary>
        /// The one item whose Focused flag SetFocusedItem last set; it is cleared before focus
        /// moves on.
        /// </summary>
        private IFocusable                                                        m_PrevFocusedItem;

        // dynamic page properties
        private IPageEditorLogicalPageViewModel                                   m_DynamicPageToNavigateToProperty;
        /// <summary>
        /// Backs IsVisible; it becomes true once the badged document has more than one page and is
        /// not reset anywhere in this class.
        /// </summary>
        private bool                                                              m_DynamicPageVisibleProperty;
        /// <summary>
        /// Backing delegate for the PropertyChanged add and remove accessors; null while nobody is
        /// subscribed.
        /// </summary>
        private PropertyChangedEventHandler                                       m_PropertyChangedDelegate;

        /// <summary>
        /// Parameterless delegate type used to hand the clearing code to Dispatcher.Invoke in
        /// ClearAllLogicalPages.
        /// </summary>
        private delegate void ClearPagesDelegate();

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// All three arguments must be non-null. Pages are built only when the paginated document
        /// has sheets and the badged document has pages; otherwise the list stays empty and the
        /// counts stay zero until the badged pages change.
        /// </summary>
        public PageEditorLogicalPageDocumentViewModel(PageEditorBadgedDocument badgedDoc,
                                                             IPageEditorPaginatedDocument paginatedDoc,
                                                             IPageEditorViewModel pageEditor)
        {
            if (badgedDoc != null && paginatedDoc != null && pageEditor != null)
            {
                m_PageEditor          = pageEditor;
                m_ReaderWriterLock    = new ReaderWriterLock();
                m_BadgedDocument      = badgedDoc;
                m_PaginatedDocument   = paginatedDoc;
                m_LogicalDocumentPages = new ObservableCollection<IPageEditorLogicalPageViewModel>();

                m_SelectedItems = new CompositeCollection();

                // init document
                if (m_PaginatedDocument.Sheets.Count > 0 && m_BadgedDocument.Pages.Count > 0)
                {
                    if (m_BadgedDocument.Pages.Count > 1)
                    {
                        // A single-page document leaves the view hidden.
                        IsVisible = true;
                    }
                    InitializeLogicalDocumentPages();
                    // Both counts are taken right after the build, so deleted pages already in the
                    // badged document are excluded from TotalPages but counted in OriginalPages.
                    TotalPages = GetNumberOfNonDeletedLogicalPages();
                    OriginalPages = m_LogicalDocumentPages.Count;
                }

                // init selected pages
                InitializeSelectedPages();

                // init event handlers
                m_BadgedDocument.Pages.CollectionChanged += BadgedDocument_Pages_CollectionChanged;
                // Both subscriptions are removed again in Dispose.
                m_PageEditor.PaginationFinished += PaginatedDocument_PaginationFinished;
            }
            else
            {
                // Reached when any argument is null; no field has been set and no event hooked at
                // this point.
                throw new Exception("Received an invalid document in PageEditorLogicalPageDocumentViewModel constructor");
            }
        }

        #endregion Constructors

        #region Initialization

        /// <summary>
        /// Linear search comparing with Uri's equality operator; returns the first page whose Uri
        /// matches, or null when none does.
        /// </summary>
        private IPageEditorLogicalPageViewModel GetPageWithUri(Uri uri)
        {
            IPageEditorLogicalPageViewModel foundPage = null;
            foreach (IPageEditorLogicalPageViewModel page in m_LogicalDocumentPages)
            {
                if (page.Uri == uri)
                {
                    foundPage = page;
                    break;
                }
            }
            return foundPage;
        }

        /// <summary>
        /// Rebuilds the selection from the URIs the page editor kept, then restores the cursor, so
        /// a new view model picks up the previous selection.
        /// </summary>
        private void InitializeSelectedPages()
        {
            if (m_PageEditor.SelectedPagesCollection.Count > 0)
            {
                Uri[] uriArray = new Uri[m_PageEditor.SelectedPagesCollection.Count];
                // The URIs are copied out and the collection cleared before the loop, because
                // SelectDeselectPage adds each page's URI back into this same collection; URIs
                // with no matching page are dropped.
                m_PageEditor.SelectedPagesCollection.CopyTo(uriArray, 0);
                m_PageEditor.SelectedPagesCollection.Clear();
                IPageEditorLogicalPageViewModel page = null;
                foreach (Uri uri in uriArray)
                {
                    page = GetPageWithUri(uri);
                    if (page != null)
                    {
                        SelectDeselectPage(page);
                    }
                }
            }

            if (m_PageEditor.PageSelectionCursor != null)
            {
                IPageEditorLogicalPageViewModel selectedPage = GetPageWithUri(m_PageEditor.PageSelectionCursor);
                if (selectedPage != null)
                {
                    PageSelectionCursor = selectedPage;
                    // The root is only still null here when no saved URI matched a page, since
                    // SelectDeselectPage sets the root for each page it toggles.
                    if (m_PageSelectionRootPage == null)
                    {
                        m_PageSelectionRootPage = selectedPage;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the page editor reports pagination finished: refreshes TotalPages, makes sure
        /// something is selected when pages exist, then asks WPF to re-evaluate command CanExecute
        /// states.
        /// </summary>
        private void PaginatedDocument_PaginationFinished()
        {
            TotalPages = GetNumberOfNonDeletedLogicalPages();

            if (m_SelectedItems.Count == 0 && m_LogicalDocumentPages.Count > 0)
            {
                SelectSinglePage(m_LogicalDocumentPages[0]);
            }

            // BeginInvoke queues the requery on the application's dispatcher and returns without
            // waiting for it.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        /// <summary>
        /// Example: 10 page view models with 3 flagged Deleted give 7.
        /// </summary>
        private int GetNumberOfNonDeletedLogicalPages()
        {
            int numDeleted = 0;
            for (int i = 0; i < m_LogicalDocumentPages.Count; i++)
            {
                if (m_LogicalDocumentPages[i].Deleted)
                    numDeleted++;
            }
            return m_LogicalDocumentPages.Count - numDeleted;
        }

        /// <summary>
        /// Appends view models only for badged pages past the last one built; existing view models
        /// are neither removed nor rebuilt. Example: with m_SelectedPageIndex 4 and 8 badged pages,
        /// indexes 5 to 7 are built and the index becomes 7. TotalPages is left for
        /// PaginatedDocument_PaginationFinished to update.
        /// </summary>
        private void BadgedDocument_Pages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (m_BadgedDocument.Pages.Count > 0)
            {
                if (m_BadgedDocument.Pages.Count > 1)
                {
                    IsVisible = true;
                }
                // Returns NO_PAGE_INDEX when no page lies past the last built one, and the index
                // is then kept.
                int newFirstPageIndex = BuildLogicalDocumentPages(m_SelectedPageIndex + 1);
                if (newFirstPageIndex != NO_PAGE_INDEX)
                {
                    m_SelectedPageIndex = newFirstPageIndex;
                }

                OriginalPages = m_LogicalDocumentPages.Count;

                if (m_SelectedItems.Count == 0 && m_LogicalDocumentPages.Count > 0)
                {
                    SelectSinglePage(m_LogicalDocumentPages[0]);
                }
            }
        }

        /// <summary>
        /// Creates a view model for each badged page from startingPageIndex to the end, numbers it
        /// i + 1, and attaches any warning stored under that number. Returns the index of the last
        /// page built, or NO_PAGE_INDEX when the start is at or past the end. Example: start 0 with
        /// 3 badged pages builds pages numbered 1, 2 and 3 and returns 2.
        /// </summary>
        private int BuildLogicalDocumentPages(int startingPageIndex)
        {
            int pageIndex = NO_PAGE_INDEX;
            if (startingPageIndex < m_BadgedDocument.Pages.Count)
            {
                try
                {
                    m_ReaderWriterLock.AcquireWriterLock(Timeout.Infinite);

                    int i = startingPageIndex;
                    for (; i < m_BadgedDocument.Pages.Count; i++)
                    {
                        IPageEditorLogicalPageViewModel logicalPage = CreateLogicalPageViewModel(m_BadgedDocument.Pages[i]);
                        m_LogicalDocumentPages.Add(logicalPage);
                        logicalPage.PageNumber = (i + 1);
                        // Warning keys are page numbers, so PageNumber has to be assigned before
                        // this lookup.
                        if (m_WarningContainer != null && m_WarningContainer.Warnings.ContainsKey(logicalPage.PageNumber))
                        {
                            logicalPage.Warning = GetPageWarningViewModel(m_WarningContainer.Warnings[logicalPage.PageNumber]);
                        }
                    }
                    // The loop always ends with i equal to the page count, so this is the last
                    // index built.
                    pageIndex = i - 1;
                }
                finally
                {
                    // In finally so that the writer lock is released even when creating a view
                    // model throws.
                    m_ReaderWriterLock.ReleaseWriterLock();
                }
            }
            return pageIndex;
        }

        /// <summary>
        /// Empties the page list while holding the writer lock. The Clear runs on the application's
        /// dispatcher through a synchronous Invoke, so this method returns only after the list is
        /// empty.
        /// </summary>
        private void ClearAllLogicalPages()
        {
            try
            {
                m_ReaderWriterLock.AcquireWriterLock(Timeout.Infinite);
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ClearPagesDelegate(delegate
                {
                    m_LogicalDocumentPages.Clear();
                }));
            }
            finally
            {
                m_ReaderWriterLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Full rebuild from index 0; m_SelectedPageIndex ends as the last built index, or
        /// NO_PAGE_INDEX when the badged document has no pages.
        /// </summary>
        private void InitializeLogicalDocumentPages()
        {
            ClearAllLogicalPages();

            int pageIndex = 0;
            pageIndex = BuildLogicalDocumentPages(pageIndex);
            if (pageIndex != NO_PAGE_INDEX)
            {
                m_SelectedPageIndex = pageIndex;
            }
            else
            {
                m_SelectedPageIndex = NO_PAGE_INDEX;
            }
        }

        /// <summary>
        /// Each page view model gets the paginated document and this object as its owner.
        /// </summary>
        private IPageEditorLogicalPageViewModel CreateLogicalPageViewModel(PageEditorBadgedPage logicalPage)
        {
            return new LogicalPageViewModel(logicalPage, m_PaginatedDocument, this);
        }

        #endregion Initialization

        #region Page Dynamic Properties

        /// <summary>
        /// Returns the live collection itself, so callers see later appends and clears.
        /// </summary>
        public ObservableCollection<IPageEditorLogicalPageViewModel> Pages
        {
            get
            {
                return m_LogicalDocumentPages;
            }
        }

        #endregion Page Dynamic Properties

        #region Warnings

        /// <summary>
        /// Detaches the current warning container: removes the warning from each page that has an
        /// entry in it, unhooks both events and leaves m_WarningContainer null. Used before a new
        /// container is attached and from Dispose; with no container it only sets the field to
        /// null.
        /// </summary>
        private void HandleWarningsChanged()
        {
            if (m_WarningContainer != null)
            {
                foreach (int pageNumber in m_WarningContainer.Warnings.Keys)
                {
                    // Page numbers beyond the built list are skipped, since those pages have no
                    // view model yet.
                    if (pageNumber <= m_LogicalDocumentPages.Count)
                    {
                        m_LogicalDocumentPages[pageNumber - 1].Warning = null;
                    }
                }

                // Removing a new delegate works because delegate removal matches on target and
                // method, not on instance.
                m_WarningContainer.AddedWarningEvent   -= new AddedWarningEventHandler(m_WarningContainer_AddedWarningEvent);
                m_WarningContainer.RemovedWarningEvent -= new RemovedWarningEventHandler(m_WarningContainer_RemovedWarningEvent);
            }
            m_WarningContainer = null;
        }

        /// <summary>
        /// Warnings for page numbers beyond the built list are ignored; those pages pick theirs up
        /// in BuildLogicalDocumentPages when they are built.
        /// </summary>
        private void m_WarningContainer_AddedWarningEvent(AddedWarningEventArgs e)
        {
            if (e.LogicalPageNumber <= m_LogicalDocumentPages.Count)
            {
                m_LogicalDocumentPages[e.LogicalPageNumber - 1].Warning = GetPageWarningViewModel(e.Warning);
            }
        }

        private void m_WarningContainer_RemovedWarningEvent(RemovedWarningEventArgs e)
        {
            if (e.LogicalPageNumber <= m_LogicalDocumentPages.Count)
            {
                m_LogicalDocumentPages[e.LogicalPageNumber - 1].Warning = null;
            }
        }


        private PageEditorWarningViewModel GetPageWarningViewModel(PageEditorWarning warning)
        {
           PageEditorWarningViewModel warningVM = new PageEditorWarningViewModel(warning);
           return warningVM;
        }

        /// <summary>
        /// Hooks the add and remove events first, then copies the warnings the container already
        /// holds onto the matching built pages.
        /// </summary>
        private void SetPageWarnings(IPageEditorWarningContainer warningContainer)
        {
            m_WarningContainer = warningContainer;

            m_WarningContainer.AddedWarningEvent   += new AddedWarningEventHandler(m_WarningContainer_AddedWarningEvent);
            m_WarningContainer.RemovedWarningEvent += new RemovedWarningEventHandler(m_WarningContainer_RemovedWarningEvent);

            foreach (int pageNumber in m_WarningContainer.Warnings.Keys)
            {
                if (pageNumber <= m_LogicalDocumentPages.Count)
                {
                    m_LogicalDocumentPages[pageNumber - 1].Warning = GetPageWarningViewModel(m_WarningContainer.Warnings[pageNumber]);
                }
            }
        }

        /// <summary>
        /// Write-only. Any value first detaches the old container; a non-null value is then
        /// attached, and null just leaves the pages without warnings.
        /// </summary>
        public IPageEditorWarningContainer Warnings
        {
            set
            {
                if (value != null)
                {
                    HandleWarningsChanged();
                    SetPageWarnings(value);
                }
                else
                {
                    HandleWarningsChanged();
                }
            }
        }

        #endregion

        #region Selection / Navigation

        /// <summary>
        /// Clears every Selected flag, the local collection and the page editor's URI collection;
        /// the cursor, root and focus are left as they are.
        /// </summary>
        public void ResetSelections()
        {
            foreach (ISelectable selectable in m_SelectedItems)
            {
                selectable.Selected = false;
            }
            m_SelectedItems.Clear();
            m_PageEditor.SelectedPagesCollection.Clear();
        }

        private void SelectItem(ISelectable selectable)
        {
            selectable.Selected = true;
            m_SelectedItems.Add(selectable);
        }

        /// <summary>
        /// Keeps a single focused item: the previous one loses Focused before the new one gets it.
        /// The argument must be non-null.
        /// </summary>
        private void SetFocusedItem(IFocusable focusable)
        {
            if (m_PrevFocusedItem != null)
            {
                m_PrevFocusedItem.Focused = false;
            }
            m_PrevFocusedItem = focusable;
            m_PrevFocusedItem.Focused = true;
        }

        /// <summary>
        /// Selected pages are copied into a separate list first, because UnselectItem removes from
        /// m_SelectedItems and changing a collection while enumerating it throws. Non-page items
        /// stay selected.
        /// </summary>
        private void UnselectPageItems()
        {
            Collection<ISelectable> copiedList = new Collection<ISelectable>();
            foreach (object item in m_SelectedItems)
            {
                if (item is IPageEditorLogicalPageViewModel)
                {
                    copiedList.Add(item as ISelectable);
                }
            }
            foreach (ISelectable page in copiedList)
            {
                UnselectItem(page);
            }
        }

        private void UnselectItem(ISelectable selectable)
        {
            selectable.Selected = false;
            m_SelectedItems.Remove(selectable);
        }

        /// <summary>
        /// Makes the page the only selection and moves focus, cursor and root onto it. Nothing
        /// happens while PageSelection is off or when the page reports it is not selectable.
        /// </summary>
        public void SelectSinglePage(IPageEditorLogicalPageViewModel page)
        {
            if (m_PageSelection && page.IsSelectable())
            {
                ResetSelections();
                SelectItem(page);
                SetFocusedItem(page);
                PageSelectionCursor = page;
                m_PageSelectionRootPage = page;

                // PageViewModel's are not long-lived, they are associated with tiles that
                // are recycled by WPF when scrolling occurs.  Therefore we need to keep a copy of the selected page URIs.
                m_PageEditor.SelectedPagesCollection.Clear();
                m_PageEditor.SelectedPagesCollection.Add(page.Uri);
                m_PageEditor.PageSelectionCursor = page.Uri;
            }
        }

        /// <summary>
        /// Toggles one page in or out of the selection and, in both cases, moves focus, cursor and
        /// root to it, so a later Shift range starts from the toggled page.
        /// </summary>
        public void SelectDeselectPage(IPageEditorLogicalPageViewModel page)
        {
            if (m_PageSelection && page.IsSelectable())
            {
                if (page.Selected)
                {
                    UnselectItem(page);
                    SetFocusedItem(page);
                    PageSelectionCursor = page;
                    m_PageSelectionRootPage = page;

                    // PageViewModel's are not long-lived, they are associated with tiles that
                    // are recycled by WPF when scrolling occurs.  Therefore we need to keep a copy of the selected page URIs.
                    m_PageEditor.SelectedPagesCollection.Remove(page.Uri);
                    m_PageEditor.PageSelectionCursor = page.Uri;
                }
                else if (! page.Selected)
                {
                    SelectItem(page);
                    SetFocusedItem(page);
                    PageSelectionCursor = page;
                    m_PageSelectionRootPage = page;

                    // PageViewModel's are not long-lived, they are associated with tiles that
                    // are recycled by WPF when scrolling occurs.  Therefore we need to keep a copy of the selected page URIs.
                    m_PageEditor.SelectedPagesCollection.Add(page.Uri);
                    m_PageEditor.PageSelectionCursor = page.Uri;
                }
            }
        }

        /// <summary>
        /// Selects every page between the two inclusive, in either order. Example: root at index 7
        /// and end at index 3 are swapped and indexes 3 to 7 are selected. Earlier page selections
        /// are dropped, and the cursor and root are left for the caller to set.
        /// </summary>
        private void SelectPageRange(IPageEditorLogicalPageViewModel rootPageOfSelectionRange, IPageEditorLogicalPageViewModel endPage)
        {
            int rootPageIndex = m_LogicalDocumentPages.IndexOf(rootPageOfSelectionRange);
            int endPageIndex = m_LogicalDocumentPages.IndexOf(endPage);

            UnselectPageItems();
            m_PageEditor.SelectedPagesCollection.Clear();

            if (rootPageIndex > endPageIndex)
            {
                int temp = rootPageIndex;
                rootPageIndex = endPageIndex;
                endPageIndex = temp;
            }

            // Select the range, but do not set focus - we should remain focused at the page we clicked on
            for (int i = rootPageIndex; i <= endPageIndex; i++)
            {
                SelectItem(m_LogicalDocumentPages[i]);
                
                // PageViewModel's are not long-lived, they are associated with tiles that
                // are recycled by WPF when scrolling occurs.  Therefore we need to keep a copy of the selected page URIs.
                m_PageEditor.SelectedPagesCollection.Add(m_LogicalDocumentPages[i].Uri);
            }
        }

        /// <summary>
        /// Range selection from the current cursor to endPage. With no cursor it behaves like a
        /// toggle; with the cursor on endPage only that page stays selected. The cursor itself does
        /// not move, so repeated calls keep the same anchor.
        /// </summary>
        public void SelectPageRange(IPageEditorLogicalPageViewModel endPage)
        {
            if (m_PageSelection)
            {
                if (m_PageSelectionCursor == null)
                {
                    SelectDeselectPage(endPage);
                    return;
                }
                else if (m_PageSelectionCursor != endPage)
                {
                    // If focus was moved off the cursor, for example by MoveFocusToNextPage, it is
                    // brought back to the cursor before the range is drawn.
                    if (m_PageSelectionCursor != m_PrevFocusedItem)
                    {
                        SetFocusedItem(m_PageSelectionCursor);
                    }
                    SelectPageRange(m_PageSelectionCursor, endPage);
                }
                else if (m_PageSelectionCursor == endPage)
                {
                    UnselectPageItems();
                    SelectItem(endPage);

                    // PageViewModel's are not long-lived, they are associated with tiles that
                    // are recycled by WPF when scrolling occurs.  Therefore we need to keep a copy of the selected page URIs.
                    m_PageEditor.SelectedPagesCollection.Clear();
                    m_PageEditor.SelectedPagesCollection.Add(endPage.Uri);
                }
            }
        }

        /// <summary>
        /// Each selected item that can be deleted is asked to delete itself; the selection itself
        /// is left unchanged.
        /// </summary>
        public void DeleteSelected()
        {
            foreach (object item in m_SelectedItems)
            {
                if (item is IDeletable)
                {
                    IDeletable deletable = item as IDeletable;
                    if (deletable.IsDeletable())
                    {
                        deletable.Delete();
                    }
                }
            }
        }

        public bool CanDeleteSelected()
        {
            // Requires more than one page view model, deleted ones included, and at least one
            // selected item that reports it can be deleted.
            if (m_LogicalDocumentPages.Count > 1)
            {
                foreach (object item in m_SelectedItems)
                {
                    if (item is IDeletable)
                    {
                        IDeletable deletable = item as IDeletable;
                        if (deletable.IsDeletable())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each selected item that can be undeleted is asked to undelete itself; the selection is
        /// left unchanged.
        /// </summary>
        public void UndeleteSelected()
        {
            foreach (object item in m_SelectedItems)
            {
                if (item is IUndeletable)
                {
                    IUndeletable undeletable = item as IUndeletable;
                    if (undeletable.IsUndeletable())
                    {
                        undeletable.Undelete();
                    }
                }
            }
        }

        public bool CanUndeleteSelected()
        {
            // Same rule as CanDeleteSelected: more than one page in the list and at least one
            // selected item that can be undeleted.
            if (m_LogicalDocumentPages.Count > 1)
            {
                foreach (object item in m_SelectedItems)
                {
                    if (item is IUndeletable)
                    {
                        IUndeletable undeletable = item as IUndeletable;
                        if (undeletable.IsUndeletable())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Takes 1-based inclusive page numbers and clamps both into the list. Example: 0 to 99
        /// with 10 pages becomes indexes 0 to 9. A start past the end after clamping selects
        /// nothing.
        /// </summary>
        public void SelectPageRange(int startPageNum, int endPageNum)
        {
            if (m_LogicalDocumentPages.Count > 0)
            {
                int realStartPageNum = startPageNum - 1;
                int realEndPageNum = endPageNum - 1;
                if (realEndPageNum > (m_LogicalDocumentPages.Count - 1))
                {
                    realEndPageNum = m_LogicalDocumentPages.Count - 1;
                }
                if (realStartPageNum < 0)
                {
                    realStartPageNum = 0;
                }
                if (realStartPageNum > (m_LogicalDocumentPages.Count - 1))
                {
                    realStartPageNum = m_LogicalDocumentPages.Count - 1;
                }
                if (realStartPageNum <= realEndPageNum)
                {
                    // SelectSinglePage moves the cursor to the start page, and the public
                    // SelectPageRange then anchors the range at that cursor.
                    SelectSinglePage(m_LogicalDocumentPages[realStartPageNum]);
                    SelectPageRange(m_LogicalDocumentPages[realEndPageNum]);
                }
            }
        }

        /// <summary>
        /// True only while page selection is on and there is more than one page.
        /// </summary>
        public bool CanSelectPages()
        {
            if (PageSelection && m_LogicalDocumentPages.Count > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lowest page number among the cursor and the selected pages. Example: cursor on page 5
        /// with pages 3 to 5 selected gives 3. With no cursor the start value is 0, which no page
        /// number undercuts, so 0 is returned.
        /// </summary>
        public int GetSelectedPageNumberStart()
        {
            int pageNumber = 0;
            if (m_PageSelectionCursor != null)
            {
                pageNumber = m_PageSelectionCursor.PageNumber;
            }

            foreach (ISelectable selectable in m_SelectedItems)
            {
                if (selectable is IPageEditorLogicalPageViewModel)
                {
                    IPageEditorLogicalPageViewModel page = selectable as IPageEditorLogicalPageViewModel;
                    if (page.PageNumber < pageNumber)
                    {
                        pageNumber = page.PageNumber;
                    }
                }
            }

            return pageNumber;
        }

        /// <summary>
        /// Highest page number among the cursor and the selected pages; with nothing selected and
        /// no cursor it returns 0.
        /// </summary>
        public int GetSelectedPageNumberEnd()
        {
            int pageNumber = 0;
            if (m_PageSelectionCursor != null)
            {
                pageNumber = m_PageSelectionCursor.PageNumber;
            }

            foreach (ISelectable selectable in m_SelectedItems)
            {
                if (selectable is IPageEditorLogicalPageViewModel)
                {
                    IPageEditorLogicalPageViewModel page = selectable as IPageEditorLogicalPageViewModel;
                    if (page.PageNumber > pageNumber)
                    {
                        pageNumber = page.PageNumber;
                    }
                }
            }

            return pageNumber;
        }

        /// <summary>
        /// Sets PageToNavigateTo to the first page carrying that number; when no page matches, the
        /// property is left unchanged and nothing is raised.
        /// </summary>
        public void NavigateToPage(int logicalPageNum)
        {
            foreach (IPageEditorLogicalPageViewModel page in m_LogicalDocumentPages)
            {
                if (page.PageNumber == logicalPageNum)
                {
                    PageToNavigateTo = page;
                    break;
                }
            }
        }


        /// <summary>
        /// Selects only the page after the cursor and navigates to it. With no cursor, IndexOf
        /// returns -1, so the first page is selected.
        /// </summary>
        public void SelectNextPage()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);
            if (foundPageIndex < (m_LogicalDocumentPages.Count - 1))
            {
                SelectSinglePage(m_LogicalDocumentPages[foundPageIndex + 1]);
                NavigateToCurrentPage();
            }
        }

        public bool CanSelectNextPage()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);
            if (foundPageIndex < (m_LogicalDocumentPages.Count - 1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs the cursor at index 1 or later; with no cursor IndexOf gives -1 and nothing
        /// happens.
        /// </summary>
        public void SelectPreviousPage()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);
            if (foundPageIndex > 0)
            {
                SelectSinglePage(m_LogicalDocumentPages[foundPageIndex - 1]);
                NavigateToCurrentPage();
            }
        }

        public bool CanSelectPreviousPage()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);
            if (foundPageIndex > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises navigation to the cursor's page by page number.
        /// </summary>
        public void NavigateToCurrentPage()
        {
            if (m_PageSelectionCursor != null)
            {
                NavigateToPage(m_PageSelectionCursor.PageNumber);
            }
        }

        /// <summary>
        /// Extends or shrinks the range held between the fixed root and the cursor by one page
        /// forward. Example: root at index 2 and cursor at index 4 select 2 to 5 and move the
        /// cursor to 5; from cursor 4 the previous variant would select 2 to 3. The field is set
        /// directly, so no PageSelectionCursor change is raised.
        /// </summary>
        public void AddRemoveNextPageToSelectionRange()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);

            if (foundPageIndex < (m_LogicalDocumentPages.Count - 1))
            {
                SelectPageRange(m_PageSelectionRootPage, m_LogicalDocumentPages[foundPageIndex + 1]);
                m_PageSelectionCursor = m_LogicalDocumentPages[foundPageIndex + 1];
                NavigateToCurrentPage();
            }
        }

        public bool CanAddRemoveNextPageToSelectionRange()
        {
            return CanSelectNextPage();
        }
        
        public void AddRemovePreviousPageToSelectionRange()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PageSelectionCursor);

            if (foundPageIndex > 0)
            {
                SelectPageRange(m_PageSelectionRootPage, m_LogicalDocumentPages[foundPageIndex - 1]);
                m_PageSelectionCursor = m_LogicalDocumentPages[foundPageIndex - 1];
                NavigateToCurrentPage();
            }
        }

        public bool CanAddRemovePreviousPageToSelectionRange()
        {
            return CanSelectPreviousPage();
        }

        /// <summary>
        /// Moves the focus to the page before the focused one; the selection stays as it is.
        /// </summary>
        public void MoveFocusToPreviousPage()
        {
            // Nothing happens when the focused item is the first page or not a page at all, since
            // IndexOf then returns 0 or -1.
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PrevFocusedItem as IPageEditorLogicalPageViewModel);
            if (foundPageIndex > 0)
            {
                SetFocusedItem(m_LogicalDocumentPages[foundPageIndex - 1]);
            }
        }

        /// <summary>
        /// Moves the focus to the page after the focused one, or to the first page when no page
        /// has the focus; the selection stays as it is.
        /// </summary>
        public void MoveFocusToNextPage()
        {
            int foundPageIndex = m_LogicalDocumentPages.IndexOf(m_PrevFocusedItem as IPageEditorLogicalPageViewModel);
            if (foundPageIndex < (m_LogicalDocumentPages.Count - 1))
            {
                SetFocusedItem(m_LogicalDocumentPages[foundPageIndex + 1]);
            }
        }

        /// <summary>
        /// The logical page document has no job element to focus.
        /// </summary>
        public void MoveFocusToJob()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Moves the focus to the page list, on the page selection cursor.
        /// </summary>
        public void MoveFocusToPages()
        {
            if (m_PageSelectionCursor != null)
            {
                SetFocusedItem(m_PageSelectionCursor);
            }
        }

        #endregion Selection / Navigation

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises PropertyChanged through the combined delegate; without subscribers it does
        /// nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (m_PropertyChangedDelegate != null)
            {
                m_PropertyChangedDelegate(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Turning selection on while nothing is selected selects the first page. The change is
        /// raised on every set, even when the value is the same.
        /// </summary>
        public bool PageSelection
        {
            get
            {
                return m_PageSelection;
            }
            set
            {
                m_PageSelection = value;
                if (m_PageSelection && m_SelectedItems.Count == 0 && m_LogicalDocumentPages.Count > 0)
                {
                    SelectSinglePage(m_LogicalDocumentPages[0]);
                }
                OnPropertyChanged("PageSelection");
            }
        }

        /// <summary>
        /// Raised on every set, even with the same page, so asking twice for one page still
        /// notifies each time.
        /// </summary>
        public IPageEditorLogicalPageViewModel PageToNavigateTo
        {
            get
            {
                return m_DynamicPageToNavigateToProperty;
            }
            set
            {
                m_DynamicPageToNavigateToProperty = value;
                OnPropertyChanged("PageToNavigateTo");
            }
        }

        public IPageEditorLogicalPageViewModel PageSelectionCursor
        {
            get
            {
                return m_PageSelectionCursor;
            }
            set
            {
                m_PageSelectionCursor = value;
                OnPropertyChanged("PageSelectionCursor");
            }
        }

        /// <summary>
        /// Stored on the page editor rather than here, so it persists beyond this view model.
        /// </summary>
        public double ScrollPosition
        {
            get
            {
                return m_PageEditor.ScrollPosition;
            }
            set
            {
                m_PageEditor.ScrollPosition = value;
            }
        }

        public int OriginalPages
        {
            get
            {
                return m_OriginalPages;
            }
            set
            {
                m_OriginalPages = value;
                OnPropertyChanged("OriginalPages");
            }
        }

        public int TotalPages
        {
            get
            {
                return m_TotalPages;
            }
            set
            {
                m_TotalPages = value;
                OnPropertyChanged("TotalPages");
            }
        }

        /// <summary>
        /// The private setter raises the change only when the value actually differs.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_DynamicPageVisibleProperty;
            }
            private set
            {
                if (value != m_DynamicPageVisibleProperty)
                {
                    m_DynamicPageVisibleProperty = value;
                    OnPropertyChanged("IsVisible");
                }
            }
        }

        /// <summary>
        /// Returns the selected page with the lowest PageNumber, or null when no page is selected.
        /// </summary>
        private IPageEditorLogicalPageViewModel FindPageInSelectedItemsCollectionWithLowestPageNumber()
        {
            IPageEditorLogicalPageViewModel foundPageWithLowestPageNumber = null;
            for (int i = 0; i < m_SelectedItems.Count; ++i)
            {
                if (m_SelectedItems[i] is IPageEditorLogicalPageViewModel)
                {
                    IPageEditorLogicalPageViewModel currentPage = m_SelectedItems[i] as IPageEditorLogicalPageViewModel;

                    if (foundPageWithLowestPageNumber == null)
                    {
                        foundPageWithLowestPageNumber = currentPage;
                    }
                    else if (currentPage.PageNumber < foundPageWithLowestPageNumber.PageNumber)
                    {
                        foundPageWithLowestPageNumber = currentPage;
                    }
                }
            }
            return foundPageWithLowestPageNumber;
        }

        /// <summary>
        /// Walks backward from initialPage, itself included, to the first page that is neither
        /// selected nor deleted; returns null when none exists.
        /// </summary>
        private IPageEditorLogicalPageViewModel FindPotentialPageToReceiveFocus(IPageEditorLogicalPageViewModel initialPage)
        {
            IPageEditorLogicalPageViewModel newPageToReceiveFocus = null;
            for (int i = m_LogicalDocumentPages.IndexOf(initialPage); i > -1; --i)
            {
                if (m_LogicalDocumentPages[i].Selected == false && m_LogicalDocumentPages[i].Deleted == false)
                {
                    newPageToReceiveFocus = m_LogicalDocumentPages[i];
                    break;
                }
            }
            return newPageToReceiveFocus;
        }

        /// <summary>
        /// Walks forward from initialPage, itself included, to the first non-deleted page whose
        /// Selected flag equals isSelected; returns null when none exists.
        /// </summary>
        private IPageEditorLogicalPageViewModel FindNextPageEditorLogicalPageViewModel(IPageEditorLogicalPageViewModel initialPage, bool isSelected)
        {
            IPageEditorLogicalPageViewModel nextPage = null;
            for (int i = m_LogicalDocumentPages.IndexOf(initialPage); i < m_LogicalDocumentPages.Count; ++i)
            {
                if (m_LogicalDocumentPages[i].Deleted == false && m_LogicalDocumentPages[i].Selected == isSelected)
                {
                    nextPage = m_LogicalDocumentPages[i];
                    break;
                }
            }
            return nextPage;
        }


        /// <summary>
        /// Logical side number of the page to show once the selected pages are deleted, or 1 when
        /// nothing is selected or no candidate exists. The candidate is the first unselected,
        /// non-deleted page at or after the lowest selected page, searching backward instead when
        /// that page is last or nothing is found ahead. Example: five pages with 3 and 4 selected
        /// pick page 5; the URIs of pages 1, 2 and 5 are sent, and the number at position 2 of the
        /// reply is returned.
        /// </summary>
        public int LogicalSideNumberOfPageToShowAfterDelete
        {
            get
            {
                int pageNumberToShow = 1;
                IPageEditorLogicalPageViewModel pageWithLowestPageNumber = FindPageInSelectedItemsCollectionWithLowestPageNumber();
                IPageEditorLogicalPageViewModel newPageToReceiveFocus = null;
                if (pageWithLowestPageNumber != null)
                {
                    newPageToReceiveFocus = FindNextPageEditorLogicalPageViewModel(pageWithLowestPageNumber, false);

                    if (m_LogicalDocumentPages.IndexOf(pageWithLowestPageNumber) == (m_LogicalDocumentPages.Count - 1) || newPageToReceiveFocus == null)
                    {
                        newPageToReceiveFocus = FindPotentialPageToReceiveFocus(pageWithLowestPageNumber);
                    }
                }
                if (newPageToReceiveFocus != null)
                {
                    List<Uri> pageURIs = new List<Uri>();
                    int i = 0;
                    int indexOfPage = m_LogicalDocumentPages.IndexOf(newPageToReceiveFocus);
                    for (; i < (indexOfPage + 1); ++i)
                    {
                        // Pairs badged page i with view model i, matching the order
                        // BuildLogicalDocumentPages creates them in; only pages that survive the
                        // deletion are counted.
                        if (m_BadgedDocument.Pages[i].Deleted == false && m_LogicalDocumentPages[i].Selected == false)
                        {
                            pageURIs.Add(m_BadgedDocument.Pages[i].Uri);
                        }
                    }
                    List<int> logicalPageNumbers = new List<int>();
                    m_PageEditor.GetLogicalSideNumbers(pageURIs, logicalPageNumbers);
                    // The chosen page's URI position in the list sent to GetLogicalSideNumbers is
                    // also its position in the numbers returned.
                    pageNumberToShow = logicalPageNumbers[pageURIs.IndexOf(newPageToReceiveFocus.Uri)];
                }
                return pageNumberToShow;
            }
        }

        /// <summary>
        /// Logical side number of the lowest selected page once the selection is undeleted, or 1
        /// when no page is selected. Pages already present and the selected deleted pages about to
        /// return are counted up to that page, and the page editor numbers them.
        /// </summary>
        public int LogicalSideNumberOfPageToShowAfterUndelete
        {
            get
            {
                int pageNumberToShow = 1;
                IPageEditorLogicalPageViewModel pageWithLowestPageNumber = FindPageInSelectedItemsCollectionWithLowestPageNumber();
                if (pageWithLowestPageNumber != null)
                {
                    List<Uri> pageURIs = new List<Uri>();
                    int i = 0;
                    int indexOfPage = m_LogicalDocumentPages.IndexOf(pageWithLowestPageNumber);
                    for (; i < (indexOfPage + 1); ++i)
                    {
                        if ((m_BadgedDocument.Pages[i].Deleted == true && m_LogicalDocumentPages[i].Selected == true) || m_BadgedDocument.Pages[i].Deleted == false)
                        {
                            pageURIs.Add(m_BadgedDocument.Pages[i].Uri);
                        }
                    }
                    List<int> logicalPageNumbers = new List<int>();
                    m_PageEditor.GetLogicalSideNumbers(pageURIs, logicalPageNumbers);
                    pageNumberToShow = logicalPageNumbers[pageURIs.IndexOf(pageWithLowestPageNumber.Uri)];
                }
                return pageNumberToShow;
            }
        }

        #endregion Public Properties

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on this instance, so concurrent subscribes and unsubscribes
            // cannot lose a handler while the delegate is recombined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Combine(m_PropertyChangedDelegate, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Remove(m_PropertyChangedDelegate, value);
            }
        }

        #endregion INotifyPropertyChanged

        #region Deterministic Finalization

        /// <summary>
        /// Detaches the warning container, unhooks both document events and disposes every page
        /// view model; the page list itself is not cleared.
        /// </summary>
        public void Dispose()
        {
            HandleWarningsChanged();
            m_BadgedDocument.Pages.CollectionChanged -= BadgedDocument_Pages_CollectionChanged;
            m_PageEditor.PaginationFinished -= PaginatedDocument_PaginationFinished;
            foreach (IPageEditorLogicalPageViewModel page in m_LogicalDocumentPages)
            {
                page.Dispose();
            }
        }

        #endregion Deterministic Finalization
    }
}
