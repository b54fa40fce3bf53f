using System.Windows;

namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// The numeric order is implicit from zero, so reordering members changes any stored or
    /// compared integer values.
    /// </summary>
    public enum EPrintPreviewDialog : int
    {
        MergeJobView,
        GoToSpecifiedPageDialog,
        ManualZoomDialog,
        SelectPagesDialog,
        WarningDetailsDialogView,
        WarningSettingsView,
        About
    }
    
    /// <summary>
    /// Factory for getting dialogs
    /// </summary>
    interface IPrintPreviewDialogsFactory
    {
        /// <summary>
        /// Get the wanted dialog.
        /// </summary>
        Window GetDialogView(EPrintPreviewDialog dialog);
    }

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
            // An unknown value falls to default and returns null, so callers must check before
            // showing the dialog.
            Window result = null;
            switch (dialog)
            {
                case EPrintPreviewDialog.MergeJobView:
                    // Each call builds a new window; a closed WPF window cannot be shown again, so
                    // instances are never reused.
                    result = new JobListArea.MergeJobView();
                    break;
                case EPrintPreviewDialog.GoToSpecifiedPageDialog:
                    result = new Menu_Dialogs.GoToSpecifiedPageDialog();
                    break;
                case EPrintPreviewDialog.ManualZoomDialog:
                    result = new Menu_Dialogs.ManualZoomDialog();
                    break;
                case EPrintPreviewDialog.SelectPagesDialog:
                    result = new Menu_Dialogs.SelectPagesDialog();
                    break;
                case EPrintPreviewDialog.WarningDetailsDialogView:
                    result = new Warnings.View.WarningDetailsDialogView();
                    break;
                case EPrintPreviewDialog.WarningSettingsView:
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
