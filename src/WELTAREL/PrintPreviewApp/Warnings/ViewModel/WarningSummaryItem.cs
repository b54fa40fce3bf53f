namespace WELTAREL.PrintPreviewApp.Warnings.ViewModel
{
    /// <summary>
    /// Defines the kinds of warnings shown in the warning summary pane.
    /// </summary>
    public enum EWarningType
    {
        /// <summary>
        /// Warning about the device.
        /// </summary>
        Device = 0,

        /// <summary>
        /// Warning about a page.
        /// </summary>
        Page = 1
    }

    /// <summary>
    /// Describes the item shown in the warning summary pane in the menu area.
    /// </summary>
    public interface IWarningSummaryItem
    {
        /// <summary>
        /// Gets warning type.
        /// </summary>
        /// <remarks>
        /// This is intended for being bound to an image in xaml definition.
        /// </remarks>
        EWarningType WarningType
        {
            // Only a getter is declared, so a xaml binding to WarningType has to be one-way. WPF
            // rejects a two-way binding to a read-only property.
            get;
        }
    }
}
