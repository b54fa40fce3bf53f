using System.Windows.Controls;

namespace WELTAREL.PreviewAreaControlLib.View
{
    /// <summary>
    /// Interaction logic for DisplayModeView.xaml
    /// </summary>
    public partial class DisplayModeView : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the label and combo box get no content here.
        /// </summary>
        public DisplayModeView()
        {
            this.InitializeComponent();
        }

    }
}
