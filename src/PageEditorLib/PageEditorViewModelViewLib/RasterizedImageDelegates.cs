using System.Windows;
using System.Windows.Media.Imaging;

namespace PageEditorLib.PageEditorViewModelViewLib
{
  /// <summary>
  /// Supplies the rasterized image of a RasterizedImageControl for the control's size; it is
  /// called on the control's render thread.
  /// </summary>
  public delegate BitmapSource GetMainImageDelegate(Size size);

  /// <summary>
  /// Supplies the image a RasterizedImageControl of the given size shows until its main image is
  /// ready.
  /// </summary>
  public delegate BitmapSource GetWaitingImageDelegate(Size size);
}
