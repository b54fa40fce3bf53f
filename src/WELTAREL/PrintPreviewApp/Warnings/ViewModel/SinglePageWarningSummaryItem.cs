/*
 * Groups the warnings of one logical page and ties them to an IPageEditor. The constructor
 * subscribes to the editor's page-changed event, so IsSelected is announced again whenever the
 * page changes. IsSelected itself compares PageNumber with the editor's current page on each read.
 * SelectCommand marks every grouped warning visited and moves the editor to this page, but only
 * while the editor is Ready. Dispose removes the subscription; until then the editor's event holds
 * a reference to the item.
 */
using System;

using System.ComponentModel;
using System.Collections.ObjectModel;

using PageEditorLib;
using WELTAREL.PrintPreviewApp.Data;

namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class SinglePageWarningSummaryItem : IWarningSummaryItem, IDisposable, INotifyPropertyChanged
    {
        #region Constants

        private const string OPTION_IsSelected = "IsSelected";
        #endregion

        private IPageEditor pageEditor = null;
        private bool disposed = false;

        #region Public Properties
        public EWarningType WarningType {
            get {
                return EWarningType.Page;
            }
        }

        /// <summary>
        /// Starts empty, and this class never adds to it.
        /// </summary>
        public ObservableCollection<PageWarningSummaryItem> PageWarningList { get; private set; }

        public int PageNumber { get; private set; }

        public bool IsSelected {
            get {
                return PageNumber == pageEditor.CurrentDisplayedLogicalPageNumber;
            }
        }

        public System.Windows.Input.ICommand SelectCommand { get; private set; }
        #endregion

        public SinglePageWarningSummaryItem(int pageNumber, IPageEditor pageEditor)
        {
            this.PageNumber = pageNumber;
            this.pageEditor = pageEditor;

            this.PageWarningList = new ObservableCollection<PageWarningSummaryItem>();
            // The command parameter is ignored; selection always targets this item's PageNumber.
            this.SelectCommand = new AppCommand((param) => {
                PageEditor_CurrentDisplayedLogicalPageNumberChanged(this.PageNumber);
            }, (param) => {
                return this.pageEditor.Status == PageEditorStatus.Ready;
            });

            this.pageEditor.CurrentDisplayedLogicalPageNumberChanged += new EventHandler(PageEditor_CurrentDisplayedLogicalPageNumberChanged);
        }

        /// <summary>
        /// Sets IsVisited on each warning first, so each one raises its own change notification,
        /// and then points the editor at this page.
        /// </summary>
        void PageEditor_CurrentDisplayedLogicalPageNumberChanged(int pageNumber)
        {
            foreach (var pw in this.PageWarningList) {
                pw.IsVisited = true;
            }
            this.pageEditor.CurrentDisplayedLogicalPageNumber = PageNumber;
        }

        /// <summary>
        /// Matches the EventHandler signature and only re-raises IsSelected; the value itself is
        /// recomputed on the next read.
        /// </summary>
        void PageEditor_CurrentDisplayedLogicalPageNumberChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(OPTION_IsSelected);
        }

        #region Dispose

        //implementation of IDisposal
        ~SinglePageWarningSummaryItem()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        public void Dispose()
        {
            // The bulk of the clean-up code is implemented in Dispose(bool)
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed) {
                if (disposing) {
                    // A new delegate over the same target and method compares equal to the one
                    // added in the constructor, so this removes that subscription.
                    this.pageEditor.CurrentDisplayedLogicalPageNumberChanged -= new EventHandler(PageEditor_CurrentDisplayedLogicalPageNumberChanged);
                }

                // The finalizer reaches here with disposing false and only sets the flag, leaving
                // the editor untouched; later calls do nothing.
                this.disposed = true;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
