using System.Windows;
using System.Windows.Controls;
using WELTAREL.PrintPreview.Localization;
using PageEditorViewModelViewLib.PaginatedDocumentViewViewModel;


namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    /// <summary>
    /// This Class is View of PrintSettingBadge
    /// </summary>
    public class PrintSettingBadgeView : Button
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintSettingBadgeView()
        {
        }
    }
}
