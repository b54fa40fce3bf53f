/*
 * Holds whether the fold limit is exceeded and notifies listeners whenever SetLimitExceeded is
 * called. FoldSetting subscribes to this event and reads IsLimitExceeded through a delegate, which
 * lets it switch itself off.
 */
using System;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public partial class FoldLimitSetting : ISetting, INotifyPropertyChanged
    {
        private bool _isLimitExceeded;

        /// <summary>
        /// Sets the flag without raising PropertyChanged, since no listener can be attached yet.
        /// </summary>
        public FoldLimitSetting(bool isLimitExceeded)
        {
            _isLimitExceeded = isLimitExceeded;
        }

        public void SetLimitExceeded(bool isLimitExceeded)
        {
            _isLimitExceeded = isLimitExceeded;
            // Raised on every call, even when the value does not change, so subscribers such as
            // FoldSetting check the limit again each time.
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
