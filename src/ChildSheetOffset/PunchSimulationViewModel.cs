/*
 * Turns a punched-hole setting into the punch part of the device simulation. The constructor
 * builds the hole view models and subscribes to the setting. The change handler disposes and
 * removes every hole when the setting is switched off. Dispose drops the subscription and disposes
 * any holes still held. The child simulations are only stored and handed out. Dispose has to be
 * called to end the subscription.
 */
using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreviewApp.Model;

namespace ChildSheetOffset
{
    internal partial class PunchSimulationViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Builds one hole view model for each punched hole, in list order, all sharing the same
        /// scale.
        /// </summary>
        public PunchSimulationViewModel(PunchedHoleSetting punchSetting, PreviewScale scale, SimulationInfoCollection childSimulations)
        {
            _punchSetting = punchSetting;
            _childSimulations = childSimulations;
            _scale = scale;
            _punchSimulations = new AsyncObservableCollection<PunchedHoleViewModel>();
            foreach (PunchedHoleInfo punchedHoleInfo in _punchSetting.PunchedHoleInfoList)
            {
                _punchSimulations.Add(new PunchedHoleViewModel(punchedHoleInfo, scale));
            }
            // Subscribes to setting changes. The setting keeps this instance alive until it is
            // disposed.
            _punchSetting.PropertyChanged += OnPunchSettingPropertyChanged;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The punch setting is switched off when its limit is exceeded; its holes are then removed
        /// from the simulation.
        /// </summary>
        private void OnPunchSettingPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the enabled property to false acts here. Enabling the setting again
            // does not rebuild the holes, so the collection stays empty.
            if (e.PropertyName == PunchedHoleSetting.EnabledPropertyName && !_punchSetting.Enabled)
            {
                foreach (PunchedHoleViewModel hole in _punchSimulations)
                {
                    hole.Dispose();
                }
                // Each hole is disposed first, then the list is cleared, so no disposed view model
                // stays in the bound collection.
                _punchSimulations.Clear();
            }
        }

        private void Dispose(bool disposing)
        {
            // The flag makes a second call do nothing. If the handler has already cleared the
            // holes, the loop finds none to dispose again.
            if (disposing && !_disposed)
            {
                _punchSetting.PropertyChanged -= OnPunchSettingPropertyChanged;
                foreach (PunchedHoleViewModel hole in _punchSimulations)
                {
                    hole.Dispose();
                }
                _disposed = true;
            }
        }

        public SimulationInfoCollection ChildSimulations
        {
            get
            {
                return _childSimulations;
            }
        }

        public AsyncObservableCollection<PunchedHoleViewModel> PunchSimulations
        {
            get
            {
                return _punchSimulations;
            }
        }

        private PunchedHoleSetting _punchSetting;

        private SimulationInfoCollection _childSimulations;

        private AsyncObservableCollection<PunchedHoleViewModel> _punchSimulations;

        private PreviewScale _scale;

        private bool _disposed;
    }
}
