/*
 * Exposes a preview's page navigation to a bound view. Four commands go to the first, previous,
 * next or last page through an INavigable model, and properties show the current page and the page
 * total. The two-argument constructor subscribes to change events of the model and the preview
 * document and turns each one into PropertyChanged notifications under the names held in the
 * constants. Dispose removes those subscriptions again. The parameterless constructor leaves both
 * fields null, so its commands carry no action, NavEnabled is false, and the page properties need
 * the other constructor.
 */
using System;
using System.Windows.Input;
using WELTAREL.PreviewAreaControlLib.Command;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PreviewDocument;

namespace WELTAREL.PreviewAreaControlLib.ViewModel
{
    public class NavigationViewModel : BaseViewModel, IDisposable
    {
        #region Constant

        /// <summary>
        /// Names passed to OnPropertyChanged; each must equal the name of the property it
        /// refreshes, or bound views keep showing the old value.
        /// </summary>
        private const string ConstTotalPages = "TotalPages";
        private const string ConstTotalPagesText = "TotalPagesText";
        private const string ConstCurrentPage = "CurrentPage";

        #endregion

        #region Field

        private INavigable m_NavigationModel;
        private IPreviewDocument m_PreviewDocument;

        private bool disposed;

        #endregion

        #region Propperty

        public ICommand FirstPage { get; private set; }
        public ICommand PrevPage { get; private set; }
        public ICommand NextPage { get; private set; }
        public ICommand LastPage { get; private set; }

        /// <summary>
        /// Shown one-based over the model's zero-based SelectedIndex: index 0 reads as "1", and
        /// entering "3" sets index 2. int.Parse throws FormatException on text such as "" or "abc",
        /// and no range check happens here, so "0" hands -1 to the model.
        /// </summary>
        public String CurrentPage
        {
            get
            {
                return (m_NavigationModel.SelectedIndex + 1).ToString();
            }
            set
            {
                int pageIndex = int.Parse(value);
                m_NavigationModel.SelectedIndex = pageIndex - 1;
            }
        }

        /// <summary>
        /// The setter ignores any value, so the text always follows the model's TotalCount.
        /// </summary>
        public String TotalPagesText
        {
            get
            {
                return m_NavigationModel.TotalCount.ToString();
            }
            set
            {
            }
        }

        public int TotalPages
        {
            get { return m_NavigationModel.TotalCount; }
        }

        public bool NavEnabled
        {
            get { return !(null == m_NavigationModel); }
        }

        #endregion

        #region Method

        #region Constructor

        public NavigationViewModel()
        {
            this.FirstPage = new PreviewAreaCommand((Action<object>)null);
            this.PrevPage = new PreviewAreaCommand((Action<object>)null);
            this.NextPage = new PreviewAreaCommand((Action<object>)null);
            this.LastPage = new PreviewAreaCommand((Action<object>)null);
        }

        /// <summary>
        /// Each of the four handlers attached here stays attached until Dispose, and through them
        /// the model and the document hold a reference to this view model.
        /// </summary>
        public NavigationViewModel(INavigable navigationModel, IPreviewDocument previewDocument)
        {
            m_NavigationModel = navigationModel;
            m_PreviewDocument = previewDocument;

            m_NavigationModel.LogicalPageNumberChanged += OnNavigationModelLogicalPageNumberChanged;
            m_PreviewDocument.PageCountChanged += OnPreviewDocumentPageCountChanged;
            m_NavigationModel.TotalCountChanged += OnNavigationModelTotalCountChanged;
            m_NavigationModel.SelectedIndexChanged += OnNavigationModelSelectedIndexChanged;

            this.FirstPage = new PreviewAreaCommand(
                param => EventFirstPage(),
                param => CanFirstPage());
            this.PrevPage = new PreviewAreaCommand(
                param => EventPrevPage(),
                param => CanPrevPage());
            this.NextPage = new PreviewAreaCommand(
                param => EventNextPage(),
                param => CanNextPage());
            this.LastPage = new PreviewAreaCommand(
                param => EventLastPage(),
                param => CanLastPage());
        }

        #endregion

        #region Event Handler

        private void OnNavigationModelSelectedIndexChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(ConstCurrentPage);
        }

        /// <summary>
        /// CurrentPage is raised along with both total properties, so the bound page number is read
        /// again whenever the count changes.
        /// </summary>
        private void OnNavigationModelTotalCountChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(ConstTotalPages);
            OnPropertyChanged(ConstTotalPagesText);
            OnPropertyChanged(ConstCurrentPage);
        }

        private void OnNavigationModelLogicalPageNumberChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(ConstCurrentPage);
        }

        /// <summary>
        /// Unlike the model's count event, this one leaves CurrentPage alone.
        /// </summary>
        private void OnPreviewDocumentPageCountChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(ConstTotalPages);
            OnPropertyChanged(ConstTotalPagesText);
        }

        #endregion

        #region Commands

        private void EventFirstPage()
        {
            m_NavigationModel.GoToFirst();
        }

        private void EventPrevPage()
        {
            m_NavigationModel.GoToPrev();
        }

        private void EventNextPage()
        {
            m_NavigationModel.GoToNext();
        }

        private void EventLastPage()
        {
            m_NavigationModel.GoToLast();
        }

        /// <summary>
        /// First page shares the previous-page test and last page shares the next-page test, so
        /// each is enabled only when a step in that direction is possible.
        /// </summary>
        private bool CanFirstPage()
        {
            return m_NavigationModel.CanGoToPrev();
        }

        private bool CanPrevPage()
        {
            return m_NavigationModel.CanGoToPrev();
        }

        private bool CanNextPage()
        {
            return m_NavigationModel.CanGoToNext();
        }

        private bool CanLastPage()
        {
            return m_NavigationModel.CanGoToNext();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only Dispose() calls this, always with true; a second call finds nothing to do beyond
        /// setting the flag again.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    m_NavigationModel.LogicalPageNumberChanged -= OnNavigationModelLogicalPageNumberChanged;
                    m_PreviewDocument.PageCountChanged -= OnPreviewDocumentPageCountChanged;
                    m_NavigationModel.TotalCountChanged -= OnNavigationModelTotalCountChanged;
                    m_NavigationModel.SelectedIndexChanged -= OnNavigationModelSelectedIndexChanged;
                }
            }

            this.disposed = true;
        }

        #endregion

        #endregion
    }
}
