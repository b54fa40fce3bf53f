namespace WELTAREL.PrintPreviewApp
{
    using WELTAREL.PrintPreviewApp.Warnings;

    /// <summary>
    /// The collection of settings for use with an example print preview app.
    /// </summary>
    public static class PrintPreviewSettings
    {
        /// <summary>
        /// Initializes static members of the PrintPreviewSettings class.
        /// </summary>
        static PrintPreviewSettings()
        {
            // This runs once, before the first access to any member of this class.
            Warnings = new WarningSettings();
        }

        /// <summary>
        /// Gets settings for print preview warnings.
        /// </summary>
        public static WarningSettings Warnings { get; private set; }
    }
}
