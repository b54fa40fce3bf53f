/*
 * Looks up a setting by name; the shown handlers fall back to their parent when the name is
 * missing.
 */
namespace WELTAREL.PreviewDocument.Settings
{
	public interface ISettingHandler
	{
        ISetting GetSetting(SettingNameEnum settingName);
    }
}
