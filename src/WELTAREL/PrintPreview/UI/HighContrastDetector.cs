using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Windows;

namespace WELTAREL.PrintPreview.UI
{
    /// <summary>
    /// helper Class to detect the high contrast mode of the windows
    /// </summary>
    public class HighContrastDetector : INotifyPropertyChanged
    {
#region constructor
        /// <summary>
        /// Singleton pattern is used
        /// constructor is private
        /// </summary>
        private HighContrastDetector()
        {
            // SystemEvents holds a reference to this handler, which keeps the instance alive, so
            // the finalizer only runs at process end.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
            // Reads the initial state directly so the property is correct before any preference
            // change fires.
            mIsHighContrast = SystemParameters.HighContrast;
        }
#endregion
        // Finalizer
        ~HighContrastDetector()
        {
            SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
        }

#region eventhandler
        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Fires for every kind of preference change; the setter raises PropertyChanged only
            // when the value actually changes.
            IsHighContrast = SystemParameters.HighContrast;
        }
#endregion

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static readonly HighContrastDetector Instance = new HighContrastDetector();
        /// <summary>
        /// PropertyChanged event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private bool mIsHighContrast;

        /// <summary>
        /// indicates the current status of the high contrast
        /// if it is true then it is in the high contrast mode
        /// </summary>
        public bool IsHighContrast
        {
            get
            {
                return mIsHighContrast;
            }
            private set
            {
                if (mIsHighContrast != value)
                {
                    mIsHighContrast = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsHighContrast"));
                    }
                }
            }
        }
    }
}
