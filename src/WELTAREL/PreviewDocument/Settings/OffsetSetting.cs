/*
 * Setting that holds a single offset flag, set once in the constructor and read through Enabled.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class OffsetSetting : ISetting
    {
        private bool _enabled;

        public OffsetSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
