/*
 * Exposes a child sheet's preview offset so that it follows the preview zoom. The constructor
 * subscribes to the scale's PropertyChanged event, and each scale change raises a change
 * notification for Offset so that bindings read it again. Offset is recomputed on every read from
 * the fixed maximum offset and the current scale. The simulation collection is passed through
 * unchanged, and Dispose detaches the scale handler.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;

namespace ChildSheetOffset
{
    internal partial class ChildSheetOffsetViewModel : BaseViewModel, IDisposable
    {
        #region Private Members
        private OHPSetting _ohpSetting;
        private double _maxOffset;
        private PreviewScale _scale;
        private SimulationInfoCollection _simulationInfoCollection;
        private bool _disposed;
        #endregion

        #region Public Members
        /// <summary>
        /// Name raised by OnPropertyChanged on every scale change; it is a writable static, so
        /// assigning it affects all instances.
        /// </summary>
        static public string OffsetPropertyName = "Offset";
        #endregion

        #region Constructor
        /// Constructor.
        public ChildSheetOffsetViewModel(OHPSetting ohp, double maxOffset, PreviewScale scale, SimulationInfoCollection simulationInfoCollection)
        {
            _ohpSetting = ohp;
            _maxOffset = maxOffset;
            _simulationInfoCollection = simulationInfoCollection;
            _scale = scale;
            _scale.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_scale_PropertyChanged);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Offset Thickness
        /// </summary>
        public Thickness Offset
        {
            get
            {
                // Only left and top are offset; for example, a maximum offset of 10 at scale 1.5
                // gives Thickness(15, 15, 0, 0).
                return new Thickness(_maxOffset * _scale.Scale, _maxOffset * _scale.Scale, 0, 0);

            }
        }

        /// <summary>
        /// Gets sheet sides to be displayed in DeviceSimulation.
        /// </summary>
        public SimulationInfoCollection ChildSheetSides
        {
            get { return _simulationInfoCollection; }
        }
        #endregion

        #region Public Methods
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls unsubscribe only once.
            if (disposing && !_disposed)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in the constructor.
                _scale.PropertyChanged -= new PropertyChangedEventHandler(_scale_PropertyChanged);
                _disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// The offset grows with the scale.
        /// </summary>
        private void _scale_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(OffsetPropertyName);
        }

        #endregion

    }
}
