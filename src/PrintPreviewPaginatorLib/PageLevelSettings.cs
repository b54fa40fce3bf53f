namespace PrintPreviewPaginatorLib
{
    using PageEditorSharedDataLib;

    /// <summary>
    /// Settings that are applicable only for this particular logical document instance.
    /// This includes ChapterSettings and PerPageSettings.
    /// </summary>
    public class PageLevelSettings : IPageLevelSettings
    {
        /// <summary>
        /// Represents chapter page.
        /// </summary>
        private ChapterSettings chapter;

        /// <summary>
        /// Backing field for PerPageSettings property.
        /// </summary>
        private PerPageSettings perPageSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageLevelSettings" /> class.
        /// Doesn't do anything.
        /// </summary>
        public PageLevelSettings()
        {
        }

        /// <summary>
        /// Gets the per page settings of the logical document.
        /// </summary>
        public PerPageSettings PerPageSettings
        {
            get
            {
                // Created lazily on first read, so this getter never returns null and the same
                // instance is returned on every later call.
                if (this.perPageSettings == null)
                {
                    this.perPageSettings = new PerPageSettings();
                }

                return this.perPageSettings;
            }
        }

        /// <summary>
        /// Gets the chapter settings of the logical document.
        /// </summary>
        public ChapterSettings Chapter
        {
            get
            {
                // Lazily created like PerPageSettings; never returns null.
                if (this.chapter == null)
                {
                    this.chapter = new ChapterSettings();
                }

                return this.chapter;
            }
        }
    }
}
