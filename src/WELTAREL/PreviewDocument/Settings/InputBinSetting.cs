/*
 * Setting that names the input tray; the tray name string is stored exactly as passed.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class InputBinSetting : ISetting
    {
        private string _trayName;

        public InputBinSetting(string trayName)
        {
            _trayName = trayName;
        }

        public string TrayName
        {
            get { return _trayName; }
        }
    }
}
