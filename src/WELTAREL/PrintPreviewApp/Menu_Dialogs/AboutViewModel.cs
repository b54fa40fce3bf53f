using WELTAREL.PrintPreview.Localization;
using System;
using System.Linq;
using System.Text;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    public class AboutViewModel : IDisposable
    {        
        /// <summary>
        /// Gets or sets the core KPDVersion content.
        /// </summary>
        /// <value>The Core KPDVersion content.</value>
        public string CoreKPDVersionContent { set; get; }

        /// <summary>
        /// Gets or sets the app KPDVersion content.
        /// </summary>
        /// <value>The app KPDVersion content.</value>
        public string AppVersion { set; get; }

        public AboutViewModel(string Ver_App,string Ver_Core,string Ver_PrvOption, string Ver_PrvCap, string Ver_PrvCst)
        {
            StringBuilder sbKPDVersion = new StringBuilder();

            // If the localized lookup comes back empty, the resource text is used as a format
            // pattern with the core version placed into it. Otherwise the version is appended
            // after a space separator.
            string coreItem = LocalizationData.Query(LocalizationDataItem.About_KPDVersionCoreKPD);
           if (coreItem == string.Empty)
            {
                coreItem = Resource.About_KPDVersionCoreKPD;
                coreItem = string.Format(coreItem, Ver_Core);
            }
            else
            {
                coreItem = coreItem + Resource.StringFormatSpace + Ver_Core;
            }

            string extItem = LocalizationData.Query(LocalizationDataItem.About_KPDVersionRenderingObject);

            // This uses the same fallback. The line carries the option, capability and custom
            // versions plus the platform text, joined by the comma resource when the localized
            // text is used.
            if (extItem == string.Empty)
            {
                extItem = Resource.About_KPDVersionRenderingObject;
                extItem = string.Format(extItem, Ver_PrvOption, Ver_PrvCap, Ver_PrvCst, LocalizationData.Query(LocalizationDataItem.About_OptionType_Platform));
            }
            else
            {
                extItem = extItem + Resource.StringFormatSpace + Ver_PrvOption + Resource.StringFormatComma + Ver_PrvCap + Resource.StringFormatComma +
                Ver_PrvCst + Resource.StringFormatComma + LocalizationData.Query(LocalizationDataItem.About_OptionType_Platform);
            }

            // The core line ends with a newline and the rendering-object line has no trailing
            // newline.
            sbKPDVersion.AppendLine(coreItem);
            sbKPDVersion.Append(extItem);
            CoreKPDVersionContent = sbKPDVersion.ToString();

            AppVersion = Ver_App;
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="AboutViewModel"/> is reclaimed by garbage collection.
        /// </summary>
        ~AboutViewModel()
        {
            // Dispose(bool) has an empty body, so finalization performs no cleanup here.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {

        }

        /// <summary>
        /// Releases all resources used by this <see cref="AboutViewModel"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
