/*
 * Setting that wraps a SortEnum value. Enabled is derived from it: true only for Collated and
 * false for any other value.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class SortSetting : ISetting
    {
        private SortEnum _sort;
        
        public SortSetting(SortEnum sort)
        {
            _sort = sort;
        }

        public SortEnum Sort
        {
            get { return _sort; }
        }

        public bool Enabled
        {
            get { return _sort == SortEnum.Collated; }
        }
    }
}
