/*
 * Cover setting that holds an on/off flag and a cover type, both fixed at construction;
 * PostInsertCoverSetting derives from it to add a page count and an index.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class CoverSetting : ISetting
    {
        private bool _enabled;
        private CoverTypeEnum _coverType;
        
        public CoverSetting(bool enabled, CoverTypeEnum coverType)
        {
            _enabled = enabled;
            _coverType = coverType;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public CoverTypeEnum CoverType
        {
            get { return _coverType; }
        }
    }
}
