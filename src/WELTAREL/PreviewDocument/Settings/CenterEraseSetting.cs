/*
 * Setting that holds whether center erase is on and the WPF Rect of the area to erase; both are
 * fixed at construction and only read afterwards.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    public class CenterEraseSetting : ISetting
    {
        private bool _enabled;
        private Rect _eraseArea;

        public CenterEraseSetting(bool enabled, Rect eraseArea)
        {
            _enabled = enabled;
            _eraseArea = eraseArea;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public Rect EraseArea
        {
            get { return _eraseArea; }
        }
    }
}
