using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// Interaction logic for SheetView.xaml
    /// </summary>
    public partial class SheetView : UserControl
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public SheetView()
        {
            // All behaviour of this view is defined in XAML.
            InitializeComponent();                       
        }
    }
}
