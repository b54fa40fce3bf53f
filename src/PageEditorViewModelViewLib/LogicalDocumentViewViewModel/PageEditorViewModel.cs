using System;
using System.Xml;
using Localization;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
    using PageEditorLib;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;

    #region HostApp implementation

    /// <summary>
    /// Implementation of IPageEditor, for HostApp.
    /// </summary>
    public class PageEditorViewModel : IPageEditorViewModel, IPageEditorPageSelectionInfo
    {
        /// <summary>
        /// Instance of class PageEditorViewModel.
        /// </summary>
        private PageEditorLogicalPageDocumentViewModel pageEditorLogicalPageDocumentViewModel;

        /// <summary>
        /// Instance of PageEditorLib.IPageEditor.
        /// </summary>
        /// <remarks>This reference may never be null.</remarks>
        private IPageEditor pageEditor;

        /// <summary>
        /// This flag is to control PageSelectionChanged event and make sure it will not be raised
        /// at application initialization time with blank or DefaultPageSelectionCursor.
        /// !!!Don't change the default value!!!
        /// </summary>
        private bool isPageSelectionChanged;

        /// <summary>
        /// Sync event used to notify others when pagination is finished or document source has been changed.
        /// </summary>
        private PaginationFinishedDelegate paginationFinished;

        /// <summary>
        /// Sync event used to notify others when pagination is finished or document source has been changed.
        /// </summary>
        private DocumentSourceChangedHandler documentSourceChanged;

        /// <summary>
        /// Raise when page selection has been changed.
        /// </summary>
        private EventHandler<PageSelectionChangedEventArgs> pageSelectionChanged;

        /// <summary>
        /// Raise when an attempt to change page selection has been made.
        /// </summary>
        private EventHandler<PageSelectionAttemptedEventArgs> pageSelectionAttempted;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageEditorViewModel" /> class based on PageEditor.
        /// </summary>
        /// <param name="pageEditor">The PageEditor which is used to load the document.</param>
        /// <exception cref="Exception">
        ///     If the in parameter is null.
        /// </exception>
        public PageEditorViewModel(IPageEditor pageEditor)
        {
            // A null editor is rejected with an exception rather than stored, so every later
            // member may dereference pageEditor without a null check.
            if (pageEditor != null)
            {
                this.pageEditor = pageEditor;

                // When the editor already has a cursor, the first cursor PropertyChanged is a real
                // change and must raise PageSelectionChanged; otherwise the flag stays false so
                // the initial assignment is swallowed once.
                if (this.pageEditor.PageSelectionCursor != null)
                {
                    this.isPageSelectionChanged = true;
                }

                // The document view model is built before any handler is attached, so its own
                // construction cannot reach the handlers below.
                this.pageEditorLogicalPageDocumentViewModel = new PageEditorLogicalPageDocumentViewModel(this.pageEditor.BadgedDocument, this.pageEditor.PaginatedDocument, this);

                this.pageEditorLogicalPageDocumentViewModel.PropertyChanged += this.PageEditorLogicalPageDocumentViewModel_PropertyChanged;
                this.pageEditor.PaginationFinished += this.PageEditor_PaginationFinished;
                this.pageEditor.DocumentSourceChanged += this.PageEditor_DocumentSourceChanged;

                /*
                 * this.pageEditor.CurrentDisplayedLogicalPageNumberChanged
                 *    This event will be raised after :
                 * (1)new document is selected.
                 * (2)when user change the view (such as change the page width/height ratio)
                 */
                this.pageEditor.CurrentDisplayedLogicalPageNumberChanged += new EventHandler(this.PageEditor_PageNumberChanged);

                // Attempted navigation is forwarded separately from completed navigation, so
                // listeners can react before the displayed page actually changes.
                this.pageEditor.CurrentDisplayedLogicalPageNumberChangedAttempted += new EventHandler(this.PageEditor_PageNumberChangedAttempted);

                // The warnings container is handed to the document view model once here; a
                // container replaced later in the editor is not picked up.
                this.pageEditorLogicalPageDocumentViewModel.Warnings = this.pageEditor.WarningsContainer;
            }
            else
            {
                throw new Exception(StringResources.SR_PageEditorViewModel_NullParameter());
            }
        }

        /// <summary>
        /// Callback invoked on the dispatcher.
        /// </summary>
        private delegate void DispatcherCallback();

        /// <summary>
        /// Handel the PaginationFinished event.
        /// </summary>
        public event PaginationFinishedDelegate PaginationFinished
        {
            add
            {
                this.paginationFinished += value;
            }

            remove
            {
                this.paginationFinished -= value;
            }
        }

        /// <summary>
        /// Handle the DocumentSourceChanged event.
        /// </summary>
        public event DocumentSourceChangedHandler DocumentSourceChanged
        {
            add
            {
                this.documentSourceChanged += value;
            }

            remove
            {
                this.documentSourceChanged -= value;
            }
        }

        /// <summary>
        /// Handle the pageSelectionChanged event.
        /// </summary>
        public event EventHandler<PageSelectionChangedEventArgs> PageSelectionChanged
        {
            add
            {
                this.pageSelectionChanged += value;
            }

            remove
            {
                this.pageSelectionChanged -= value;
            }
        }

        /// <summary>
        /// Handle the NavigationAttemptedEvent event
        /// </summary>
        public event EventHandler<PageSelectionAttemptedEventArgs> PageSelectionAttempted
        {
            add
            {
                this.pageSelectionAttempted += value;
            }

            remove
            {
                this.pageSelectionAttempted -= value;
            }
        }

        /// <summary>
        /// Gets pageEditorLogicalPageDocumentViewModel.
        /// </summary>
        public IPageEditorLogicalPageDocumentViewModel LogicalPageDocument
        {
            get
            {
                return this.pageEditorLogicalPageDocumentViewModel;
            }
        }

        /// <summary>
        /// UI occurred event notify rePaginate and updare page editor.
        /// </summary>
        public void Refresh()
        {
            this.pageEditor.Refresh();
        }

        /// <summary>
        /// Gets current selected logical page no.
        /// </summary>
        public int CurrentSelectedLogicalPageNumber
        {
            get
            {
                if (this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor != null)
                {
                    // The cursor page number is one-based; callers get a zero-based index, so
                    // cursor page 1 reads as 0, and -1 means no cursor.
                    return this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor.PageNumber - 1;
                }

                return -1;
            }
        }

        /// <summary>
        /// Gets current selected logical side no.
        /// </summary>
        public int CurrentSelectedLogicalSideNumber
        {
            get
            {
                if (this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor != null)
                {
                    // Same one-based to zero-based shift as the page number: side 2 reads as 1,
                    // and -1 means no cursor.
                    return this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor.LogicalSideNumber - 1;
                }

                return -1;
            }
        }

        /// <summary>
        /// Get the Job PrintTicket from the DocumentSource.
        /// </summary>
        /// <returns>PrintTicket xml content in a XmlDocument.</returns>
        public XmlDocument GetJobPrintTicket()
        {
            return this.pageEditor.GetJobPrintTicket();
        }

        /// <summary>
        /// set Job PrintTicket into DocumentSource.
        /// </summary>
        /// <param name="newJobPt">new JobPrintTicket to set</param>
        public void SetJobPrintTicket(XmlDocument newJobPt)
        {
            this.pageEditor.SetJobSettings(newJobPt);
        }

        /// <summary>
        /// Toggle the page selection mode.
        /// </summary>
        /// <param name="selectable">if true, change into page selection mode.</param>
        public void TogglePageSelection(bool selectable)
        {
            this.pageEditorLogicalPageDocumentViewModel.PageSelection = selectable;
        }

        /// <summary>
        /// Trigger the "DocumentSourceChanged" Event if there is any.
        /// </summary>
        public void TriggerDocumentSourceChangedEvent()
        {
            this.pageEditor.TriggerDocumentSourceChangedEvent();
        }

        /// <summary>
        /// Gets the side number of the page being shown after current page is deleted.
        /// </summary>
        public int LogicalSideNumberOfPageToShowAfterDelete
        {
            get
            {
                return this.pageEditorLogicalPageDocumentViewModel.LogicalSideNumberOfPageToShowAfterDelete;
            }
        }

        /// <summary>
        /// Gets the side number of the page being shown after current page is undeleted.
        /// </summary>
        public int LogicalSideNumberOfPageToShowAfterUndelete
        {
            get
            {
                return this.pageEditorLogicalPageDocumentViewModel.LogicalSideNumberOfPageToShowAfterUndelete;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose the object to release the resource.
        /// </summary>
        public void Dispose()
        {
            // Every handler attached in the constructor is detached here, so the editor holds no
            // reference back to this object after disposal.
            this.pageEditorLogicalPageDocumentViewModel.PropertyChanged -= this.PageEditorLogicalPageDocumentViewModel_PropertyChanged;
            this.pageEditor.PaginationFinished -= this.PageEditor_PaginationFinished;
            this.pageEditor.DocumentSourceChanged -= this.PageEditor_DocumentSourceChanged;
            // Removing a freshly created delegate works because delegate equality compares target
            // and method, not instance.
            this.pageEditor.CurrentDisplayedLogicalPageNumberChanged -= new EventHandler(this.PageEditor_PageNumberChanged);
            this.pageEditor.CurrentDisplayedLogicalPageNumberChangedAttempted -= new EventHandler(this.PageEditor_PageNumberChangedAttempted);
            this.pageEditorLogicalPageDocumentViewModel.Dispose();
        }

        #endregion

        #region IPageEditorPageSelectionInfo Members

        /// <summary>
        /// Gets list of url type Selected Pages Range
        /// </summary>
        public Collection<Uri> SelectedPagesCollection
        {
            get { return this.pageEditor.SelectedPagesCollection; }
        }

        /// <summary>
        /// Gets or sets the Page Selection Cursor url.
        /// </summary>
        public Uri PageSelectionCursor
        {
            get { return this.pageEditor.PageSelectionCursor; }
            set { this.pageEditor.PageSelectionCursor = value; }
        }

        /// <summary>
        /// gets the logical page no of the page to show "?" warning on thumbnail
        /// </summary>
        /// <param name="pagesToPaginate">pagesToPaginate</param>
        /// <param name="sideNumbers">sideNumbers</param>
        public void GetLogicalSideNumbers(System.Collections.Generic.List<Uri> pagesToPaginate, System.Collections.Generic.List<int> sideNumbers)
        {
            this.pageEditor.GetLogicalSideNumbers(pagesToPaginate, sideNumbers);
        }

        /// <summary>
        /// Gets / Sets the scroll position for page editor
        /// </summary>
        public double ScrollPosition
        {
            get { return this.pageEditor.ScrollPosition; }
            set { this.pageEditor.ScrollPosition = value; }
        }

        #endregion
        /// <summary>
        /// Handel the PageNumberChanged event.
        /// </summary>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">event args.</param>
        private void PageEditor_PageNumberChangedAttempted(object sender, EventArgs e)
        {

            // Only raised when someone listens; the args are built from the cursor as it is now,
            // before the editor commits the change.
            if (pageSelectionAttempted != null)
            {
                PageSelectionAttemptedEventArgs eventArgs = new PageSelectionAttemptedEventArgs();

                eventArgs.LogicalPageNumber = this.CurrentSelectedLogicalPageNumber;
                eventArgs.LogicalSideNumber = this.CurrentSelectedLogicalSideNumber;
                
                // Deleted stays at its default when there is no cursor, while the page and side
                // numbers report -1.
                if(this.LogicalPageDocument.PageSelectionCursor != null)
                {
                    eventArgs.Deleted = this.LogicalPageDocument.PageSelectionCursor.Deleted;
                }

                this.pageSelectionAttempted(this, eventArgs);
            }
        }

        /// <summary>
        /// Handel the PageNumberChanged event.
        /// </summary>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">event args.</param>
        private void PageEditor_PageNumberChanged(object sender, EventArgs e)
        {
            // Selection is only moved when it differs from the displayed page, which stops a
            // cursor change from echoing back into another navigation.
            if (this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor == null || this.pageEditor.CurrentDisplayedLogicalPageNumber != this.pageEditorLogicalPageDocumentViewModel.PageSelectionCursor.PageNumber)
            {
                // A single-page range selects just the displayed page, replacing any multi-page
                // selection.
                this.pageEditorLogicalPageDocumentViewModel.SelectPageRange(this.pageEditor.CurrentDisplayedLogicalPageNumber, this.pageEditor.CurrentDisplayedLogicalPageNumber);
                this.pageEditorLogicalPageDocumentViewModel.NavigateToPage(this.pageEditor.CurrentDisplayedLogicalPageNumber);                
            }
        }

        /// <summary>
        /// Trigger documentSourceChanged event
        /// </summary>
        private void PageEditor_DocumentSourceChanged()
        {
            // The editor can raise this off the UI thread; the handler invocation is queued on the
            // application dispatcher so listeners run on the UI thread and after the current work
            // finishes.
            DispatcherCallback dispatcherCallback = delegate
            {
                if (this.documentSourceChanged != null)
                {
                    this.documentSourceChanged();
                }
            };

            // The operation is not awaited, so the caller returns before listeners have run.
            DispatcherOperation dispatcherOperation =
                Application.Current.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                dispatcherCallback);
        }

        /// <summary>
        /// Handel the PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The event arg contains the property name.</param>
        private void PageEditorLogicalPageDocumentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            /*
             * The flag "isPageSelectionChanged" controls that the PageSelectionChanged event is raised only on real value changes,
             * after the object has the default initial values.
             */
            if (e.PropertyName == StringResources.ASR_PageEditorLib_PageEditorLib_PageSelectionCursor())
            {
                // The first cursor change after construction only arms the flag and raises
                // nothing, hiding the initial or default cursor from listeners.
                if (!this.isPageSelectionChanged)
                {
                    this.isPageSelectionChanged = true;
                    return;
                }

                // Only cursor changes are forwarded; other property names are ignored.
                if (pageSelectionChanged != null)
                {
                    PageSelectionChangedEventArgs eventArgs = new PageSelectionChangedEventArgs();

                    eventArgs.LogicalPageNumber = this.CurrentSelectedLogicalPageNumber;
                    eventArgs.LogicalSideNumber = this.CurrentSelectedLogicalSideNumber;

                    if (this.LogicalPageDocument.PageSelectionCursor != null)
                    {
                        eventArgs.Deleted = this.LogicalPageDocument.PageSelectionCursor.Deleted;
                    }

                    this.pageSelectionChanged(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Trigger paginationFinished event.
        /// </summary>
        private void PageEditor_PaginationFinished()
        {
            // Runs synchronously on the thread the editor raised it on, unlike
            // DocumentSourceChanged.
            if (this.paginationFinished != null)
            {
                this.paginationFinished();
            }
        }
    }
    #endregion
}
