/*
 * Setting that holds a single chapter flag, set once by the constructor and only read afterwards.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class ChapterSetting : ISetting
    {
        private bool _enabled;

        public ChapterSetting(bool enabled)
        {
            _enabled = enabled;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }
   }
}
