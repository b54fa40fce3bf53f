/*
 * Carries the logical page number and the warning added to it. The number is 0 and the warning is
 * null until a caller sets them.
 */
namespace PageEditorLib.PageEditorWarnings
{
    /// <summary>
    /// Data of a warning added to a page
    /// </summary>
    public class AddedWarningEventArgs
    {
        private int logicalPageNumber;
        private PageEditorWarning warning;

        public AddedWarningEventArgs()
        {
        }

        public int LogicalPageNumber
        {
            get { return this.logicalPageNumber; }
            set { this.logicalPageNumber = value; }
        }

        public PageEditorWarning Warning
        {
            get { return this.warning; }
            set { this.warning = value; }
        }
    }
}
