/*
 * Setting that holds the OHP mode value given to the constructor and returns it unchanged through
 * OHPMode.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class OHPSetting : ISetting
    {
        private OHPEnum _ohpMode;

        public OHPSetting(OHPEnum ohpMode)
        {
            _ohpMode = ohpMode;
        }

        public OHPEnum OHPMode
        {
            get { return _ohpMode; }
        }
    }
}
