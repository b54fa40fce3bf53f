using System;
using System.Linq;
using WELTAREL.XpsDocument;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows;

namespace WELTAREL.Rasterizer.Rasterizers.Emperor
{
    /// <summary>
    /// This class creates a BitmapImage (a BitmapSource), which is an in-memory representation of the rasterized image
    /// </summary>
    public class RasterizedImageSource
    {
        private IXpsPackageReader xpsPackageReader;
        private Uri fixeddocumentsequenceuri;
        private Uri fixeddocumenturi;
        private Uri fixedpageuri;
        private bool forceColor;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xpspackagereader">Reader used to locate the fixed document uri and its fixed document sequence parent</param>
        /// <param name="fixeddocumentsequenceuri">Well defined fixed document sequence uri from which the fixed document uri was determined</param>
        /// <param name="fixeddocumenturi">Well defined fixed document uri from which the fixed page uri was determined</param>
        /// <param name="fixedpageuri">Well defined fixed page uri</param>
        /// <param name="forceColor">Indicates if the resultant rasterized image should be in color</param>
        public RasterizedImageSource(IXpsPackageReader xpspackagereader, Uri fixeddocumentsequenceuri, Uri fixeddocumenturi, Uri fixedpageuri, bool forceColor)
        {
            this.xpsPackageReader = xpspackagereader;
            this.fixeddocumentsequenceuri = fixeddocumentsequenceuri;
            this.fixeddocumenturi = fixeddocumenturi;
            this.fixedpageuri = fixedpageuri;
            this.forceColor = forceColor;
        }

        /// <summary>
        /// Return the method that may be used to retrieve an instance of a rasterized image
        /// </summary>
        public GetImageDelegate GetImage
        {
            get
            {
                // Each get returns a new delegate bound to this instance; every call of it runs a
                // full rip.
                return new GetImageDelegate(this.RasterizeImage);
            }
        }

        /// <summary>
        /// Only scale is used; the size, viewport and printable-area arguments have no effect on
        /// the result.
        /// </summary>
        private BitmapSource RasterizeImage(Size desiredSize, Rect viewportRect, Size printableAreaSize, double scale)
        {
            // A new page object per call, so no rasterization state is shared between calls.
            XpsPackagePage xpsFixedPage = new XpsPackagePage(this.xpsPackageReader, this.fixeddocumentsequenceuri, this.fixeddocumenturi, this.fixedpageuri, forceColor);
            IXpsPackagePageImage rasterizedImage = xpsFixedPage.Rasterize(scale);

            // The rip's image is copied into a temporary stream in 64 KB chunks, and the rip's
            // stream is closed afterwards.
            Stream imageStream = TempFileStream.Create();
            int bufferSize = 65536;
            byte[] buffer = new byte[bufferSize];
            int bytesRead = 0;
            long bytesLeftToCopy = rasterizedImage.ImageStream.Length;
            imageStream.Seek(0, SeekOrigin.Begin);
            rasterizedImage.ImageStream.Seek(0, SeekOrigin.Begin);
            while (bytesLeftToCopy > 0)
            {
                bytesRead = rasterizedImage.ImageStream.Read(buffer, 0, bufferSize);
                imageStream.Write(buffer, 0, bytesRead);
                bytesLeftToCopy -= bytesRead;
            }
            rasterizedImage.ImageStream.Close();

            imageStream.Seek(0, SeekOrigin.Begin);
            BitmapImage bitmapImage3 = new BitmapImage();
            bitmapImage3.BeginInit();
            // OnLoad decodes all pixels during EndInit, which is what allows imageStream to be
            // closed right after.
            bitmapImage3.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage3.StreamSource = imageStream;
            bitmapImage3.EndInit();
            imageStream.Close();
            return bitmapImage3;
        }

        private void MemoryStreamToFileStreamTransfer(Stream source, Stream target)
        {
            byte[] buffer = new byte[65536];
            source.Seek(0, SeekOrigin.Begin);
            target.Seek(0, SeekOrigin.Begin);
            int bytesRead = source.Read(buffer, 0, buffer.Length);
            while (bytesRead > 0)
            {
                target.Write(buffer, 0, bytesRead);
                bytesRead = source.Read(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Provides a model for instantiation of BitmapDecoder and BitmapSource objects
        /// </summary>
        private struct ImageInfo
        {
            private System.Drawing.Size imagesize;
            private string imagefile;

            /// <summary>
            /// Size of the image in pixels
            /// </summary>
            public System.Drawing.Size ImageSize { get { return imagesize; } set { imagesize = value; } }

            /// <summary>
            /// Name of the rasterized image File
            /// </summary>
            public string ImageFile { get { return imagefile; } set { imagefile = value; } }
        }
    }
}
