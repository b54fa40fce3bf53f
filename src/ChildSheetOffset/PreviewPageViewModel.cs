/*
 * Describes one preview page for binding: up to two fixed-page specifiers, rendered through a
 * supplied XPS reader delegate, each with its own offset, rotation and compensation angle, plus a
 * rotate mode. Size, position and page offsets are kept unscaled and multiplied by the shared
 * PreviewScale on every read, while the angles are returned as given. The constructor subscribes
 * to the scale's PropertyChanged, and the handler raises notifications for Scale, Width, Height
 * and Position. Dispose removes that subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.Rasterizer;
using WELTAREL.Rasterizer.SplitPagesViewer;
using WELTAREL.XpsDocument;

namespace ChildSheetOffset
{
    internal partial class PreviewPageViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// The delegate is handed through unchanged; this class never invokes it.
        /// </summary>
        public GetXpsPackageReaderDelegate GetXpsReaderDelegate
        {
            get
            {
                return _getXpsReaderDelegate;
            }
        }

        public IFixedPageSpecifier Page1
        {
            get
            {
                return _page1;
            }
        }

        public IFixedPageSpecifier Page2
        {
            get
            {
                return _page2;
            }
        }

        public double Width
        {
            get
            {
                // For example, a stored width of 200 at scale 0.5 reads as 100.
                return _size.Width * _scale.Scale;
            }
        }

        public double Height
        {
            get
            {
                return _size.Height * _scale.Scale;
            }
        }

        public Thickness Position
        {
            get
            {
                // Right and Bottom are always 0 because the constructor sets them so; only Left
                // and Top carry the position.
                return new Thickness(_position.Left * _scale.Scale, _position.Top * _scale.Scale, _position.Right * _scale.Scale, _position.Bottom * _scale.Scale);
            }
        }

        public double Page1RotateAngle { get; private set; }

        public double Page2RotateAngle { get; private set; }

        public double Page1CompensateAngle { get; private set; }

        public double Page2CompensateAngle { get; private set; }

        public double Scale
        {
            get
            {
                return _scale.Scale;
            }
        }

        public Point Page1Offset
        {
            get
            {
                // Offsets scale like the size: (10, -4) at scale 2 reads as (20, -8).
                return new Point(_page1Offset.X * _scale.Scale, _page1Offset.Y * _scale.Scale);
            }
        }

        public Point Page2Offset
        {
            get
            {
                return new Point(_page2Offset.X * _scale.Scale, _page2Offset.Y * _scale.Scale);
            }
        }

        public RotatePageState RotatePageMode { get; private set; }

        public PreviewPageViewModel(GetXpsPackageReaderDelegate getXpsReaderDelegate, IFixedPageSpecifier page1, IFixedPageSpecifier page2, SplitState split, RotatePageState rotatePage, Point page1Offset, Point page2Offset, double page1RotateAngle, double page2RotateAngle, double page1CompensateAngle, double page2CompensateAngle, Size size, Point position, PreviewScale scale)
        {
            _getXpsReaderDelegate = getXpsReaderDelegate;
            _page1 = page1;
            _page2 = page2;
            RotatePageMode = rotatePage;
            _page1Offset = page1Offset;
            _page2Offset = page2Offset;
            Page1RotateAngle = page1RotateAngle;
            Page2RotateAngle = page2RotateAngle;
            Page1CompensateAngle = page1CompensateAngle;
            Page2CompensateAngle = page2CompensateAngle;
            _split = split;
            _size = size;
            // The point is turned into a margin-style Thickness here, so Position can return a
            // Thickness directly.
            _position = new Thickness(position.X, position.Y, 0.0, 0.0);
            _scale = scale;
            // This subscription keeps the object attached to the scale until Dispose is called.
            _scale.PropertyChanged += OnScalePropertyChanged;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(ScalePropertyName);
            OnPropertyChanged(WidthPropertyName);
            OnPropertyChanged(HeightPropertyName);
            OnPropertyChanged(PositionPropertyName);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose does nothing because _disposed is already set.
            if (disposing && !_disposed)
            {
                _scale.PropertyChanged -= OnScalePropertyChanged;
                _disposed = true;
            }
        }

        private GetXpsPackageReaderDelegate _getXpsReaderDelegate;

        private IFixedPageSpecifier _page1;

        private IFixedPageSpecifier _page2;

        private SplitState _split;

        private Thickness _position;

        private PreviewScale _scale;

        private Size _size;

        private Point _page1Offset;

        private Point _page2Offset;

        public static string ScalePropertyName = "Scale";

        public static string WidthPropertyName = "Width";

        public static string HeightPropertyName = "Height";

        public static string PositionPropertyName = "Position";

        private bool _disposed;
    }
}
