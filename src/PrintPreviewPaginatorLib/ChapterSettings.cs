/*
 * Holds one flag saying whether chapter settings are enabled; it starts false.
 */
namespace PrintPreviewPaginatorLib
{
    public class ChapterSettings
    {
        bool mIsEnabled;
        public ChapterSettings()
        { }

        public bool IsEnabled
        {
            get { return mIsEnabled; }
            set { mIsEnabled = value; }
        }
    }
}
