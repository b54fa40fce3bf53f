/*
 * Image shift setting that holds an enabled flag plus horizontal and vertical offsets as doubles.
 * All three are set in the constructor and stored as given, without checks or unit conversion.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class ImageShiftSetting : ISetting
    {
        private bool _enabled;
        private double _horizontalOffset;
        private double _verticalOffset;

        public ImageShiftSetting(bool enabled, double horizontalOffset, double verticalOffset)
        {
            _enabled = enabled;
            _horizontalOffset = horizontalOffset;
            _verticalOffset = verticalOffset;
        }
        
        public bool Enabled
        {
            get { return _enabled; }
        }

        public double HorizonalOffset
        {
            get { return _horizontalOffset; }
        }

        public double VerticalOffset
        {
            get { return _verticalOffset; }
        }
    }
}
