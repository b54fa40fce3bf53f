/*
 * Setting that holds the resolution value passed to the constructor, stored as an int without
 * range checks.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class ResolutionSetting : ISetting
    {
        private int _resolution;

        public ResolutionSetting(int resolution)
        {
            _resolution = resolution;
        }

        public int Resolution
        {
            get { return _resolution; }
        }
    }
}
