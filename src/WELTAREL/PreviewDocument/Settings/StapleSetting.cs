/*
 * Staple setting that combines a staple info type, a list of staple areas, a staple name and an
 * ISettingControl that decides Enabled. The constructor subscribes to the control, and each
 * IsEnabled change on the control is raised again here as an Enabled change. InfoType is the only
 * member that can be reassigned after construction, and doing so raises no event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WELTAREL.PreviewDocument.Settings
{
    public class StapleSetting : ISetting, INotifyPropertyChanged
    {
        public static string EnabledPropertyName = "Enabled";
        /// <summary>
        /// Taken from SettingControl, so the handler compares against the same name the control
        /// raises.
        /// </summary>
        private static string IsEnabledPropertyName = SettingControl.IsEnabledPropertyName;

        private StapleInfoType _stapleType;
        private List<StapleAreaInfo> _staplePositions;
        private string _stapleName;
        private ISettingControl _stapleSettingControl;

        public StapleSetting(ISettingControl stapleControl, StapleInfoType stapleType, List<StapleAreaInfo> stapleAreas, string stapleName)
        {
            _stapleSettingControl = stapleControl;
            _stapleType = stapleType;
            // The area list is kept by reference, so StapleAreas returns the caller's own list.
            _staplePositions = stapleAreas;
            _stapleName = stapleName;
            _stapleSettingControl.PropertyChanged += StapleSettingControlPropertyChanged;
        }

        public bool Enabled
        {
            // Read from the control on each access instead of being stored here.
            get { return _stapleSettingControl.IsEnabled; }
        }

        public StapleInfoType InfoType
        {
            get { return _stapleType; }
            set
            {
                _stapleType = value;
            }
        }

        public List<StapleAreaInfo> StapleAreas
        {
            get { return _staplePositions; }
        }

        public string StapleName
        {
            get { return _stapleName; }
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

        private void StapleSettingControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name from the control is ignored.
            if (e.PropertyName == IsEnabledPropertyName)
            {
                OnPropertyChanged(EnabledPropertyName);
            }
        }

        #endregion
    }
}
