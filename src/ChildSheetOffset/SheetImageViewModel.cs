/*
 * Describes one sheet image in the preview: where its page comes from (an XPS reader delegate plus
 * a fixed page specifier), its unscaled size, position and image shift, and its rotation and
 * compensation angles, brushes and border. Size, position and image shift are multiplied by the
 * shared PreviewScale each time they are read, not stored scaled. For that reason the constructor
 * subscribes to the scale, and the handler raises notifications for every scaled property. The
 * shorter constructor defaults to transparent brushes and a zero border, and Dispose detaches the
 * instance from the scale.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Media;
using WELTAREL.PreviewAreaControlLib;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.Rasterizer;
using WELTAREL.XpsDocument;

namespace ChildSheetOffset
{
	internal partial class SheetImageViewModel : BaseViewModel, IDisposable
	{

		#region private variables
		private GetXpsPackageReaderDelegate mGetXpsReader;
		private FixedPageSpecifier mFixedPageSpecifier;
		private Size mSize;
		private Thickness mPosition;
		private double mRotationAngle;
		private PreviewScale mScale;
		private bool mDisposed;
		#endregion

		#region change on border and size and so forth
		private Brush mBorderBrush;
		private Thickness mBorderThickness;
		private Brush mBackground;
		private double mCompensateAngle;
		private Point mImageShift;
		#endregion

		#region Constractor
		public SheetImageViewModel(
			GetXpsPackageReaderDelegate getXpsReader,
			FixedPageSpecifier fixedPageSpecifier,
			Size size,
			Point position,
			double compensateAngle,
			double rotationAngle,
			PreviewScale scale,
			Brush borderBrush,
			Thickness borderThickness,
			Brush background,
            Point imageShift
			)
		{
			this.mGetXpsReader = getXpsReader;
			this.mFixedPageSpecifier = fixedPageSpecifier;
			this.mSize = size;
			// Only X and Y are kept, as left and top. Right and bottom are 0, so they stay 0 after
			// scaling.
			this.mPosition = new Thickness(position.X, position.Y, 0, 0);
			this.mRotationAngle = rotationAngle;
			this.mScale = scale;
			// The scale object holds this handler until Dispose removes it.
			this.mScale.PropertyChanged += this.OnScalePropertyChanged;
			this.mBorderBrush = borderBrush;
			this.mBorderThickness = borderThickness;
			this.mBackground = background;
			this.mCompensateAngle = compensateAngle;
            this.mImageShift = imageShift;
		}

		/// <summary>
		/// This overload forwards to the full constructor with a transparent border, a transparent
		/// background and a zero border thickness.
		/// </summary>
		public SheetImageViewModel(
			GetXpsPackageReaderDelegate getXpsReader,
			FixedPageSpecifier fixedPageSpecifier,
			Size size,
			Point position,
			double compensateAngle,
			double rotationAngle,
			PreviewScale scale,
            Point imageShift
			): 
			this(	
				getXpsReader,
				fixedPageSpecifier, size, position, 
				compensateAngle,
				rotationAngle, scale,
				Brushes.Transparent, 
				new Thickness(0), 
				Brushes.Transparent,
				imageShift
			)
		{
		}
		#endregion

		#region properties

		/// <summary>
		/// The scale handler raises its notifications under these resource strings, one for each
		/// property that depends on the scale.
		/// </summary>
		public static string ScalePropertyName = Resources.Scale;
		public static string WidthPropertyName = Resources.Width;
		public static string HeightPropertyName = Resources.Height;
		public static string PositionPropertyName = Resources.Position;
		public static string ImageShiftPropertyName = Resources.ImageShift;

		public GetXpsPackageReaderDelegate GetXpsReaderDelegate
		{
			get
			{
				return this.mGetXpsReader;
			}
		}

		public FixedPageSpecifier FixedPageSpecifier
		{
			get
			{
				return this.mFixedPageSpecifier;
			}
		}

		public double Width
		{
			get
			{
				// Width and Height scale the stored size on each read. For example, a width of 200
				// at scale 0.5 reads as 100.
				return this.mSize.Width * mScale.Scale;
			}
		}

		public double Height
		{
			get
			{
				return this.mSize.Height * mScale.Scale;
			}
		}


		public Thickness Position
		{
			get
			{
				// Every side is multiplied by the current scale. For example, position (40, 60) at
				// scale 2 gives the margin (80, 120, 0, 0).
				return new Thickness(
					this.mPosition.Left * mScale.Scale,
					this.mPosition.Top * mScale.Scale,
					this.mPosition.Right * mScale.Scale,
					this.mPosition.Bottom * mScale.Scale);
			}
		}

		/// <summary>
		/// The angles, brushes and border are fixed at construction and do not depend on the scale,
		/// so the scale handler does not announce them.
		/// </summary>
		public double CompensateAngle
		{
			get
			{
				return mCompensateAngle;
			}
		}

		public double RotationAngle
		{
			get
			{
				return mRotationAngle;
			}
		}

		public double Scale
		{
			get
			{
				return mScale.Scale;
			}
		}

		public Brush BorderBrush
		{
			get
			{
				return mBorderBrush;
			}
		}

		public Thickness BorderThickness
		{
			get
			{
				return this.mBorderThickness;
			}
		}

		public Brush Background
		{
			get
			{
				return this.mBackground;
			}
		}

        public Point ImageShift
        {
            get
            {
                // The shift is scaled the same way as the position. For example, (5, -3) at scale
                // 2 reads as (10, -6).
                return new Point(this.mImageShift.X * this.mScale.Scale, this.mImageShift.Y * this.mScale.Scale);
            }
        }
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			this.OnDispose(true);
		}

		#endregion

		/// <summary>
		/// A new scale changes every scaled value, so their bindings are refreshed.
		/// </summary>
		private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged(ScalePropertyName);
			this.OnPropertyChanged(WidthPropertyName);
			this.OnPropertyChanged(HeightPropertyName);
			this.OnPropertyChanged(PositionPropertyName);
			this.OnPropertyChanged(ImageShiftPropertyName);
		}

		private void OnDispose(bool disposing)
		{
			// The guard keeps a second Dispose call from doing anything after the handler has been
			// removed.
			if (disposing && !this.mDisposed)
			{
				this.mScale.PropertyChanged -= this.OnScalePropertyChanged;
				this.mDisposed = true;
			}
		}
	}
}
