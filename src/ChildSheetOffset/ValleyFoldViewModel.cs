/*
 * Scales a fold line's endpoints to the preview and derives a shadow for it: its width and height,
 * a mirror factor, and gradient start and end points. Whether the fold counts as horizontal
 * decides every derived value, and IsHorizontalFold settles this by comparing the line's X and Y
 * extents. The endpoints are fixed at construction. The constructor subscribes to the shared
 * PreviewScale, and a scale change re-raises only the scale-dependent names. Dispose removes that
 * subscription.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using Localization;

namespace ChildSheetOffset
{
    /// <summary>
    /// Exposes a valley fold line and its shadow scaled to the preview.
    /// </summary>
    internal partial class ValleyFoldViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// FlipCoordinates and the gradient points are not among the raised names because they
        /// depend only on the fixed endpoints, not on the scale.
        /// </summary>
        public static string StartPointPropertyName = StringResources.StartPoint();
        public static string EndPointPropertyName = StringResources.EndPoint();
        public static string ScalePropertyName = StringResources.Scale();
        public static string ValleyFoldShadowHeightPropertyName = StringResources.ValleyFoldShadowHeight();
        public static string ValleyFoldShadowWidthPropertyName = StringResources.ValleyFoldShadowWidth();

        /// <summary>
        /// Thickness of the fold shadow before scaling
        /// </summary>
        private const double ValleyFoldShadowThickness = 140;

        private Point startPoint;
        private Point endPoint;
        private PreviewScale scale;
        private bool scaleChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public ValleyFoldViewModel(Point startPoint, Point endPoint, PreviewScale scale)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.scale = scale;
            this.scale.PropertyChanged += new PropertyChangedEventHandler(this.OnScalePropertyChanged);
        }

        public Point StartPoint
        {
            get { return new Point(this.startPoint.X * this.scale.Scale, this.startPoint.Y * this.scale.Scale); }
        }

        public Point EndPoint
        {
            get { return new Point(this.endPoint.X * this.scale.Scale, this.endPoint.Y * this.scale.Scale); }
        }

        public double Scale
        {
            get { return this.scale.Scale; }
        }

        public Point FlipCoordinates
        {
            get
            {
                // A horizontal fold mirrors the Y axis (1, -1); any other fold mirrors the X axis
                // (-1, 1).
                if (this.IsHorizontalFold())
                {
                    return new Point(1, -1);
                }
                return new Point(-1, 1);
            }
        }

        public double ValleyFoldShadowWidth
        {
            get
            {
                // Along a horizontal fold the shadow spans the line's X length, and its height is
                // the fixed thickness of 140. For example, start (0, 500), end (1000, 510) and
                // scale 0.2 give a horizontal fold, a width of 200 and a height of 28.
                if (this.IsHorizontalFold())
                {
                    return Math.Abs(this.endPoint.X - this.startPoint.X) * this.scale.Scale;
                }
                return ValleyFoldShadowThickness * this.scale.Scale;
            }
        }

        public double ValleyFoldShadowHeight
        {
            get
            {
                if (this.IsHorizontalFold())
                {
                    return ValleyFoldShadowThickness * this.scale.Scale;
                }
                // For a non-horizontal fold the roles swap: the height follows the line's Y length
                // and the width is the fixed thickness.
                return Math.Abs(this.endPoint.Y - this.startPoint.Y) * this.scale.Scale;
            }
        }

        public Point ValleyFoldGradientStartPoint
        {
            get
            {
                // These points are in 0 to 1 units. The gradient runs from bottom-center to
                // top-center for a horizontal fold, and from right-middle to left-middle
                // otherwise.
                if (this.IsHorizontalFold())
                {
                    return new Point(0.5, 1);
                }
                return new Point(1, 0.5);
            }
        }

        public Point ValleyFoldGradientEndPoint
        {
            get
            {
                if (this.IsHorizontalFold())
                {
                    return new Point(0.5, 0);
                }
                return new Point(0, 0.5);
            }
        }

        public void Dispose()
        {
            this.scale.PropertyChanged -= new PropertyChangedEventHandler(this.OnScalePropertyChanged);
        }

        private void OnScalePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(StartPointPropertyName);
            this.OnPropertyChanged(EndPointPropertyName);
            this.OnPropertyChanged(ScalePropertyName);
            this.OnPropertyChanged(ValleyFoldShadowHeightPropertyName);
            this.OnPropertyChanged(ValleyFoldShadowWidthPropertyName);
        }

        private bool IsHorizontalFold()
        {
            // The comparison is strict, so equal extents, including a zero-length line, count as a
            // vertical fold.
            return Math.Abs(this.endPoint.X - this.startPoint.X) > Math.Abs(this.endPoint.Y - this.startPoint.Y);
        }
    }
}
