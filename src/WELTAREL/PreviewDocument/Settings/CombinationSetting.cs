/*
 * Setting that holds one combination flag, set in the constructor and exposed read-only through
 * Enabled.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class CombinationSetting : ISetting
    {
        private bool _enabled;
        public CombinationSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
