/*
 * Setting that wraps the output mode type passed to the constructor and returns it through
 * OutputModeType.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class OutputModeSetting : ISetting
    {
        private OutputModeTypeEnum _outputMode;

        public OutputModeSetting(OutputModeTypeEnum outputModeType)
        {
            _outputMode = outputModeType;
        }

        public OutputModeTypeEnum OutputModeType
        {
            get { return _outputMode; }
        }
    }
}
