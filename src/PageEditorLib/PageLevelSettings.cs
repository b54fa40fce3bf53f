using PageEditorSharedDataLib;

namespace PageEditorLib
{
    /// <summary>
    /// Wraps the per page and chapter print settings and the deleted state of a given page
    /// </summary>
    public class PageLevelSettings : IPageLevelSettings
    {
        private ChapterSettings chapter;
        private bool deleted;
        private PerPageSettings perPageSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public PageLevelSettings()
        {

        }

        /// <summary>
        /// Return the set per page print settings
        /// </summary>
        public PerPageSettings PerPageSettings
        {
            get
            {
                // The settings are created on first read, so this property never returns null.
                if (perPageSettings == null)
                {
                    perPageSettings = new PerPageSettings();
                }
                return perPageSettings;
            }
        }

        /// <summary>
        /// Return the set chapter print settings if any
        /// </summary>
        public ChapterSettings Chapter
        {
            get
            {
                // Reading Chapter always creates an empty chapter, so a null check cannot tell
                // whether the page had one.
                if (this.chapter == null)
                {
                    chapter = new ChapterSettings();
                }
                return this.chapter;
            }
        }

        /// <summary>
        /// Gets or sets the data that says this page is deleted.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
            set
            {
                this.deleted = value;
            }
        }

    }
}
