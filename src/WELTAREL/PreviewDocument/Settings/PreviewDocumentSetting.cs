using System;
using System.Collections.Generic;
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// The setting class for the PreviewDocument.
    /// It has a dictionary which defines the setting name and setting value of job level setting.
    /// It has a reference for the parent application level settings(base handler) which is the next level to determine a setting in case if a setting is not found in current dictionary.
    /// </summary>
    public class PreviewDocumentSetting : IWritableSettings
    {

        #region Private Members

        /// <summary>
        /// Holds only the job-level overrides; lookups fall through to the parent handler when a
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
            get { return settingList; }
        }
        #endregion


        #region Constructors

        public PreviewDocumentSetting(ISettingHandler baseHandler)
        {
            this.settingList = new Dictionary<SettingNameEnum, ISetting>();
            this.parent = baseHandler;
        }


        #endregion

        #region Publics

        #region ISetting Members

        private Object thisLock = new Object();

        /// <summary>
        /// Gets a setting with a specified setting name.
        /// </summary>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public ISetting GetSetting(SettingNameEnum settingName)
        {
            ISetting setting = null;
            Boolean res;
            // Only the local lookup is locked; the parent is queried after the lock has been
            // released.
            lock (thisLock)
            {
                res = settingList.TryGetValue(settingName, out setting);
            }
            // A key mapped to null is treated as found, so null is returned without asking the
            // parent.
            if (!res && parent != null)
            {
                return parent.GetSetting(settingName);
            }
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
                // An existing name is overwritten rather than throwing.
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
                // Returns null if the name is absent; the parent level is not affected.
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
