namespace WELTAREL.PrintPreviewApp
{
    using System;
    using System.Windows;
    using WELTAREL.PreviewAreaControlLib;
    using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;

    /// <summary>
    /// Identifies the dialogs of the print preview application.
    /// </summary>
    public enum EPrintPreviewDialog
    {
        MergeJob = 0,
        GoToPage = 1,
        SpecifyZoom = 2,
        SelectPage = 3,
        WarningDetails = 4,
        WarningSettings = 5,
        About = 6
    }

    /// <summary>
    /// Describes how to handle the FlashingWindowChecked event.
    /// </summary>
    /// <param name="sender">The object which raised the event.</param>
    /// <param name="e">The event arguments.</param>
    public delegate void FlashingWindowCheckedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Describes the main view of the print preview application.
    /// </summary>
    public interface IPrintPreviewAppView
    {
        IPreviewArea PreviewDisplay { get; }

        FrameworkElement PageEditor { get; }

        IPageEditorLogicalPageDocumentView PageEditorProperties { get; }

        FrameworkElement JobList { get; }

        FrameworkElement Warnings { get; }

        FrameworkElement WarningNavigation { get; }

        FrameworkElement PrintSavings { get; }

        void OpenView();

        void CloseView();

        Window WindowInstance { get; }

        /// <summary>
        /// Icon, buttons and default answer are nullable, so any of them may be left out.
        /// </summary>
        MessageResult ShowMessage(string message, string caption, MessageIcon? icon, MessageResponse? possibleResponse, MessageResult? defaultResult);

        /// <summary>
        /// The out file name is assigned even when false is returned. Use it only when the result
        /// is true.
        /// </summary>
        bool SaveFileAs(out string filename);
    }

    /// <summary>
    /// Describes the factory creating the dialogs.
    /// </summary>
    public interface IPrintPreviewDialogsFactory
    {
        /// <summary>
        /// Returns a Window for the requested dialog kind, so callers choose between Show and
        /// ShowDialog themselves.
        /// </summary>
        Window GetDialogView(EPrintPreviewDialog dialog);
    }

    /// <summary>
    /// Defines the icon shown with a message.
    /// </summary>
    public enum MessageIcon
    {
        None = 0,
        Information = 1,
        Question = 2,
        Warning = 3,
        Error = 4
    }

    /// <summary>
    /// Defines the buttons offered by a message.
    /// </summary>
    public enum MessageResponse
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 2,
        YesNo = 3
    }

    /// <summary>
    /// Defines the answer given to a message.
    /// </summary>
    public enum MessageResult
    {
        /// <summary>
        /// None is zero, so a MessageResult that was never set means no answer was given.
        /// </summary>
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 3,
        No = 4
    }
}
