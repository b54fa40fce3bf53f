using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// Interaction logic for PageView.xaml
    /// </summary>
    public partial class PageView : UserControl
    {
        private IPageEditorSheetSidePageViewModel _pageRecieverSideViewModel = null;

        /// <summary>
        /// constructor
        /// </summary>
        public PageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext changed: keeps the page view model
        /// </summary>
        public void PageView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext that is not a page view model throws; null and the
            // disconnected source, set when the context is cleared, are ignored.
            if (this.DataContext is IPageEditorSheetSidePageViewModel) {
                _pageRecieverSideViewModel = this.DataContext as IPageEditorSheetSidePageViewModel;
            }
            else if (this.DataContext == null || this.DataContext == BindingOperations.DisconnectedSource) {
            }
            else {
                throw new Exception(PageEditorViewModelViewLib.Properties.ASSEMBLY_INFORMATION.Page_View_XAML);
            }
        }

        /// <summary>
        /// Mouse down: selects a page range with Shift, otherwise a single page
        /// </summary>
        public void PageView_MouseDownButtonEventHandler(object sender, MouseButtonEventArgs e)
        {
            // Either Shift key turns the click into a range selection; every other click selects
            // one page.
            if (Keyboard.IsKeyDown(Key.LeftShift)
              || Keyboard.IsKeyDown(Key.RightShift)) {
                // Marked handled in both branches so the click goes no further up the tree.
                e.Handled = true;
                _pageRecieverSideViewModel.SelectPageRangeCommand();
            }
            else {
                e.Handled = true;
                _pageRecieverSideViewModel.SelectSinglePageCommand();
            }
        }

    }
}
