/*
 * Creates a dialog window for the requested EPrintPreviewDialog value, picking the concrete window
 * class through a switch. Each call builds a fresh window instance, so callers never share one
 * window between requests.
 */
using System.Windows;

namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// Factory for getting dialogs
    /// </summary>
    internal class PrintPreviewDialogsFactory : IPrintPreviewDialogsFactory
    {
        /// <summary>
        /// Get the wanted dialog.
        /// </summary>
        /// <param name="dialog"></param>
        /// <returns></returns>
        public Window GetDialogView(EPrintPreviewDialog dialog)
        {
            // Stays null for any value that has no case, so an unmapped dialog gives the caller
            // null rather than an exception.
            Window result = null;
            switch (dialog)
            {
                case EPrintPreviewDialog.MergeJob:
                    result = new JobListArea.MergeJobView();
                    break;
                case EPrintPreviewDialog.GoToPage:
                    result = new Menu_Dialogs.GoToSpecifiedPageDialog();
                    break;
                case EPrintPreviewDialog.SpecifyZoom:
                    result = new Menu_Dialogs.ManualZoomDialog();
                    break;
                case EPrintPreviewDialog.SelectPage:
                    result = new Menu_Dialogs.SelectPagesDialog();
                    break;
                case EPrintPreviewDialog.WarningDetails:
                    result = new Warnings.View.WarningDetailsDialogView();
                    break;
                case EPrintPreviewDialog.WarningSettings:
                    result = new Warnings.View.WarningSettingsView();
                    break;
                case EPrintPreviewDialog.About:
                    result = new Menu_Dialogs.About();
                    break;
                default:
                    break;
            }
            return result;
        } 
    }
}
