using System.Windows.Controls;
using System.Windows;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// Interaction logic for PageEditorView.xaml
    /// </summary>
    public partial class PageEditorView : UserControl
    {
        private IPageEditorViewModel _pageEditorViewModel;

        /// <summary>
        /// Public constructor
        /// </summary>
        public PageEditorView()
        {
            InitializeComponent();
        }

        private void PageEditorDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null or disconnected DataContext during teardown simply releases the view model.
            if (this.DataContext is IPageEditorViewModel)
            {
                _pageEditorViewModel = this.DataContext as IPageEditorViewModel;
            }
            else if (this.DataContext == null || this.DataContext == System.Windows.Data.BindingOperations.DisconnectedSource)
            {
                _pageEditorViewModel = null;
            }
            else
            {
                // Any other DataContext that is not an IPageEditorViewModel is rejected at once, rather
                // than letting bindings fail silently later.
                throw new System.Exception("DataContext for PageEditorView is not the right type");
            }
        }
    }
}
