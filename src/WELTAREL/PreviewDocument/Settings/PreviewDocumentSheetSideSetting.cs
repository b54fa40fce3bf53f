using System;
using System.Collections.Generic;


namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// The setting class for the PreviewDocumentSheetSide.
    /// It has a dictionary which defines the setting name and setting value of sheet side level setting.
    /// It has a reference for the parent sheet level settings that is the next level to determine a setting in case if a setting is not found in current dictionary.
    /// </summary>
	public class PreviewDocumentSheetSideSetting : IWritableSettings
	{
        #region Private Members

        /// <summary>
        /// Holds only the side-level overrides; lookups fall through to the parent handler when a
        /// key is missing.
        /// </summary>
        private Dictionary<SettingNameEnum, ISetting> settingList;
        private ISettingHandler parent;
		#endregion

        #region Properties

        /// <summary>
        /// Returns the live dictionary, so any change made through it bypasses thisLock.
        /// </summary>
        public Dictionary<SettingNameEnum, ISetting> SettingDictionary
        {
          get 
          {                     
              return settingList; 
          }
        }
        #endregion

        /// <summary>
        /// The Lock object for giving sync
        /// </summary>
        private Object thisLock = new Object();

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseHandler"></param>
        public PreviewDocumentSheetSideSetting(ISettingHandler baseHandler)
        {
            this.settingList = new Dictionary<SettingNameEnum, ISetting>();
            this.parent = baseHandler;
        }

        #endregion

        #region Publics

        #region ISetting Members

        /// <summary>
        /// Gets a setting with a specified setting name.
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public ISetting GetSetting(SettingNameEnum settingName)
        {
            // The lock covers only the local lookup; the call to the parent runs outside it, so no
            // two levels are ever held at once.
            ISetting setting = null;
            Boolean res = false;
            lock (thisLock)
            { 
                res = settingList.TryGetValue(settingName, out setting);
            }
            // A key that is present but mapped to null counts as found and returns null instead of
            // falling through to the parent.
            if (!res && parent != null)
            {
                return parent.GetSetting(settingName);
            }

            // Null when the key is missing here and there is no parent.
            return setting; 
        }

        /// <summary>
        /// adds a setting to dictionary
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="settingValue"></param>
        public void AddSetting(SettingNameEnum settingName, ISetting settingValue)
        {
            lock (thisLock)
            {
                // The indexer replaces an existing value, so adding the same name twice keeps the
                // last one rather than throwing.
                this.settingList[settingName] = settingValue;
            }
        }

        /// <summary>
        /// Removes a setting from dictionary
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public ISetting RemoveSetting(SettingNameEnum settingName)
        {
            ISetting retval = null;
            lock (thisLock)
            {
                // Returns null when the name is absent; the parent's value for that name is left
                // untouched and becomes visible again.
                settingList.TryGetValue(settingName, out retval);
                settingList.Remove(settingName);
            }
            return retval;
        }

        /// <summary>
        /// Clears all contents of the dictionary
        /// </summary>
        public void RemoveAllSettings()
        {
            lock (thisLock)
            {
                settingList.Clear();
            }
        }
        #endregion
        #region IWritableSettings Members

        /// <summary>
        /// Gets or sets BaseHandler of the IWritableSettings
        /// </summary>
        public ISettingHandler BaseHandler
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        #endregion

        #endregion
    }
}
