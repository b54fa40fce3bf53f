/*
 * Setting that holds one tandem mode flag, given to the constructor and read back through Enabled.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class TandemModeSetting : ISetting
    {
        private bool _enabled;

        public TandemModeSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
