namespace PageEditorLib.PageEditorWarnings
{
    /// <summary>
    /// ViewModel for the warning.
    /// </summary>
    public class PageEditorWarningViewModel
    {
        /// <summary>
        /// Warning associated with this ViewModel.
        /// </summary>
        private PageEditorWarning warning;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageEditorWarningViewModel" /> class.
        /// </summary>
        /// <param name="warning">The warning.</param>
        public PageEditorWarningViewModel(PageEditorWarning warning)
        {
            // The warning is not checked for null, so reading ToolTip on a null warning throws.
            this.warning = warning;
        }

        /// <summary>
        /// Gets the tool tip. This depends upon the type of warning.
        /// </summary>
        /// <value>The tool tip.</value>
        public string ToolTip
        {
            get
            {
                // The tooltip is read from the warning on every get, so it reflects the warning's
                // current text.
                return this.warning.ToolTip;
            }
        }
    }
}
