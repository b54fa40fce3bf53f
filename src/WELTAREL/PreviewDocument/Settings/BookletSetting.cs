/*
 * Booklet setting whose Enabled value is not stored here but read live from an ISettingControl.
 * The constructor subscribes to the control. When the control reports a change to its IsEnabled
 * property, this setting raises its own PropertyChanged for Enabled, so listeners get one event
 * per control change.
 */
using System;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public class BookletSetting : ISetting, INotifyPropertyChanged
    {
        public static string EnabledPropertyName = "Enabled";
        private ISettingControl _settingControl;

        public BookletSetting(ISettingControl settingControl)
        {
            _settingControl = settingControl;
            _settingControl.PropertyChanged += SettingControlPropertyChanged;
        }

        public bool Enabled
        {
            // Read from the control on every call, so it reflects the control's state at that
            // moment.
            get { return _settingControl.IsEnabled; }
        }

        #region INotifyPropertyChanged メンバ

        private PropertyChangedEventHandler _sender;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _sender += value;
            }
            remove
            {
                _sender -= value;
            }
        }

        private void OnPropertyChanged(String propertyName)
        {
            if (_sender != null)
            {
                _sender(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SettingControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property of the control are ignored.
            if (e.PropertyName == SettingControl.IsEnabledPropertyName)
            {
                OnPropertyChanged(EnabledPropertyName);
            }
        }

        #endregion
    }
}
