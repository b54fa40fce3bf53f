/*
 * Exposes a page border rectangle for binding. Size and position are stored in unscaled units and
 * multiplied by the shared PreviewScale each time they are read. A handler on the scale's
 * PropertyChanged raises notifications for Width, Height and Position, so bound views re-read the
 * scaled values. Dispose removes that handler and must be called to end the subscription to the
 * scale.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WELTAREL.PreviewAreaControlLib.ViewModel;

namespace ChildSheetOffset
{
    internal partial class PageBorderViewModel : BaseViewModel, IDisposable
    {
        public PageBorderViewModel(Size size, Point position, PreviewScale scale, Brush borderBrush, Thickness borderThickness, Brush background)
        {
            _size = size;
            _position = position;
            _scale = scale;
            _scale.PropertyChanged += OnScalePropertyChanged;
            _borderBrush = borderBrush;
            _borderThickness = borderThickness;
            _background = background;
        }

        /// <summary>
        /// The default look is a transparent border and background with zero border thickness, so
        /// only the size and position show.
        /// </summary>
        public PageBorderViewModel(Size size, Point position, PreviewScale scale) : this(size, position, scale, Brushes.Transparent, new Thickness(0.0), Brushes.Transparent)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Any property change on the scale, whatever its name, triggers all three notifications.
        /// </summary>
        private void OnScalePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(WidthPropertyName);
            OnPropertyChanged(HeightPropertyName);
            OnPropertyChanged(PositionPropertyName);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _scale.PropertyChanged -= OnScalePropertyChanged;
                _disposed = true;
            }
        }

        public double Width
        {
            get
            {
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

        /// <summary>
        /// Returned as a margin: left and top are the scaled position, and right and bottom stay 0.
        /// For example, position (20, 30) at scale 2 gives Thickness(40, 60, 0, 0).
        /// </summary>
        public Thickness Position
        {
            get
            {
                return new Thickness(_position.X * _scale.Scale, _position.Y * _scale.Scale, 0.0, 0.0);
            }
        }

        public double Scale
        {
            get
            {
                return _scale.Scale;
            }
        }

        public Brush BorderBrush
        {
            get
            {
                return _borderBrush;
            }
        }

        public Thickness BorderThickness
        {
            get
            {
                return _borderThickness;
            }
        }

        public Brush Background
        {
            get
            {
                return _background;
            }
        }

        /// <summary>
        /// These names are passed to OnPropertyChanged and must match the property names for
        /// bindings to refresh.
        /// </summary>
        public static string WidthPropertyName = "Width";

        public static string HeightPropertyName = "Height";

        public static string PositionPropertyName = "Position";

        private PreviewScale _scale;

        private Size _size;

        private Point _position = new Point(0.0, 0.0);

        private Brush _borderBrush;

        private Thickness _borderThickness;

        private Brush _background;

        private bool _disposed;
    }
}
