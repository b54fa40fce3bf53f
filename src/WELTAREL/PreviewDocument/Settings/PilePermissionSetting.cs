/*
 * Setting that holds a single pile permission flag, set once by the constructor and only read
 * afterwards.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class PilePermissionSetting : ISetting
    {
        private bool _enabled;
        public PilePermissionSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
    }
}
