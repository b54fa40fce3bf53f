/*
 * Two read-only holders for rasterizer output, each filled once by its constructor.
 * RasterizeResult pairs a rip result code with a page size and an image, and PackagePageImage
 * pairs a pixel size with the image stream. XpsPackagePage builds a PackagePageImage from the
 * image of a successful result.
 */
using System.Drawing;
using System.IO;
using WELTAREL.Rasterizer;
using WELTAREL.Rasterizer.Rasterizers;
using XpsRasterizer;

namespace Imaging {
    internal class RasterizeResult : IXpsRasterizeResult {

        private XpsRipResults resultType;
        private Size fixedPageSize;
        private IXpsRasterizeImage rasterizeImage;

        public XpsRipResults ResultType {
            get { return resultType; }
        }

        public Size FixedPageSize {
            get { return fixedPageSize; }
        }

        public IXpsRasterizeImage image {
            get { return rasterizeImage; }
        }

        public RasterizeResult (XpsRipResults result, Size fixedpagesize, IXpsRasterizeImage xpsrasterizeimage) {
            resultType = result;
            fixedPageSize = fixedpagesize;
            rasterizeImage = xpsrasterizeimage;
        }
    }

    internal class PackagePageImage : WELTAREL.Rasterizer.Rasterizers.Emperor.IXpsPackagePageImage {

        private Size imageSize;
        /// <summary>
        /// Stored as given and never closed here; RasterizedImageSource reads it from position zero
        /// and closes it after copying.
        /// </summary>
        private Stream imageStream;

        public Size ImageSize {
            get { return imageSize; }
        }

        public Stream ImageStream {
            get { return imageStream; }
        }

        public PackagePageImage (Size imagesize, Stream imagestream) {
            imageSize = imagesize;
            imageStream = imagestream;
        }
    }
}
