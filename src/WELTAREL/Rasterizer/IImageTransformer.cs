/*
 * Contract that takes one BitmapSource and returns a transformed BitmapSource.
 */
using System.Windows.Media.Imaging;

namespace WELTAREL.Rasterizer
{
    public interface IImageTransformer
    {
        #region Methods

        BitmapSource TransformImage(BitmapSource sourceImage);

        #endregion
    }
}
