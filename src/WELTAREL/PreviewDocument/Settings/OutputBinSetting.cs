/*
 * Setting that names the output tray; the tray name string is stored exactly as passed.
 */
namespace WELTAREL.PreviewDocument.Settings
{
    public class OutputBinSetting : ISetting
    {
        private string _trayName;

        public OutputBinSetting(string trayName)
        {
            _trayName = trayName;
        }

        public string TrayName
        {
            get { return _trayName; }
        }
    }
}
