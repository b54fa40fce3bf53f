/*
 * Top-level view model for the page editor. It wraps an IPageEditor, builds a paginated document
 * view model over the editor's paginated document, and publishes a set of command delegates. Each
 * delegate is bound in the constructor to a private provider. Providers that select, delete,
 * undelete or add a print-setting tool forward to the paginated document view model. Providers for
 * print tickets and refresh go to the editor. A refresh clears view-model selections before asking
 * the editor to refresh, while setting a print ticket refreshes the editor without clearing them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows.Data;
using System.Xml;
using PageEditorLib;
using PageEditorSharedDataLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PageEditorViewModel : IPageEditorViewModel, INotifyPropertyChanged
    {
        #region private and internal fields 
        private SelectSinglePageCommandDelegate mSelectSinglePageCommand;
        private SelectDeselectPageCommandDelegate mSelectDeselectPageCommand;
        private SelectPageRangeCommandDelegate mSelectPageRangeCommand;

        private SelectJobCommandDelegate mSelectJobCommand;
        private SelectDeselectJobCommandDelegate mSelectDeselectJobCommand;

        private AddPrintSettingToolToSelectedCommandDelegate mAddPrintSettingToolToSelectedCommand;

        private DeleteSelectedCommandDelegate mDeleteSelectedCommand;
        private UndeleteSelectedCommandDelegate mUndeleteSelectedCommand;

        private GetJobPrintTicketCommandDelegate mGetJobPrintTicketCommand;
        private SetJobPrintTicketCommandDelegate mSetJobPrintTicketCommand;

        private PaginationRefreshCommandDelegate mPaginationRefreshCommand;

        private MoveFocusToNextPageCommandDelegate mMoveFocusToNextPageCommand;
        private MoveFocusToPreviousPageCommandDelegate mMoveFocusToPreviousPageCommand;
        private MoveFocusToJobCommandDelegate mMoveFocusToJobCommand;
        private MoveFocusToPagesCommandDelegate mMoveFocusToPagesCommand;

        private IPageEditor mPageEditor;
        private IPageEditorPaginatedDocumentViewModel mPaginatedDocument;

        private CompositeCollection mParts;
        #endregion private and internal fields

        private static string CurrentSelectedLogicalSideNumberPropertyName = Resources.CurrentSelectedLogicalSideNumber;

        public PageEditorViewModel(IPageEditor pageEditor)
        {
            // A null editor is rejected with a plain Exception that carries a resource message.
            if (pageEditor != null)
            {
                this.mParts = new CompositeCollection();
                // The editor must be stored first, because the next step reads its
                // PaginatedDocument to build the document view model and hands this instance to it
                // twice.
                this.mPageEditor = pageEditor;

                // create paginated document based on PageEditor
                this.mPaginatedDocument = new PageEditorPaginatedDocumentViewModel(this, this.mPageEditor.PaginatedDocument, this);

                // initialize PageEditorViewModel as command provider
                this.mSelectSinglePageCommand = this.SinglePageCommandProvider;
                // Each command field holds a delegate to one of the private providers on this
                // instance. The public properties return these same delegate objects, so a caller
                // can invoke a provider without a reference to this class. The providers
                // dereference mPaginatedDocument or mPageEditor, both assigned above.
                this.mSelectDeselectPageCommand = this.DeselectPageCommandProvider;
                this.mSelectPageRangeCommand = this.PageRangeCommandProvider;

                this.mSelectJobCommand = this.SelectJobCommandProvider;
                this.mSelectDeselectJobCommand = this.DeselectJobCommandProvider;

                this.mAddPrintSettingToolToSelectedCommand = this.AddPrintSettingToolToSelectedCommandProvider;

                this.mDeleteSelectedCommand = this.DeleteSelectedCommandProvider;
                this.mUndeleteSelectedCommand = this.UndeleteSelectedCommandProvider;

                this.mGetJobPrintTicketCommand = this.GetJobPrintTicketCommandProvider;
                this.mSetJobPrintTicketCommand = this.SetJobPrintTicketCommandProvider;

                // The refresh command routes through Refresh, so invoking it also resets
                // selections.
                this.mPaginationRefreshCommand = this.PaginationRefreshCommandProvider;

                this.mMoveFocusToNextPageCommand = this.MoveFocusToNextPageCommandProvider;
                this.mMoveFocusToPreviousPageCommand = this.MoveFocusToPreviousPageCommandProvider;
                this.mMoveFocusToJobCommand = this.MoveFocusToJobCommandProvider;
                this.mMoveFocusToPagesCommand = this.MoveFocusToPagesCommandProvider;
            }
            else throw new Exception(Resources.ConstructionFailed);
        }
        #region IPageEditorViewModel interface implementation

        public IPageEditorPaginatedDocumentViewModel PaginatedDocument
        {
            get { return this.mPaginatedDocument; }
        }

        public void ResetSelections()
        {
            // Selection state lives in the paginated document view model, so resetting is
            // delegated to it.
            this.mPaginatedDocument.ResetSelections();
        }

        public void Refresh()
        {
            // Selections on the view-model side are cleared first, then the editor refreshes its
            // own data.
            this.ResetSelections();
            this.mPageEditor.Refresh();
        }

        public int CurrentSelectedLogicalSideNumber
        {
            get
            {
                // The value is asked of the document view model on every read, and no change
                // notification is raised here.
                return this.mPaginatedDocument.CurrentSelectedLogicalSideNumber();
            }
        }

        string IPageEditorViewModel.CurrentSelectedLogicalSideNumberProperty
        {
            // This is an explicit interface member, reachable only through IPageEditorViewModel.
            // It returns the resource string used as this property's name.
            get { return PageEditorViewModel.CurrentSelectedLogicalSideNumberPropertyName; }
        }

        public void UpdateDisplayedLogicalSides(System.Collections.Generic.List<int> displayedSides)
        {
            throw new NotSupportedException();
        }
        #endregion IPageEditorViewModel interface implementation

        #region read-only Commands -- private providing methods
        private void PaginationRefreshCommandProvider()
        {
            // This is identical to calling Refresh: selections are reset, then the editor
            // refreshes.
            this.Refresh();
        }

        /// <summary>
        /// The selection and job providers pass their argument unchanged to the paginated document
        /// view model, which applies the selection change.
        /// </summary>
        private void SinglePageCommandProvider(IPageEditorSheetSidePageViewModel pageToSelect)
        {
            this.mPaginatedDocument.SelectSinglePage(pageToSelect);
        }

        private void DeselectPageCommandProvider(IPageEditorSheetSidePageViewModel pageToDeselect)
        {

            this.mPaginatedDocument.SelectDeselectPage(pageToDeselect);
        }

        private void PageRangeCommandProvider(IPageEditorSheetSidePageViewModel rangeBorderPage)
        {
            this.mPaginatedDocument.SelectPageRange(rangeBorderPage);
        }

        private void SelectJobCommandProvider(IPageEditorPaginatedDocumentViewModel jobToSelect)
        {
            this.mPaginatedDocument.SelectJob(jobToSelect);
        }

        private void DeselectJobCommandProvider(IPageEditorPaginatedDocumentViewModel jobToDeselect)
        {
            this.mPaginatedDocument.SelectDeselectJob(jobToDeselect);
        }

        private void AddPrintSettingToolToSelectedCommandProvider(IPrintSettingTool toolToAdd)
        {
            // The document view model decides which items count as selected and applies the tool
            // to them.
            this.mPaginatedDocument.AddPrintSettingToolToSelected(toolToAdd);
        }

        private void UndeleteSelectedCommandProvider()
        {
            this.mPaginatedDocument.UndeleteSelected();
        }

        private void DeleteSelectedCommandProvider()
        {
            // Deleting and undeleting act on the current selection held by the document view
            // model.
            this.mPaginatedDocument.DeleteSelected();
        }

        private XmlDocument GetJobPrintTicketCommandProvider()
        {
            // The job print ticket is read from the editor as an XmlDocument.
            return this.mPageEditor.GetJobPrintTicket();
        }

        private void SetJobPrintTicketCommandProvider(XmlDocument jobPrintTicket)
        {
            // The new ticket is applied as job settings, then the editor refreshes. This calls the
            // editor directly rather than this.Refresh, so view-model selections are kept.
            this.mPageEditor.SetJobSettings(jobPrintTicket);
            this.mPageEditor.Refresh();
        }

        private void MoveFocusToNextPageCommandProvider()
        {
            throw new NotSupportedException();
        }

        private void MoveFocusToPreviousPageCommandProvider()
        {
            throw new NotSupportedException();
        }

        private void MoveFocusToJobCommandProvider()
        {
            throw new NotSupportedException();
        }

        private void MoveFocusToPagesCommandProvider()
        {
            throw new NotSupportedException();
        }
        #endregion private methods provider for read-only commands

        // Search Parts for the first IPageEditorSheetViewModel instance and return its first front page.
        private IPageEditorSheetSidePageViewModel FindFirstPage()
        {
            foreach (var part in (this.mPaginatedDocument.Parts))
            {
                if (part is IPageEditorSheetViewModel)
                {
                    IPageEditorSheetViewModel sheet = part as IPageEditorSheetViewModel;
                    IPageEditorSheetSidePageViewModel firstPage = sheet.Front.Pages[0];
                    return firstPage;
                }
            }
            return null;
        }

        #region public read-only Commands -- public members
        // These command delegates are provided to other classes through Properties
        public SelectSinglePageCommandDelegate SelectSinglePageCommand
        {
            // Each property returns the delegate created in the constructor, the same instance on
            // every read.
            get { return this.mSelectSinglePageCommand; }
        }

        public SelectDeselectPageCommandDelegate SelectDeselectPageCommand
        {
            get { return this.mSelectDeselectPageCommand; }
        }

        public SelectPageRangeCommandDelegate SelectPageRangeCommand
        {
            get { return this.mSelectPageRangeCommand; }
        }

        public SelectJobCommandDelegate SelectJobCommand
        {
            get { return this.mSelectJobCommand; }
        }

        public SelectDeselectJobCommandDelegate SelectDeselectJobCommand
        {
            get { return this.mSelectDeselectJobCommand; }
        }

        public AddPrintSettingToolToSelectedCommandDelegate AddPrintSettingToolToSelectedCommand
        {
            get { return this.mAddPrintSettingToolToSelectedCommand; }
        }

        public DeleteSelectedCommandDelegate DeleteSelectedCommand
        {
            get { return this.mDeleteSelectedCommand; }
        }

        public UndeleteSelectedCommandDelegate UndeleteSelectedCommand
        {
            get { return this.mUndeleteSelectedCommand; }
        }

        public GetJobPrintTicketCommandDelegate GetJobPrintTicketCommand
        {
            get { return this.mGetJobPrintTicketCommand; }
        }

        public SetJobPrintTicketCommandDelegate SetJobPrintTicketCommand
        {
            get { return this.mSetJobPrintTicketCommand; }
        }

        public PaginationRefreshCommandDelegate PaginationRefreshCommand
        {
            get { return this.mPaginationRefreshCommand; }
        }

        public MoveFocusToPreviousPageCommandDelegate MoveFocusToPreviousPageCommand
        {
            get { throw new NotSupportedException(); }
        }

        public MoveFocusToNextPageCommandDelegate MoveFocusToNextPageCommand
        {
            get { throw new NotSupportedException(); }
        }

        public MoveFocusToJobCommandDelegate MoveFocusToJobCommand
        {
            get { return this.mMoveFocusToJobCommand; }
        }

        public MoveFocusToPagesCommandDelegate MoveFocusToPagesCommand
        {
            get { return this.mMoveFocusToPagesCommand; }
        }
        #endregion public commands

        #region INotifyPropertyChanged event and InvokePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        void InvokePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged event and InvokePropertyChanged
    }
}
