using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace PageEditorLib.PageEditorViewModelViewLib
{
  /// <summary>
  /// Shows a waiting image while the main image is rasterized on a background thread.
  /// </summary>
  public partial class RasterizedImageControl : UserControl
  {
    private delegate void NoArgDelegate();

    private GetMainImageDelegate _getMainImage;
    private GetWaitingImageDelegate _getWaitingImage;
    private Thread _renderThread;

    #region Constructor

    public RasterizedImageControl()
    {
      InitializeComponent();
    }

    #endregion

    #region Properties

    public GetMainImageDelegate GetMainImageDelegate
    {
      set
      {
        _getMainImage = value;
      }
    }

    public GetWaitingImageDelegate GetWaitingImageDelegate
    {
      set
      {
        _getWaitingImage = value;
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Rasterizes the main image for the passed in size and shows it on the UI thread
    /// </summary>
    private void RenderMainImage(object param)
    {
      // The thread is started with a boxed Size; any other argument renders nothing.
      if (param != null && param is Size)
      {
        BitmapSource bitmap = _getMainImage((Size)param);
        if (bitmap != null)
        {
          // Freezing makes the bitmap usable from the UI thread; without it the dispatcher
          // callback could not read a source created on this render thread.
          bitmap.Freeze();
          // The control may only be touched on its own dispatcher, so the finished image is handed
          // back rather than set from the render thread.
          _imageContentControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(() =>
          {
            Image image = new Image();
            image.Source = bitmap;
            _imageContentControl.Content = image;
          }));
        }
      }
    }

    #endregion

    #region Event Handlers

    private void ImageContentControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (_getWaitingImage != null || _getMainImage != null)
      {
        if (_imageContentControl.IsVisible)
        {
          // Queued at Background priority so layout has run first and ActualWidth and ActualHeight are read
          // after the control became visible.
          _imageContentControl.Dispatcher.BeginInvoke(DispatcherPriority.Background, new NoArgDelegate(() =>
          {
            if (_getWaitingImage != null)
            {
              Image waitingImage = new Image();
              waitingImage.Source = _getWaitingImage(new Size(this.ActualWidth, this.ActualHeight));
              _imageContentControl.Content = waitingImage;
            }
            if (_getMainImage != null)
            {
              // A new render thread starts each time the control becomes visible; it is STA
              // because WPF imaging objects require it.
              _renderThread = new Thread(new ParameterizedThreadStart(RenderMainImage));
              _renderThread.SetApartmentState(ApartmentState.STA);
              _renderThread.Start(new Size(this.ActualWidth, this.ActualHeight));
            }
          }));
        }
      }
    }

    #endregion
  }
}
