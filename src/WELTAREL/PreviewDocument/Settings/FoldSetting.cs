/*
 * Fold setting that holds the enabled flag, the fold mode, the mode type, the unit page count and
 * the list of fold info entries. SetLimitDelegate ties it to a FoldLimitSetting: it stores that
 * object's IsLimitExceeded as a delegate, subscribes to its change event and turns Enabled off
 * whenever the limit is exceeded. The enabled flag can only move from true to false this way;
 * nothing here sets it back to true.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace WELTAREL.PreviewDocument.Settings
{
    public class FoldSetting : ISetting, INotifyPropertyChanged
    {
        public static string EnabledPropertyName = "Enabled";
        private bool _enabled;
        private EFoldMode _foldMode;
        private EFoldModeType _foldModeType;
        private UInt64 _foldUnitPages;
        private List<FoldInfo> _foldInfoList;

        private delegate bool ExceedLimitDelegate();
        /// <summary>
        /// Null until SetLimitDelegate runs, so IsLimitExceeded must not be called before then, or
        /// it throws NullReferenceException.
        /// </summary>
        private ExceedLimitDelegate _isLimitExceeded;

        public FoldSetting(bool enabled, List<FoldInfo> foldInfoList, EFoldMode foldMode, EFoldModeType foldModeType, UInt64 foldUnitPages)
        {
            _enabled = enabled;
            // The list is kept by reference, so later changes to the caller's list show through
            // FoldInfoList.
            _foldInfoList = foldInfoList;
            _foldMode = foldMode;
            _foldModeType = foldModeType;
            _foldUnitPages = foldUnitPages;
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public EFoldMode FoldMode
        {
            get
            {
                return _foldMode;
            }
        }

        public EFoldModeType FoldModeType
        {
            get { return _foldModeType; }
        }

        public UInt64 FoldUnitPages
        {
            get { return _foldUnitPages; }
        }

        public List<FoldInfo> FoldInfoList
        {
            get { return _foldInfoList; }
        }

        public void SetLimitDelegate(FoldLimitSetting limitSetting)
        {
            _isLimitExceeded = new ExceedLimitDelegate(limitSetting.IsLimitExceeded);

            limitSetting.PropertyChanged += FoldLimitSettingPropertyChanged;

            // The limit is checked at once, so the flag is right even if the limit was already
            // exceeded before this call. For example, enabled with the limit exceeded gives false,
            // and false stays false whatever the limit is.
            _enabled = _enabled && !_isLimitExceeded();
            OnPropertyChanged(EnabledPropertyName);
        }

        public bool IsLimitExceeded()
        {
            return _isLimitExceeded();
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

        private void FoldLimitSettingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == FoldLimitSetting.IsLimitExceededPropertyName)
            {
                // Same rule as in SetLimitDelegate: the flag is evaluated again on each limit
                // change, and Enabled is raised even when its value stays the same.
                _enabled = _enabled && !_isLimitExceeded();
                OnPropertyChanged(EnabledPropertyName);
            }
        }

        #endregion
    }
}
