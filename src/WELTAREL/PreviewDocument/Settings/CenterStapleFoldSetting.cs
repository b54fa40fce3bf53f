/*
 * Center staple fold setting that mirrors the IsEnabled state of an ISettingControl. Enabled is
 * read from the control on each access. The constructor hooks the control's PropertyChanged, so an
 * IsEnabled change on the control is raised again from this object as an Enabled change.
 */
using System;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public class CenterStapleFoldSetting : ISetting, INotifyPropertyChanged
    {
        public static string EnabledPropertyName = "Enabled";
        private ISettingControl _settingControl;

        public CenterStapleFoldSetting(ISettingControl settingControl)
        {
            _settingControl = settingControl;
            _settingControl.PropertyChanged += SettingControlPropertyChanged;
        }

        public bool Enabled
        {
            get { return _settingControl.IsEnabled; }
        }

        #region INotifyPropertyChanged メンバ

        private PropertyChangedEventHandler _sender;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Delegate.Combine and Delegate.Remove build a new multicast delegate each time;
                // passing null leaves the invocation list as it was.
                _sender = (PropertyChangedEventHandler)Delegate.Combine(_sender, value);
            }
            remove
            {
                _sender = (PropertyChangedEventHandler)Delegate.Remove(_sender, value);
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
            // Only IsEnabled changes are forwarded; any other property name from the control is
            // dropped.
            if (e.PropertyName == SettingControl.IsEnabledPropertyName)
            {
                OnPropertyChanged(EnabledPropertyName);
            }
        }

        #endregion
    }
}
