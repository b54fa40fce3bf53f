/*
 * Renders one XPS fixed page with WPF into a bitmap and wraps it in an Image element. Rasterize
 * blocks on an STA worker. The worker hands the rendering to the dispatcher from DispatcherFactory
 * and waits, then builds the Image on the caller-supplied dispatcher and waits again. The private
 * Rasterize loads the page XAML from a PackageSession, turns landscape pages to portrait, scales,
 * lays out and renders the page at 96 DPI, and applies the optional transformer. The bitmap passes
 * between the two dispatcher steps through the rasterizedImage field.
 */
using System;
using System.Linq;
using WELTAREL.XpsDocument;
using WELTAREL.Rasterizer.Rasterizers.Emperor;
using WELTAREL.Rasterizer.Rasterizers.Util;
using System.Windows.Media.Imaging;
using WELTAREL.Rasterizer.XpsUtilities;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Windows.Media;
using System.Windows.Controls;
using XpsPackages;

namespace WELTAREL.Rasterizer.Rasterizers
{
    /// <summary>
    /// Rasterizes Xps fixed pages using the WPF framework.
    /// </summary>
    public class RtbRasterizer : IFixedPageRasterizer
    {
        GetXpsPackageReaderDelegate getXpsPackageReaderDelegate;
        /// <summary>
        /// Shared by all calls on this instance. When the reader delegate returns null, nothing is
        /// stored, and the wrapping step uses whatever an earlier call left, or null.
        /// </summary>
        BitmapSource rasterizedImage;
        IFixedPageSpecifier fixedpagespecifier;
        Dispatcher dispatcher;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="getXpsPackageReaderDelegate"> Method for getting an instance of an IXpsPackageReader interface to an Xps package</param>
        /// <param name="fpSpecifier">Object that identifies the Fixed Document Sequence, Fixed Document and Fixed Page information in the  </param>
        /// <param name="dispatcher">Dispatcher containing a Thread. This is the thread from which the rasterization method is called within the Xps specification package</param>
        public RtbRasterizer(GetXpsPackageReaderDelegate getXpsPackageReaderDelegate, IFixedPageSpecifier fpSpecifier, Dispatcher dispatcher)
        {
            this.getXpsPackageReaderDelegate = getXpsPackageReaderDelegate;
            this.fixedpagespecifier = fpSpecifier;
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Rasterize the Xps fixed page into a BitmapSource wrapped in an Image object within a FrameworkElement
        /// </summary>
        /// <param name="scale">Scale rendering factor in both horizontal and vertical directions</param>
        public FrameworkElement Rasterize(double scale, FixedPageViewerCallerEnum caller)
        {
            // Join makes the call synchronous; the element comes back through the parameter
            // object.
            Thread rasterizedThread = new Thread(RasterizeAndWrap);
            RtbRasterizeParameters rasterizeParameters = new RtbRasterizeParameters(scale);
            rasterizedThread.Name = "Rasterizer thread";
            rasterizedThread.SetApartmentState(ApartmentState.STA);
            rasterizedThread.Start(rasterizeParameters);
            rasterizedThread.Join();
            return rasterizeParameters.element;
        }

        public void RasterizeAndWrap(object parameterObject)
        {
            RtbRasterizeParameters rasterizeParameters = parameterObject as RtbRasterizeParameters;
            if (rasterizeParameters == null)
                throw new System.ArgumentException("Invalid parameters");

            // Wait blocks the worker until rendering finishes, so rasterizedImage is set before
            // the wrapping step reads it.
            DispatcherFactory.GetDispatcher().BeginInvoke(DispatcherPriority.Normal, new RtbRasterizeCallback(delegate
            {
                Rasterize(rasterizeParameters);
            })).Wait();

            // Switch back to UX dispatcher thread to create FrameworkElement, which will eventually return to our original xaml thread
            this.dispatcher.BeginInvoke(DispatcherPriority.Normal, new RtbRasterizeCallback(delegate
            {
                // Created on the caller's dispatcher so the Image belongs to that thread; the
                // rendered bitmap is frozen, so it can be read there.
                Image rasterizedImageWrapper = new Image();
                rasterizedImageWrapper.BeginInit();
                rasterizedImageWrapper.Source = rasterizedImage;
                rasterizedImageWrapper.SnapsToDevicePixels = true;
                rasterizedImageWrapper.Stretch = Stretch.UniformToFill;
                rasterizedImageWrapper.EndInit();
                rasterizeParameters.element = rasterizedImageWrapper;
            })).Wait();
        }

        private void Rasterize(RtbRasterizeParameters rasterizeParameters)
        {
            IXpsPackageReader xpsPackageReader = this.getXpsPackageReaderDelegate();

            if (xpsPackageReader != null)
            {
                // The session supplies the package and its URI; it stays open until the page is
                // rendered and transformed, and is disposed at the end.
                PackageSession xpsFixedPageWrapper = new PackageSession(getXpsPackageReaderDelegate, fixedpagespecifier.FixedPageUri);
                FixedPage fixedpage ;
                using( Stream fixedpageStream = xpsFixedPageWrapper.Package.GetPart(fixedpagespecifier.FixedPageUri).GetStream())
                {
                    ParserContext parserContext = new ParserContext();
                    // A pack URI base lets relative references inside the page XAML resolve to
                    // parts of the same package.
                    parserContext.BaseUri = PackUriHelper.Create(xpsFixedPageWrapper.PackageUri, fixedpagespecifier.FixedPageUri);
                    fixedpage = System.Windows.Markup.XamlReader.Load(fixedpageStream, parserContext) as System.Windows.Documents.FixedPage;
                }

                // Measure page info & create necessary transforms
                Size pageSizeInPixels = fixedpage.Width <= fixedpage.Height ?
                    new Size(fixedpage.Width, fixedpage.Height) : new Size(fixedpage.Height, fixedpage.Width);
                // pageSizeInPixels always puts the shorter side as width. Example: a landscape
                // 1056 x 816 page becomes 816 x 1056, and scale 1.5 gives a 1224 x 1584 target,
                // with Convert.ToInt32 rounding each side to a whole pixel.
                Size targetResOfPageSizeInPixels = new Size(Convert.ToInt32(pageSizeInPixels.Width * rasterizeParameters.scale), Convert.ToInt32(pageSizeInPixels.Height * rasterizeParameters.scale));
                // Both factors come from the width ratio, so the scale stays uniform even after
                // rounding; in the example, 1224 / 816 = 1.5 on both axes.
                ScaleTransform scaleTransform = new ScaleTransform(targetResOfPageSizeInPixels.Width / pageSizeInPixels.Width,
                                                                    targetResOfPageSizeInPixels.Width / pageSizeInPixels.Width);
                // Maps (x, y) to (y, -x), a quarter turn. It is added only when both sides were
                // swapped, so portrait and square pages are not rotated.
                MatrixTransform rotateTransform = new MatrixTransform(0, -1, 1, 0, 0, 0);
                TransformGroup transformGroup = new TransformGroup();
                transformGroup.Children.Add(scaleTransform);
                if (pageSizeInPixels.Width != fixedpage.Width && pageSizeInPixels.Height != fixedpage.Height)
                    transformGroup.Children.Add(rotateTransform);
                transformGroup.Freeze();

                // Apply transforms to page
                fixedpage.LayoutTransform = transformGroup;
                // Layout must run at the target size before rendering, because RenderTargetBitmap
                // draws the element as it is currently arranged.
                fixedpage.Measure(targetResOfPageSizeInPixels);
                fixedpage.Arrange(new Rect(targetResOfPageSizeInPixels));
                fixedpage.UpdateLayout();

                // Rasterize page
                RenderTargetBitmap rasterizedPage = new RenderTargetBitmap(Convert.ToInt32(targetResOfPageSizeInPixels.Width), Convert.ToInt32(targetResOfPageSizeInPixels.Height), 96, 96, PixelFormats.Pbgra32);
                rasterizedPage.Render(fixedpage);
                // Frozen so the bitmap can be used from the other dispatcher thread in
                // RasterizeAndWrap.
                rasterizedPage.Freeze();

                BitmapSource transformedPage = rasterizedPage;
                if (fixedpagespecifier.ImageTransformer != null)
                {
                    // The transformer's output is frozen too, for the same cross-thread use.
                    transformedPage = fixedpagespecifier.ImageTransformer.TransformImage(transformedPage);
                    transformedPage.Freeze();
                }

                xpsFixedPageWrapper.Dispose();
                rasterizedImage = transformedPage;
                xpsPackageReader.CloseReader();
            }
        }

        /// <summary>
        /// Carries the scale into the worker and the element back out.
        /// </summary>
        private class RtbRasterizeParameters
        {
            public double scale { get; set; }

            public FrameworkElement element { get; set; }

            public RtbRasterizeParameters(double scale)
            {
                this.scale = scale;
            }
        }

        private delegate void RtbRasterizeCallback();
    }
}
