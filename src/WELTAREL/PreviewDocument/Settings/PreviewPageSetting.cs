/*
 * Layered store of settings keyed by SettingNameEnum. Each page keeps its own overrides in a
 * dictionary and falls back to a base handler for any name it lacks. Adding, removing and looking
 * up local entries all take one private lock, while the base handler is consulted outside that
 * lock.
 */
using System.Collections.Generic;

namespace WELTAREL.PreviewDocument.Settings
{
    public class PreviewPageSetting:IWritableSettings
    {
        private Dictionary<SettingNameEnum, ISetting> _settingDictionary;
        public Dictionary<SettingNameEnum, ISetting> SettingDictionary
        {
            get { return _settingDictionary; }
        }

        private object _lockObject = new object();
       
        public PreviewPageSetting(ISettingHandler baseHandler)
        {
            _settingDictionary = new Dictionary<SettingNameEnum, ISetting>();
            _baseHandler = baseHandler;
        }

        public ISetting GetSetting(SettingNameEnum settingName)
        {
            ISetting retrievedSetting = null;
            bool isSettingExist = false;

            lock (_lockObject)
            {
                // A local entry wins even if it holds null, because TryGetValue still reports it
                // as present.
                isSettingExist = _settingDictionary.TryGetValue(settingName, out retrievedSetting);
            }
            if (!isSettingExist && _baseHandler!=null)
            {
                // The fallback runs only when the name is absent locally; with no base handler,
                // the result is null.
                retrievedSetting = _baseHandler.GetSetting(settingName);
            }
            return retrievedSetting;
        }

        #region IWritableSettings メンバ

        public void AddSetting(SettingNameEnum settingName, ISetting settingValue)
        {
            lock (_lockObject)
            {
                // The indexer replaces any existing entry for the same name instead of throwing as
                // Add would.
                _settingDictionary[settingName] = settingValue;
            }
        }

        public ISetting RemoveSetting(SettingNameEnum settingName)
        {
            // Returns the entry that was removed, or null when the name was not present locally.
            ISetting retVal = null;
            lock (_lockObject)
            {
                _settingDictionary.TryGetValue(settingName, out retVal);
                _settingDictionary.Remove(settingName);
            }
            return retVal;
        }

        public void RemoveAllSettings()
        {
            lock (_lockObject)
            {
                // Clears only the local overrides; later lookups fall through to the base handler.
                _settingDictionary.Clear();
            }
        }

        private ISettingHandler _baseHandler;
        public ISettingHandler BaseHandler
        {
            get { return _baseHandler; }
            set { _baseHandler = value; }
        }

        #endregion
    }
}
