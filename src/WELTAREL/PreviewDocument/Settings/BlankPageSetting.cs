/*
 * Setting that carries a single blank page flag, fixed at construction and only read afterwards.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class BlankPageSetting : ISetting
    {
        private bool _enabled;
        public BlankPageSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
