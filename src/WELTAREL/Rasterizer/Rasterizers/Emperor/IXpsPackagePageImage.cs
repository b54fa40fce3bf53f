/*
 * Declares a delegate that builds a WPF bitmap from desired and base page sizes, a clip rectangle
 * and a scale, plus an interface exposing an image stream and its System.Drawing size.
 */
using System.Drawing;
using System.IO;

namespace WELTAREL.Rasterizer.Rasterizers.Emperor
{
    public delegate System.Windows.Media.Imaging.BitmapSource GetImageDelegate(
        System.Windows.Size desiredPageSize,
        System.Windows.Rect clipRegion,
        System.Windows.Size basePageSize,
        double scale);

    public interface IXpsPackagePageImage
    {
        Stream ImageStream { get; }
        Size ImageSize { get; }
    }
}
