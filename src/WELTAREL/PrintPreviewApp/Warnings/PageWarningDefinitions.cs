namespace WELTAREL.PrintPreviewApp.Warnings
{
    /// <summary>
    /// Defines the kinds of page warnings.
    /// </summary>
    public enum EPageWarning
    {
        /// <summary>
        /// The explicit values keep each kind's number fixed even if members are reordered or new
        /// ones are added.
        /// </summary>
        BlankPage = 0,
        Overflow = 1,
        SmallText = 2
    }

    /// <summary>
    /// Defines the level at which a page warning is detected.
    /// </summary>
    public enum EPageWarningLevel
    {
        /// <summary>
        /// Levels run from the finest unit, a document logical page at 0, up to a whole sheet at 3.
        /// Comparing levels by value follows that order.
        /// </summary>
        DocumentLogicalPage = 0,
        DeviceLogicalPage = 1,
        SheetSide = 2,
        Sheet = 3
    }

    /// <summary>
    /// Defines the state of the warning analyzer.
    /// </summary>
    public enum EWarningAnalyzerStatus
    {
        /// <summary>
        /// Analyzing is zero, so a status field that was never assigned reads as Analyzing rather
        /// than Finished or Error.
        /// </summary>
        Analyzing = 0,
        Finished = 1,
        Error = 2
    }

    /// <summary>
    /// Describes a warning found on a page.
    /// </summary>
    public interface IPageWarning
    {
        /// <summary>
        /// Gets page number that the warning is included in.
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// Gets warning message that should be shown in the warning summary pane.
        /// </summary>
        string WarningMessage { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the warning page has been visited previously.
        /// </summary>
        bool IsVisited { get; set; }

        /// <summary>
        /// Checks whether the warning exists under the given settings.
        /// </summary>
        /// <param name="settings">The page warning settings.</param>
        /// <returns>True if the warning exists.</returns>
        bool IsWarningExist(PageWarningSettings settings);
    }
}
