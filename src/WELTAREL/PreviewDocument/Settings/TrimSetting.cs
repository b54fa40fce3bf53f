/*
 * Trim setting that holds whether trimming is on and the WPF Rect of the crop area, both set once
 * in the constructor.
 */
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    public class TrimSetting : ISetting
    {
        private bool _enabled;
        private Rect _cropArea;

        public TrimSetting(bool enabled, Rect cropArea)
        {
            _enabled = enabled;
            _cropArea = cropArea;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public Rect CropArea
        {
            get { return _cropArea; }
        }
    }
}
