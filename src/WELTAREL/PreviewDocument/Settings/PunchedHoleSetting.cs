/*
 * Punched hole setting that holds the enabled flag, a read-only list of hole info and the corner
 * points of the sheet. The constructor wraps the hole list and computes the sheet's four corners
 * from its media size. SetLimitDelegate links it to a PunchLimitSetting: it stores that object's
 * IsLimitExceeded as a delegate, listens for its changes and clears Enabled whenever the limit is
 * exceeded. The flag never returns to true this way.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;

namespace WELTAREL.PreviewDocument.Settings
{
    public class PunchedHoleSetting : ISetting, INotifyPropertyChanged
    {
        public static string EnabledPropertyName = "Enabled";
        public delegate bool IsLimitExceededDelegate();

        private bool _enabled;
        private ReadOnlyCollection<PunchedHoleInfo> _punchedHoleInfoList;
        /// <summary>
        /// Null until SetLimitDelegate is called; the change handler depends on it being set.
        /// </summary>
        private IsLimitExceededDelegate _isLimitExceeded;
        private Size _sheetMediaSize;
        private List<Point> _sheetRectPoint;
        

        public PunchedHoleSetting(bool enabled, List<PunchedHoleInfo> punchedHoleInfoList, Size sheetMediaSize)
        {
            _enabled = enabled;
            // ReadOnlyCollection wraps the caller's list instead of copying it, so later changes
            // to that list are visible here; a null list throws ArgumentNullException.
            _punchedHoleInfoList = new ReadOnlyCollection<PunchedHoleInfo>(punchedHoleInfoList);
            _sheetMediaSize = sheetMediaSize;
            ComputeSheetRectPoints();
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public ReadOnlyCollection<PunchedHoleInfo> PunchedHoleInfoList
        {
            get { return _punchedHoleInfoList; }
        }

        public void SetLimitDelegate(PunchLimitSetting limitSetting)
        {
            _isLimitExceeded = new IsLimitExceededDelegate(limitSetting.IsLimitExceeded);
            limitSetting.PropertyChanged += PunchLimitSettingPropertyChanged;

            // Applied at once, so a limit that is already exceeded turns the setting off: enabled
            // with the limit exceeded gives false, and false stays false.
            _enabled = _enabled && !_isLimitExceeded();
            OnPropertyChanged(EnabledPropertyName);
        }

        public List<Point> SheetRectPoint
        {
            get { return _sheetRectPoint; }
        }
        private void ComputeSheetRectPoints()
        {
            // Corners run top-left, top-right, bottom-right, bottom-left, with y growing downward.
            // For example, a 600 by 800 sheet gives (0,0), (600,0), (600,800), (0,800). They are
            // computed once, from the size stored by the constructor.
            _sheetRectPoint = new List<Point>();
            _sheetRectPoint.Add(new Point(0, 0));
            _sheetRectPoint.Add(new Point(_sheetMediaSize.Width, 0));
            _sheetRectPoint.Add(new Point(_sheetMediaSize.Width, _sheetMediaSize.Height));
            _sheetRectPoint.Add(new Point(0, _sheetMediaSize.Height));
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

        private void PunchLimitSettingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PunchLimitSetting.IsLimitExceededPropertyName)
            {
                _enabled = _enabled && !_isLimitExceeded();
                OnPropertyChanged(EnabledPropertyName);
            }
        }

        #endregion
    }
}
