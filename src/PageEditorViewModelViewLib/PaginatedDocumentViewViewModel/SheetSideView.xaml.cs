/*
 * WPF user control whose code-behind adds no logic beyond building its XAML-defined content when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using WELTAREL.PreviewAreaControlLib.View;
using WELTAREL.PreviewDocument;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// Interaction logic for SheetSideView.xaml
    /// </summary>
    public partial class SheetSideView : UserControl
    {
         public SheetSideView()
         {
            // Builds the element tree declared in the XAML; without this call the control shows
            // nothing.
            this.InitializeComponent();
          }
    }
}
