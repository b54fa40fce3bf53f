/*
 * Exposes a post-insert cover's offset and its simulation sides to the view, with the offset
 * turned into a top-left margin at the current preview scale. The constructor subscribes to the
 * shared PreviewScale, and each scale change raises a change notification for the offset so the
 * bound margin is recomputed. Dispose removes that subscription.
 */
using System;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
using WELTAREL.PreviewDocument.Settings;
using PreviewAreaControlLib = WELTAREL.PreviewAreaControlLib;

namespace ChildSheetOffset
{
	internal partial class PostInsertCoverViewModel : BaseViewModel, IDisposable
	{
		#region private variables
		private PostInsertCoverSetting mPostInsertCoverSetting;
		private double mOffset;
		private PreviewScale mScale;
		private SimulationInfoCollection mSimulationInfoCollection;
		private bool mDisposed;
		#endregion

		public static string OffsetPropertyName = PreviewAreaControlLib.Resources.Offset;

		#region Constructors

		public PostInsertCoverViewModel(
			PostInsertCoverSetting piCover,
			double offset,
			PreviewScale scale,
			SimulationInfoCollection simulationInfoCollection)
		{
			this.mPostInsertCoverSetting = piCover;
			this.mOffset = offset;
			this.mSimulationInfoCollection = simulationInfoCollection;
			this.mScale = scale;
			this.mScale.PropertyChanged += this.OnScalePropertyChanged;
		}
		#endregion

		public Thickness Offset
		{
			get
			{
				// The offset is stored unscaled and applied to left and top only. For example, an
				// offset of 10 at scale 1.5 gives a margin of (15, 15, 0, 0).
				double tmp = mOffset * this.mScale.Scale;
				return new Thickness( tmp, tmp, 0, 0);
			}
		}

		public SimulationInfoCollection ChildSheetSides
		{
			get
			{
				return this.mSimulationInfoCollection;
			}
		}
		#region IDisposable Members

		public void Dispose()
		{
			OnDispose(true);
		}

		#endregion

		private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(OffsetPropertyName);
		}

		private void OnDispose(bool disposing)
		{
			// The mDisposed flag makes repeated Dispose calls do nothing, so the handler is
			// detached from the scale only once.
			if (disposing && !this.mDisposed)
			{
				this.mScale.PropertyChanged -= this.OnScalePropertyChanged;
				this.mDisposed = true;
			}
		}
	}
}
