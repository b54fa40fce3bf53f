/*
 * Holds the staple area view models for one StapleSetting and rebuilds them when the setting's
 * Enabled property changes. The constructor subscribes to the setting and builds the first set at
 * once. On a change, the handler disposes and clears the current items and, if the setting is now
 * enabled, refills the same collection. Anyone bound to StapleSimulations therefore keeps the same
 * collection object and sees the removals and additions. Dispose removes the setting subscription.
 */
using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreviewApp.Model;
using System.Windows.Media.Converters;

namespace ChildSheetOffset
{
    /// <summary>
    /// 正在准备进行staple输出集合装订装置模拟的.
    /// </summary>
    partial class StapleSimulationViewModel : BaseViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Source of the staple areas and of the kind of view model built for them; its
        /// PropertyChanged holds this instance until Dispose.
        /// </summary>
        StapleSetting _staple;
        PreviewScale _scale;
        SimulationInfoCollection _childSimulations;
        bool _reverseStapleImage;
        /// <summary>
        /// Created once in the constructor and later cleared and refilled, never replaced.
        /// </summary>
        AsyncObservableCollection<object> _stapleSimulations;

        #endregion // Fields
        #region Constructors
        public StapleSimulationViewModel(StapleSetting staple, PreviewScale scale, SimulationInfoCollection childSimulations, bool reverseStapleImage)
        {
            this._staple = staple;
            this._staple.PropertyChanged += OnStaplePropertyChanged;
            this._scale = scale;
            this._childSimulations = childSimulations;
            this._reverseStapleImage = reverseStapleImage;

            // Built without checking Enabled, so the first set reflects the areas present at
            // construction.
            this._stapleSimulations = CreateStapleSimulations();
        }
        #endregion // Constructors
        #region Public registered Member


        public static string StapleSimulationsPropertyName = "StapleSimulations";

        #endregion // Public registered Member

        #region Public property

        /// <summary>
        /// 获取合集的staplesetting简单模拟
        /// </summary>
        public AsyncObservableCollection<object> StapleSimulations
        {
            get
            {
                return this._stapleSimulations;
            }
        }

        /// <summary>
        /// 获取装订机模拟(装订)集合
        /// </summary>
        public SimulationInfoCollection ChildSimulations
        {
            get
            {
                return this._childSimulations;
            }
        }

        #endregion //Public property

        #region IDisposable Members

        public void Dispose()
        {
            this._staple.PropertyChanged -= OnStaplePropertyChanged;
        }

        #endregion // IDisposable Memmbers

        /// <summary>
        /// One view model for each staple area: staples seen from the back side show their legs,
        /// the device's marks on the inner sheets of a staple group a plain line, all others the
        /// staple mark.
        /// </summary>
        private AsyncObservableCollection<object> CreateStapleSimulations()
        {
            AsyncObservableCollection<object> stapleSimulations = new AsyncObservableCollection<object>();
            foreach (StapleAreaInfo stapleArea in this._staple.StapleAreas)
            {
                // InfoType belongs to the setting, not to the area, so every area in one build
                // gets the same view model type; the scale and reverse flag are passed through
                // unchanged.
                switch (this._staple.InfoType)
                {
                    case StapleInfoType.BackStaple:
                        stapleSimulations.Add(new StapleAreaViewModel3(stapleArea, this._scale, this._reverseStapleImage));
                        break;
                    case StapleInfoType.ForDevice:
                        stapleSimulations.Add(new StapleAreaViewModel(stapleArea, this._scale, this._reverseStapleImage));
                        break;
                    default:
                        stapleSimulations.Add(new StapleAreaViewModel2(stapleArea, this._scale, this._reverseStapleImage));
                        break;
                }
            }
            return stapleSimulations;
        }

        /// <summary>
        /// The staple marks follow the staple setting: they are removed when it is switched off and
        /// built again when it is switched on.
        /// </summary>
        private void OnStaplePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == StapleSetting.EnabledPropertyName)
            {
                // Each item is disposed before Clear so that its own scale subscription ends, as
                // StapleAreaViewModel2.Dispose does.
                foreach (object stapleArea in this._stapleSimulations)
                {
                    ((IDisposable)stapleArea).Dispose();
                }
                this._stapleSimulations.Clear();
                // A fresh set is built and copied in item by item rather than assigned, which
                // keeps bindings on the existing collection.
                if (this._staple.Enabled)
                {
                    foreach (object stapleArea in CreateStapleSimulations())
                    {
                        this._stapleSimulations.Add(stapleArea);
                    }
                }
            }
        }

    }
}
