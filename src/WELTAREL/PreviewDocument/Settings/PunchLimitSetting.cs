/*
 * Holds whether the punch limit is exceeded and announces each SetLimitExceeded call through
 * PropertyChanged. PunchedHoleSetting reads IsLimitExceeded through a delegate and listens to this
 * event so it can turn itself off.
 */
using System;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public partial class PunchLimitSetting : ISetting, INotifyPropertyChanged
    {
        private bool _isLimitExceeded;

        /// <summary>
        /// Sets the first value without notifying, since there are no subscribers yet.
        /// </summary>
        public PunchLimitSetting(bool isLimitExceeded)
        {
            _isLimitExceeded = isLimitExceeded;
        }

        public void SetLimitExceeded(bool isLimitExceeded)
        {
            _isLimitExceeded = isLimitExceeded;
            // Raised on every call, even if the value is unchanged, so listeners check the limit
            // again each time.
            OnPropertyChanged(IsLimitExceededPropertyName);
        }

        public bool IsLimitExceeded()
        {
            return _isLimitExceeded;
        }

        #region INotifyPropertyChanged メンバ

        private PropertyChangedEventHandler _sender;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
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

        #endregion
    }
}
