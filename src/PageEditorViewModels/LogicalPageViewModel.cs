using System;
using System.ComponentModel;

using System.Windows;

using PageEditorLib;
using PageEditorLib.PageEditorWarnings;

using PageEditorSharedDataLib;

using PageEditorViewModelViewLib;
using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;

using WELTAREL.Rasterizer;
using WELTAREL.XpsDocument;

using Localization;

namespace PageEditorViewModels
{
    // represents one side of a sheet.
    internal partial class LogicalPageViewModel : IPageEditorLogicalPageViewModel, IDeletable, IUndeletable, ISelectable, IFocusable, INotifyPropertyChanged, IDisposable
    {
        // Fields:
        private PageEditorWarningViewModel warning;                 // warning for this page

        private PageEditorBadgedPage page;                          // contains model(s) used in this view model.
        private IPageEditorLogicalPageDocumentCommands commands;    // commands used in this view model.
        private IPaginatedDocumentSearcher paginationSearcher;      // provides data used to calculate the 
                                                                    // page number but the view model itself does not
                                                                    // do any pagination calculation.
        private int pageNumber = -1;                // if this page is valid, this is its page number in the logical document. -1 if invalid page. (set by the view) 
        private IFixedPageSpecifier fixedPageSpec;  // fixed page specifier to be used to refer to this page

        private bool selected;                      // true if the page has been selected by the user.
        private bool focused;                       // true if the page is focused.
        private PropertyChangedEventHandler m_PropertyChanged;


        // Constructor
        // parameter page: A page valid to be used in this view model. CANNOT BE NULL.
        // parameter paginationSearcher: page level settings searcher. CANNOT BE NULL.
        // parameter commands: page level commands object. CANNOT BE NULL.
        public LogicalPageViewModel(PageEditorBadgedPage page, IPaginatedDocumentSearcher paginationSearcher, IPageEditorLogicalPageDocumentCommands commands)
        {
            // All three arguments are checked together, so a null in any one of them leaves the
            // instance unbuilt and raises one generic exception that does not name the parameter.
            if ((page != null) && (commands != null) && (paginationSearcher != null))
            {
                this.page = page;
                // The page's PropertyChanged handler is attached here and detached in Dispose, so
                // a view model that is never disposed stays reachable from the page.
                this.page.PropertyChanged += new PropertyChangedEventHandler(PageChanged);

                this.commands = commands;
                
                // set the specifier
                fixedPageSpec = new FixedPageSpecifier(this.page.GetXpsReaderDelegate, this.page.Uri);

                this.paginationSearcher = paginationSearcher;
            }
            else
            {
                // This throws a plain Exception, not an ArgumentNullException, so callers that
                // catch ArgumentNullException will not see it.
                throw new Exception(StringResources.Key_PageEditor_ArgumentNull);
            }
        }


        // IPageEditorPageViewModel implementations below:

        #region IPageEditorPageViewModel

        // returns true if the page is in landscape mode.
        public bool? IsLandscape
        {
            get { return page.IsLandscape; }
        }

        // returns the dimensions of the page, measured in 1/96 fractional points.
        public Size? PageSize
        {
            get { return page.PageSize; }
        }

        // returns a reference to the information needed to useCreateFixedPage for this page.
        public IFixedPageSpecifier FixedPageInfo
        {
            get { return fixedPageSpec; }
        }

        // returns the XPS reader delegate.
        public GetXpsPackageReaderDelegate GetXpsReaderDelegate 
        {
            get { return this.page.GetXpsReaderDelegate; }
        }

        // returns or sets the page number of this page in the collated logical document.
        // returns -1 if the page doesn't exist.
        public int PageNumber 
        {
            // This holds -1 until the view assigns a number.
            get { return pageNumber; }
            set 
            { 
                pageNumber = value;
                // Setting this raises a change notification every time, even when the value is the
                // same.
                OnPropertyChanged(StringResources.Key_PageEditor_PageNumber);
            }
        }

        public int LogicalSideNumber
        {
            // This is looked up through the searcher on every read and is not cached, so its value
            // follows the current pagination state; -1 marks a side that cannot be selected.
            get { return paginationSearcher.GetSheetSideLogicalNumber(this.Uri); }
        }

        public Uri Uri{ get { return this.page.Uri; }}

        // returns or sets the warning for this page. can be set to null to clear warnings.
        public PageEditorWarningViewModel Warning
        {
            get { return warning; }
            set 
            { 
                warning = value;
                // Assigning null clears the warning, and it still raises the summary change
                // notification.
                OnPropertyChanged(StringResources.Key_PageEditor_WarningNumberSummary);
            }
        }

        // calls the delegate to specify this page as the selected page only.
        public void SelectSinglePageCommand()
        {
            commands.SelectSinglePage(this);
        }

        // calls the delegate to specify this page in light of the control kye used during selection.
        public void SelectDeselectPageCommand()
        {
            commands.SelectDeselectPage(this);
        }

        // calls the delegate to specify this page in light of the shift key used during selection.
        public void SelectPageRangeCommand()
        {
            commands.SelectPageRange(this);
        }

        // calls the delegate to delete all pages in the selection.
        public void DeleteAllSelectedCommand()
        {
            commands.DeleteSelected();
        }

        public void UndeleteAllSelectedCommand()
        {
            commands.UndeleteSelected();
        }

        public void Delete()
        {
            // This goes through the Deleted setter, so it is silently ignored when IsDeletable
            // returns false.
            Deleted = true;
        }

        public bool Deleted 
        {
            // Each read of this property opens an XPS reader inside the page model.
            get { return page.Deleted; }
            set 
            {
                // Each direction is guarded by its own check, so a request that makes no change,
                // or a page that is not a Normal part, leaves the state as it is and raises no
                // notification.
                if (value == false)
                {
                    if (IsUndeletable())
                    {
                        page.Deleted = value;
                        OnPropertyChanged(StringResources.Key_PageEditor_PageStatus);
                    }
                }
                else
                {
                    if (IsDeletable())
                    {
                        page.Deleted = value;
                        OnPropertyChanged(StringResources.Key_PageEditor_PageStatus);
                    }
                }
            }
        }

        public bool IsDeletable()
        {
            // Only Normal document parts can be deleted or restored; other parts such as covers
            // and blanks always return false here.
            if (!page.IsType(PageEditorDocumentPartType.Normal))
            {
                return false;
            }

            if (page.Deleted)
            {
                return false;
            }

            return true;
        }

        public void Undelete()
        {
            // This goes through the Deleted setter, so it has no effect unless IsUndeletable
            // returns true.
            Deleted = false;
        }

        public bool IsUndeletable()
        {
            if (!page.IsType(PageEditorDocumentPartType.Normal))
            {
                return false;
            }

            if (page.Deleted == false)
            {
                return false;
            }

            return true;
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                // A side that cannot be selected keeps its old value, so a side that is not
                // selectable can never be deselected here either.
                if (IsSelectable())
                {
                    selected = value;
                    OnPropertyChanged(StringResources.Key_PageEditor_SubmittedState);
                }
            }
        }

        public bool IsSelectable()
        {
            // no pages represending front/back cover pages, papersheets, current chapter,
            // or blank pages are selectable.
            if (LogicalSideNumber == -1)
            {
                return false;
            }

            return true;
        }

        public bool Focused
        {
            get { return focused; }
            set
            {
                // No notification is raised for focus, so bindings to Focused do not refresh on
                // their own.
                focused = value;
            }
        }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            // The event is kept in one delegate field, and Combine and Remove are used without
            // locking.
            add { m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(m_PropertyChanged, value); }
            remove { m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(m_PropertyChanged, value); }
        }

        public void Dispose()
        {
            if (page!=null)
            {
                // A new delegate built from the same method and target compares equal, so this
                // removes the handler that was added in the constructor.
                page.PropertyChanged -= new PropertyChangedEventHandler(PageChanged);
            }
        }
    }
}
