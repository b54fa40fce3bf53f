/*
 * Toner save setting that wraps the PrintQualityTransform given to the constructor and returns
 * that same value through its property.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class TonerSaveSetting : ISetting
    {
        private PrintQualityTransform _tonerSavePQT;

        public TonerSaveSetting(PrintQualityTransform printQualityTransform)
        {
            _tonerSavePQT = printQualityTransform;
        }

        public PrintQualityTransform PrintQualityTransform
        {
            get { return _tonerSavePQT; }
        }
    }
}
