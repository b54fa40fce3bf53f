/*
 * A user control whose Spinning dependency property shows busyIndicator while true and hides it
 * while false.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// Interaction logic for RasterizerSpinner.xaml
    /// </summary>
    public partial class RasterizerSpinner : UserControl
    {
        public static readonly DependencyProperty SpinningProperty =
            DependencyProperty.Register("Spinning", typeof(bool), typeof(RasterizerSpinner), new PropertyMetadata(false, new PropertyChangedCallback(SpinningChanged)));

        private static void SpinningChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var spinner = (RasterizerSpinner)obj;
            // Hidden rather than Collapsed, so the indicator keeps its layout space while it is
            // not spinning.
            spinner.busyIndicator.Visibility = ((bool)args.NewValue ? Visibility.Visible : Visibility.Hidden);
        }


        public RasterizerSpinner()
        {
            InitializeComponent();
            // The default of false never triggers the change callback, so the indicator is hidden
            // here to match it. At design time it is left visible for the designer.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                busyIndicator.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets or gets whether to spin the image.
        /// </summary>
        public bool Spinning
        {
            get { return (bool)GetValue(SpinningProperty); }
            set { SetValue(SpinningProperty, value); }
        }
    }
}
