/*
 * Wraps one page warning for a summary list. It reads the page number, runtime type, visited flag
 * and message straight from the wrapped IPageWarning, and builds a display line from a page format
 * string. Setting IsVisited writes through to the warning and raises PropertyChanged so that bound
 * views refresh.
 */
using System;


using System.ComponentModel;
using WELTAREL.PrintPreviewApp.Data;


namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    public class PageWarningSummaryItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Composite format whose argument 0 receives the page number in Detail; only the
        /// two-argument constructor assigns it.
        /// </summary>
        private string PageIsVisitedTextFormat;

        private IPageWarning pageWarning;

        public int PageNumber {
            get {
                return this.pageWarning.PageNumber;
            }
        }

        public Type WarningType {
            get {
                return this.pageWarning.GetType();
            }
        }

        public bool IsVisited {
            get {
                return this.pageWarning.IsVisited;
            }
            set {
                this.pageWarning.IsVisited = value;
                // Raised on every set, even when the value is unchanged, since nothing compares
                // old and new first.
                OnPropertyChanged(WELTAREL.PrintPreviewApp.Data.MergedValue.V_3ACE598);
            }
        }

        public string Detail {
            get {
                // The formatted page text comes first, then a fixed separator constant, then the
                // warning's own message.
                return String.Format(this.PageIsVisitedTextFormat, this.pageWarning.PageNumber) + WELTAREL.PrintPreviewApp.Data.MergedValue.V_3595F3D + this.pageWarning.WarningMessage;
            }
        }

        public PageWarningSummaryItem(IPageWarning pageWarning)
        {
            this.pageWarning = pageWarning;
        }

        public PageWarningSummaryItem(IPageWarning pageWarning, string DetailPageTextFormat)
        {
            this.pageWarning = pageWarning;
            this.PageIsVisitedTextFormat = DetailPageTextFormat;
        }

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
