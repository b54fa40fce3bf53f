/*
 * Holds one FoldViewModel per entry in a fold setting's FoldInfoList, built once in the
 * constructor, together with a pass-through collection of child simulations. It listens to the
 * fold setting, and when Enabled turns false it disposes every fold view model and empties the
 * list. Dispose removes that listener and disposes the folds still held. Callers must dispose this
 * object to end its subscription to the fold setting.
 */
using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreviewApp.Model;

namespace ChildSheetOffset
{
    internal partial class FoldSimulationViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Delegates to the full constructor with displayFoldLine set to true, so fold lines are
        /// shown by default.
        /// </summary>
        public FoldSimulationViewModel(FoldSetting foldSetting, PreviewScale scale, SimulationInfoCollection childSimulations) : this(foldSetting, scale, childSimulations, true)
        {
        }

        public FoldSimulationViewModel(FoldSetting foldSetting, PreviewScale scale, SimulationInfoCollection childSimulations, bool displayFoldLine)
        {
            _foldSetting = foldSetting;
            // The list is filled only here; nothing in this class adds folds later.
            _foldSimulations = new AsyncObservableCollection<FoldViewModel>();
            foreach (FoldInfo foldInfo in foldSetting.FoldInfoList)
            {
                _foldSimulations.Add(new FoldViewModel(foldInfo, scale, displayFoldLine));
            }
            // The subscription is made after the list is filled, so the handler always sees the
            // full list; Dispose removes it.
            _foldSetting.PropertyChanged += OnFoldSettingPropertyChanged;
            _childSimulations = childSimulations;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The fold setting is switched off when its limit is exceeded; its fold marks are then
        /// removed from the simulation.
        /// </summary>
        private void OnFoldSettingPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to false acts. Turning Enabled back on leaves the list as it is,
            // empty.
            if (e.PropertyName == FoldSetting.EnabledPropertyName && !_foldSetting.Enabled)
            {
                foreach (FoldViewModel fold in _foldSimulations)
                {
                    fold.Dispose();
                }
                _foldSimulations.Clear();
            }
        }

        private void Dispose(bool disposing)
        {
            // _disposed makes a second call a no-op. The folds are disposed, but the collection
            // itself is not cleared.
            if (disposing && !_disposed)
            {
                _foldSetting.PropertyChanged -= OnFoldSettingPropertyChanged;
                foreach (FoldViewModel fold in _foldSimulations)
                {
                    fold.Dispose();
                }
                _disposed = true;
            }
        }

        public AsyncObservableCollection<FoldViewModel> FoldSimulations
        {
            get
            {
                return _foldSimulations;
            }
        }

        public SimulationInfoCollection ChildSimulations
        {
            get
            {
                return _childSimulations;
            }
        }

        private FoldSetting _foldSetting;

        private AsyncObservableCollection<FoldViewModel> _foldSimulations;

        private SimulationInfoCollection _childSimulations;

        private bool _disposed;
    }
}
