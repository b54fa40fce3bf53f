/*
 * Setting that holds one perfect bind flag, fixed at construction and exposed through Enabled.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class PerfectBindSetting : ISetting
    {
        private bool _enabled;

        public PerfectBindSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
