/*
 * Editable, chainable settings store. The shown implementations search their own dictionary first,
 * then BaseHandler.
 */
using System.Collections.Generic;

	
namespace WELTAREL.PreviewDocument.Settings
{
public interface IWritableSettings : ISettingHandler 
	{
        void AddSetting(SettingNameEnum settingName,ISetting settingValue);
        ISetting RemoveSetting(SettingNameEnum settingName);
        void RemoveAllSettings();
        Dictionary<SettingNameEnum,ISetting> SettingDictionary { get; }
        ISettingHandler BaseHandler {get;set;}
    }
}
