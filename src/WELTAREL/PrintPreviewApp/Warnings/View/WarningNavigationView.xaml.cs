/*
 * Keeps the control hidden until it has a data context. It is visible whenever DataContext is
 * non-null and collapsed again when DataContext becomes null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using WELTAREL.PrintPreview.Warnings;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.Localization.Help;

namespace WELTAREL.PrintPreviewApp.Warnings.View
{
    /// <summary>
    /// Interaction logic for WarningNavigationView.xaml
    /// </summary>
    public partial class WarningNavigationView : UserControl
    {
        public WarningNavigationView()
        {
            this.InitializeComponent();

            // Starts collapsed, so it takes no layout space until DataContextChanged supplies a
            // value.
            this.Visibility = Visibility.Collapsed;
            this.DataContextChanged += OnDataContextChanged;
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Collapsed rather than Hidden, so the surrounding layout closes up the space.
            if (null == e.NewValue)
                this.Visibility = Visibility.Collapsed;
            else
                this.Visibility = Visibility.Visible;
        }
    }
}
