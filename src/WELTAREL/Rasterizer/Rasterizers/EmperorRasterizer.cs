/*
 * Produces a display element for one XPS fixed page by running the Emperor rip, with a
 * process-wide cache of PNG-encoded results. Rasterize starts an STA worker running
 * RasterizeAndWrap and blocks until it ends. The worker opens a package reader and looks the page
 * up in the static cache by caller, reader id, page URI and scale. On a miss it rasterizes through
 * RasterizedImageSource, applies the optional transformer and stores the encoded bytes. The bitmap
 * is wrapped in an Image on the supplied dispatcher, and the reader is closed however the worker
 * exits.
 */
using WELTAREL.XpsDocument;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Media.Imaging;

using System.Windows.Controls;
using System.IO;
using System;
using WELTAREL.Rasterizer.XpsUtilities;
using System.Windows;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using WELTAREL.Rasterizer.Rasterizers.Emperor;

namespace WELTAREL.Rasterizer.Rasterizers
{
    /// <summary>
    /// Rasterizes Xps fixed pages using the Emperor rasterizer.
    /// </summary>
    public class EmperorRasterizer : IFixedPageRasterizer
    {
        /// <summary>
        /// Static, so every instance and every page share one cache; entries hold PNG bytes rather
        /// than bitmap objects, keyed by the string built in RasterizeAndWrap.
        /// </summary>
        private static CacheManager objRasterizedMemoryCacheManager;
        private GetXpsPackageReaderDelegate getXpsPackageReaderDelegate;
        private IFixedPageSpecifier fixedpagespecifier;
        private Dispatcher dispatcher;
        private bool forceColor;

        static EmperorRasterizer()
        {
            // Runs once, before the first instance or CleanUp call; the Flush empties the named
            // cache so lookups start from no entries.
            objRasterizedMemoryCacheManager = CacheFactory.GetCacheManager("rasterizedCacheManager");
            objRasterizedMemoryCacheManager.Flush();
        }

        /// <summary>
        /// Constructor for EmperorRasterizer class 
        /// </summary>
        /// <param name="getXpsPackageReaderDelegate"> Method for getting an instance of an IXpsPackageReader interface to an Xps package</param>
        /// <param name="fpSpecifier">Object that identifies the Fixed Document Sequence, Fixed Document and Fixed Page information in the  </param>
        /// <param name="dispatcher">Dispatcher containing a Thread. This is the thread from which the rasterization method is called within the Xps specification package</param>
        /// <param name="forceColor">Indicates whether the resultant rasterized page should be in color</param>
        public EmperorRasterizer(GetXpsPackageReaderDelegate getXpsPackageReaderDelegate, IFixedPageSpecifier fpSpecifier, Dispatcher dispatcher, bool forceColor)
        {
            this.getXpsPackageReaderDelegate = getXpsPackageReaderDelegate;
            this.fixedpagespecifier = fpSpecifier;
            this.dispatcher = dispatcher;
            this.forceColor = forceColor;
        }

        /// <summary>
        /// The worker is STA because WPF bitmap and encoder objects require it. Join makes this
        /// call synchronous. The returned element is null when the worker found no reader, got no
        /// image, or swallowed an ApplicationException.
        /// </summary>
        public FrameworkElement Rasterize(double scale, FixedPageViewerCallerEnum caller)
        {
            Thread rasterizedThread = new Thread(RasterizeAndWrap);
            EmperorRasterizeParameters rasterizeParameters = new EmperorRasterizeParameters(scale, caller);
            rasterizedThread.SetApartmentState(ApartmentState.STA);
            rasterizedThread.Start(rasterizeParameters);
            rasterizedThread.Join();
            return rasterizeParameters.element;
        }

        /// <summary>
        /// Rasterize the Xps fixed page into a FrameworkElement
        /// </summary>
        /// <param name="parameterObject">An EmperorRasterizeParameters object that wraps desired rendering scale</param>
        public void RasterizeAndWrap(object parameterObject)
        {
            EmperorRasterizeParameters rasterizeParameters = parameterObject as EmperorRasterizeParameters;

            if (rasterizeParameters == null)
                throw new System.ArgumentException("Invalid parameters");

            IXpsPackageReader xpsPackageReader = null;
            try
            {
                xpsPackageReader = this.getXpsPackageReaderDelegate();
                if (xpsPackageReader != null)
                {
                    EmperorImageCallback displayXpsImageDelegate = null;
                    BitmapSource rasterizedImage = null;
                    // Each distinct scale gets its own entry. Example: caller value X, reader id
                    // 7, page /Documents/1/Pages/2.fpage and scale 1.5 give
                    // "C=X;P=7;U=/Documents/1/Pages/2.fpage;B=1.5;". The same page at scale 2
                    // misses and is rasterized again.
                    string cacheKey = new StringBuilder(String.Format("C={0};P={1};U={2};B={3};", rasterizeParameters.caller.ToString(), xpsPackageReader.UniqueId, this.fixedpagespecifier.FixedPageUri.ToString(), rasterizeParameters.scale.ToString())).ToString();

                    byte[] rasterizedImageData = null;
                    try
                    {
                        // Any exception from the lookup is treated as a cache miss, including an
                        // InvalidCastException when the stored value is not a byte array.
                        rasterizedImageData = (byte[])objRasterizedMemoryCacheManager.GetData(cacheKey);
                    }
                    catch(Exception)
                    {
                        rasterizedImageData = null;
                    }
                    if (rasterizedImageData != null)
                    {

                        using (System.IO.Stream byteStream = TempFileStream.Create())
                        {
                            // The array length already fits an int, so the chunking loop writes it
                            // in one pass; for example, 250000 bytes give one write of 250000 and
                            // the counter drops to zero.
                            long bytesLeftToCopy = rasterizedImageData.Length;
                            int iCurrentImageDataOffset = 0;
                            byteStream.Seek(0, System.IO.SeekOrigin.Begin);
                            while (bytesLeftToCopy > 0)
                            {
                                int maxBufferToCopy = (bytesLeftToCopy > Int32.MaxValue ? Int32.MaxValue : (int)bytesLeftToCopy);
                                byteStream.Write(rasterizedImageData, iCurrentImageDataOffset, maxBufferToCopy);
                                bytesLeftToCopy = bytesLeftToCopy - maxBufferToCopy;
                                iCurrentImageDataOffset = iCurrentImageDataOffset + maxBufferToCopy;
                            }
                            byteStream.Seek(0, System.IO.SeekOrigin.Begin);
                            // OnLoad makes the decoder read all pixels now, so the frame stays
                            // usable after the temp stream is closed below. Cached data is a
                            // single PNG, so frame 0 is the whole page.
                            BitmapDecoder bitmapDecoder = BitmapDecoder.Create(byteStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                            rasterizedImage = bitmapDecoder.Frames[0];
                            byteStream.Close();
                        }
                    }
                    else
                    {

                        RasterizedImageSource rasterImageSource = new RasterizedImageSource(xpsPackageReader, fixedpagespecifier.FixedDocumentSequenceUri, fixedpagespecifier.FixedDocumentUri, fixedpagespecifier.FixedPageUri, forceColor);
                        // RasterizeImage uses only the scale, so the size and rectangle arguments
                        // are left empty.
                        rasterizedImage = rasterImageSource.GetImage(new System.Windows.Size(), new System.Windows.Rect(), new System.Windows.Size(), rasterizeParameters.scale);
                        if (rasterizedImage != null)
                        {

                            // byte Array to store the cached value.
                            if (fixedpagespecifier.ImageTransformer != null)
                                rasterizedImage = fixedpagespecifier.ImageTransformer.TransformImage(rasterizedImage);
                            // The transformer runs before caching, so cache hits return already
                            // transformed pixels without calling it again. Freezing lets the
                            // closure below read the bitmap on the dispatcher thread.
                            rasterizedImage.Freeze();
                            using (System.IO.Stream byteStream = TempFileStream.Create())
                            {
                                PngBitmapEncoder pngFrame = new PngBitmapEncoder();
                                // PNG is lossless, so decoding on a later hit restores exactly the
                                // rendered pixels.
                                pngFrame.Interlace = PngInterlaceOption.On;
                                BitmapFrame bitmapFrame = BitmapFrame.Create(rasterizedImage);
                                pngFrame.Frames.Add(bitmapFrame);
                                pngFrame.Save(byteStream);

                                // The encoded stream is copied back into an array so the cache
                                // holds plain bytes that do not depend on the temp file.
                                byte[] imageData = new byte[byteStream.Length];
                                byteStream.Seek(0, System.IO.SeekOrigin.Begin);
                                int iCurrentOffset = 0;
                                long bytesLeftToCopy = byteStream.Length;
                                while (bytesLeftToCopy > 0)
                                {
                                    int maxBufferToCopy = (bytesLeftToCopy > Int32.MaxValue ? Int32.MaxValue : (int)bytesLeftToCopy);
                                    byteStream.Read(imageData, iCurrentOffset, maxBufferToCopy);
                                    bytesLeftToCopy = bytesLeftToCopy - maxBufferToCopy;
                                    iCurrentOffset = iCurrentOffset + maxBufferToCopy;
                                }

                                byteStream.Close();
                                try
                                {
                                    // A failed Add is ignored: the image is still returned, and
                                    // the next request for this key rasterizes again.
                                    objRasterizedMemoryCacheManager.Add(cacheKey, imageData);
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                    if (rasterizedImage != null)
                    {
                        // The Image control is built on the supplied dispatcher's thread, which
                        // owns the UI elements. Wait blocks the worker until the element is
                        // stored, so Rasterize can return it after Join.
                        displayXpsImageDelegate = new EmperorImageCallback(delegate
                        {
                            Image objRasterizedImage = new Image();
                            objRasterizedImage.BeginInit();
                            objRasterizedImage.Source = rasterizedImage;
                            objRasterizedImage.SnapsToDevicePixels = true;
                            objRasterizedImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
                            objRasterizedImage.EndInit();
                            rasterizeParameters.element = objRasterizedImage;

                        });
                        this.dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, displayXpsImageDelegate).Wait();
                    }
                    else
                    {
                        rasterizeParameters.element = null;
                    }
                }
            }
            catch (ApplicationException)
            {
            }
            finally
            {
                // Runs on every path, including the swallowed ApplicationException that
                // XpsPackagePage.Rasterize throws when the rip yields no image, which leaves the
                // element null.
                if (xpsPackageReader != null)
                    xpsPackageReader.CloseReader();
                xpsPackageReader = null;
            }
        }

        /// <summary>
        /// Flushes and disposes the rasterized image cache
        /// </summary>
        public static void CleanUp()
        {
            // Flushes and then disposes the shared cache for every instance; the static
            // constructor does not run again to recreate it.
            objRasterizedMemoryCacheManager.Flush();
            objRasterizedMemoryCacheManager.Dispose();
        }

        /// <summary>
        /// Carries the scale and caller into the worker thread and the resulting element back out,
        /// because a thread start takes one object.
        /// </summary>
        private class EmperorRasterizeParameters
        {
            public double scale { get; set; }

            public FrameworkElement element { get; set; }

            public FixedPageViewerCallerEnum caller { get; set; }

            public EmperorRasterizeParameters(double scale, FixedPageViewerCallerEnum caller)
            {
                this.scale = scale;
                this.caller = caller;
            }
        }

        private delegate void EmperorImageCallback();
    }
}
