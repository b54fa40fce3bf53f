/*
 * Holds an IsEnabled flag that starts as true and raises PropertyChanged with
 * IsEnabledPropertyName only when the value actually changes. BookletSetting,
 * CenterStapleFoldSetting and StapleSetting read this flag and raise its change again as their own
 * Enabled change.
 */
using System;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public class SettingControl : ISettingControl, INotifyPropertyChanged
    {

        public static string IsEnabledPropertyName = "IsEnabled";

        private bool _IsEnabled = true;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                // Assigning the current value again raises nothing, so listeners get an event only
                // on a real change.
                if (_IsEnabled != value)
                {
                    _IsEnabled = value;
                    OnPropertyChanged(IsEnabledPropertyName);
                }
            }
        }

        #region INotifyPropertyChanged メンバ

        private PropertyChangedEventHandler sender;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                sender = (PropertyChangedEventHandler)Delegate.Combine(sender, value);
            }
            remove
            {
                sender = (PropertyChangedEventHandler)Delegate.Remove(sender, value);
            }
        }

        private void OnPropertyChanged(String propertyName)
        {
            if (sender != null)
            {
                sender(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
