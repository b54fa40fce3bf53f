using System;
using System.Windows;
using WELTAREL.PrintPreview.I18N;
using WELTAREL.PrintPreview.Localization;
using static WELTAREL.PrintPreviewApp.PrintPreviewController;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            this.InitializeComponent(); 
            
            // Insert code required on object creation below this point.
            string i18NSourceData = LangData.I18NLang();
            this.Title = LocalizationData.Query(TicketNo.S38226);
            // Inserts Printer.DriverName into the localized S38227 format string.
            PrinterNameText.Text = String.Format(LocalizationData.Query(TicketNo.S38227), Printer.DriverName);
            DescriptionText.Text = LocalizationData.Query(TicketNo.S38229);
            // The I18N language value is appended to the first two link texts; the third is used
            // as is.
            LinksText.Inlines.Add(LocalizationData.Query(TicketNo.S38231) + i18NSourceData);
            LinksText.Inlines.Add(LocalizationData.Query(TicketNo.S38233) + i18NSourceData);
            LinksText.Inlines.Add(LocalizationData.Query(TicketNo.S38234));
            CloseButton.Content = LocalizationData.Query(TicketNo.S134);
        } 
        #region Close Button
        
       
        private void click_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Runs once the window has its native handle. The logo is visible only when the registry
        /// path name contains Const.SYVOZA_KEY; otherwise it is Hidden, not Collapsed, so it still
        /// takes up its layout space.
        /// </summary>
        private void About_SourceInitialized(object sender, EventArgs e)
        {
            string s = "";
            WELTAREL.PrinterLib.Customize.PrvCap prvcap = WELTAREL.PrinterLib.Customize.PrvCapFactory.GetPrvCapData();
            // Without capability data, a fixed fallback name is used for the check below.
            if (prvcap == null)
            {
                s = "01sma";
            }
            else
            {
                s = prvcap.Settings.RegistryPath.name.ToString();
            }

            if (s.Contains(Const.SYVOZA_KEY))
            {
                LogoImage.Source = (System.Windows.Media.ImageSource)this.FindResource(Const.SYVOZA_LOGO);
                LogoImage.Visibility = Visibility.Visible;
            }
            else
            {
                LogoImage.Source = (System.Windows.Media.ImageSource)this.FindResource(Const.SYVOZA_LOGO);
                LogoImage.Visibility = Visibility.Hidden;
            }
        }
    }
}
