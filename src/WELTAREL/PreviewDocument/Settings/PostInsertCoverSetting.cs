/*
 * Cover setting that adds a cover page count and a cover page index to CoverSetting. The enabled
 * flag and cover type go to the base constructor, and none of the four values can be changed after
 * construction.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class PostInsertCoverSetting : CoverSetting
    {
        private int _coverPages;
        private int _coverPageIndex;

        public PostInsertCoverSetting(bool enabled, CoverTypeEnum coverType, int coverPages, int coverPageIndex)
            : base(enabled ,coverType)
        {
            _coverPages = coverPages;
            _coverPageIndex = coverPageIndex;
        }

        public int CoverPages
        {
            get { return _coverPages; }
        }

        public int CoverPageIndex
        {
            get { return _coverPageIndex; }
        }
    }
}
