/*
 * Presents a punched hole's geometry for display, scaled by a shared PreviewScale. The constructor
 * copies the unscaled hole position, radius and punch-area radii from the PunchedHoleInfo and
 * subscribes to the scale. Each getter multiplies by the current scale on every read, so nothing
 * scaled is cached. Any change reported by the scale raises notifications for all seven derived
 * properties so bindings reread them. Dispose removes the handler.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewDocument.Settings;
using PreviewAreaControlLib = WELTAREL.PreviewAreaControlLib;

namespace ChildSheetOffset
{
	internal partial class PunchedHoleViewModel : BaseViewModel, IDisposable
	{
		#region constants

		/// <summary>
		/// These notification names are read from PreviewAreaControlLib resources, so
		/// OnScalePropertyChanged raises whatever strings those resources hold.
		/// </summary>
		public static string HolePositionPropertyName = PreviewAreaControlLib.Resources.HolePosition;
		public static string HoleRadiusPropertyName = PreviewAreaControlLib.Resources.HoleRadius;
		public static string SimulatedPunchAreaRadiusXPropertyName = PreviewAreaControlLib.Resources.SimulatedPunchAreaRadiusX;
		public static string SimulatedPunchAreaRadiusYPropertyName = PreviewAreaControlLib.Resources.SimulatedPunchAreaRadiusY;
		public static string HolePositionLeftTopPropertyName = PreviewAreaControlLib.Resources.HolePosition_Left_Top;
		public static string HoleDiameterInsidePropertyName = PreviewAreaControlLib.Resources.HoleDiameterInside;
		public static string HoleDiameterPropertyName = PreviewAreaControlLib.Resources.HoleDiameter;
		#endregion

		#region private variables
		/// <summary>
		/// The scale object is shared with other code; this class manages only its own
		/// PropertyChanged subscription to it.
		/// </summary>
		private PreviewScale mScale;
		/// <summary>
		/// These four values stay in unscaled units for the object's lifetime.
		/// </summary>
		private Point mHolePosition;
		private double mHoleRadius;
		private double mSimulatedPunchAreaRadiusX;
		private double mSimulatedPunchAreaRadiusY;
		private bool mDisposed;
		#endregion

		#region private constants

		/// <summary>
		/// These are the notification names for every property derived from the scale.
		/// </summary>
		private static string[] relatedPropertyNames =
			new string[]{
				HolePositionPropertyName, 
				HoleRadiusPropertyName, 
				SimulatedPunchAreaRadiusXPropertyName,
				SimulatedPunchAreaRadiusYPropertyName,
				HolePositionLeftTopPropertyName,
				HoleDiameterInsidePropertyName,
				HoleDiameterPropertyName
			};
		#endregion

		/// <summary>
		/// The view model subscribes to scale changes here; Dispose, through OnDispose, is where
		/// the subscription is expected to end.
		/// </summary>
		public PunchedHoleViewModel(PunchedHoleInfo punch, PreviewScale scale)
		{
			this.mScale = scale;
			this.mScale.PropertyChanged += this.OnScalePropertyChanged;
			// The punch values are read only here, so later changes to the PunchedHoleInfo are not
			// seen.
			this.mHolePosition = punch.HolePosition;
			this.mHoleRadius = punch.HoleRadius;
			this.mSimulatedPunchAreaRadiusX = punch.SimulatedPunchAreaRadiusX;
			this.mSimulatedPunchAreaRadiusY = punch.SimulatedPunchAreaRadiusY;
		}

		#region interface properties

		public Point HolePosition
		{
			get
			{
				// Stored coordinates are unscaled; each read multiplies by the current scale.
				return new Point(mHolePosition.X * mScale.Scale, mHolePosition.Y * mScale.Scale);
			}
		}

		/// <summary>
		/// This is the top-left of the hole's bounding box. For example, position (10, 20), radius
		/// 2 and scale 1.5 give (15-3, 30-3) = (12, 27).
		/// </summary>
		public Point HolePositionLeftTop
		{
			get
			{
				return new Point(
					mHolePosition.X * mScale.Scale - this.HoleRadius,
					mHolePosition.Y * mScale.Scale - this.HoleRadius);
			}
		}

		public double HoleDiameterInside
		{
			get
			{
				// Radius 2 at scale 1.5 gives 2 * 1.5 * 2.8 = 8.4.
				return mHoleRadius * mScale.Scale * 2.8;
			}
		}

		public double HoleDiameter
		{
			get
			{
				// Radius 2 at scale 1.5 gives 2 * 1.5 * 2 = 6.
				return mHoleRadius * mScale.Scale * 2;
			}
		}

		public double HoleRadius
		{
			get
			{
				return mHoleRadius * mScale.Scale;
			}
		}

		/// <summary>
		/// The X and Y radii are scaled by the same factor, so radii 4 and 2 at scale 1.5 give 6
		/// and 3.
		/// </summary>
		public double SimulatedPunchAreaRadiusX
		{
			get
			{
				return mSimulatedPunchAreaRadiusX * mScale.Scale;
			}
		}

		public double SimulatedPunchAreaRadiusY
		{
			get
			{
				return mSimulatedPunchAreaRadiusY * mScale.Scale;
			}
		}
		#endregion

		public void Dispose()
		{
			OnDispose(true);
		}

		/// <summary>
		/// The event name is ignored, so any property change on the scale refreshes all seven
		/// properties.
		/// </summary>
		private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			foreach (string propertyName in relatedPropertyNames)
			{
				this.OnPropertyChanged(propertyName);
			}
		}

		private void OnDispose(bool disposing)
		{
			// The mDisposed flag makes a second Dispose call do nothing, so the handler is removed
			// once.
			if (disposing && !this.mDisposed)
			{
				this.mScale.PropertyChanged -= this.OnScalePropertyChanged;
				this.mDisposed = true;
			}
		}
	}
}
