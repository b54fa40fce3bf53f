using System;
using System.Linq;
using System.Threading;
using WELTAREL.Rasterizer.XpsUtilities;
using System.Windows.Documents;
using System.IO.Packaging;
using System.Windows.Markup;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using WELTAREL.XpsDocument;
using XpsPackages;

namespace WELTAREL.Rasterizer.Rasterizers
{
    /// <summary>
    /// Rasterizes Xps fixed pages using the WPF framework.
    /// </summary>
    public class VectorRasterizer : IFixedPageRasterizer, IDisposable
    {
        private GetXpsPackageReaderDelegate packageReaderDelegate;
        private IFixedPageSpecifier fixedpagespecifier;
        private Dispatcher dispatcher;
        private PackageSession FixedPageXpsPackage;
        
        private bool disposed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="getXpsPackageReaderDelegate">Method for getting an instance of an IXpsPackageReader interface to an Xps package</param>
        /// <param name="fpSpecifier">Object that identifies the Fixed Document Sequence, Fixed Document and Fixed Page information in the  </param>
        /// <param name="dispatcher">Dispatcher containing a Thread. This is the thread from which the rasterization method is called within the Xps specification package</param>
        public VectorRasterizer(GetXpsPackageReaderDelegate getXpsPackageReaderDelegate, IFixedPageSpecifier fpSpecifier, Dispatcher dispatcher)
        {
            this.packageReaderDelegate = getXpsPackageReaderDelegate;
            this.fixedpagespecifier = fpSpecifier;
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Wrapes up the logic - Vector rasterizer returns a FixedPage element of WPF.
        /// </summary>
        /// <param name="scale">Scale denotes the zoom factor by which the Fixed page should be scaled</param>
        /// <param name="caller">FixedPageViewer enum, used to identify the caller</param>
        /// <returns>The scaled fixed page</returns>
        public FrameworkElement Rasterize(double scale, FixedPageViewerCallerEnum caller)
        {
            // This thread's apartment state is not set. The WPF page is created only inside the
            // dispatcher callback, not on this thread.
            Thread rasterizedThread = new Thread(RasterizeAndWrap);
            VectorRasterizeParameters rasterizeParameters = new VectorRasterizeParameters(scale);
            rasterizedThread.Name = "Rasterizer thread";
            rasterizedThread.Start(rasterizeParameters);
            rasterizedThread.Join();
            return rasterizeParameters.element;
        }

        /// <summary>
        /// Returns a live FixedPage instead of a bitmap, so the page stays vector and scales
        /// without resampling. Does nothing when the delegate returns no reader.
        /// </summary>
        public void RasterizeAndWrap(object parameterObject)
        {
            IXpsPackageReader xpsPackageReader = this.packageReaderDelegate();

            if (xpsPackageReader != null)
            {
                VectorRasterizeParameters rasterizeParameters = parameterObject as VectorRasterizeParameters;
                if (rasterizeParameters == null)
                    throw new System.ArgumentException("Invalid parameters");

                // Wrap XPS fixed page part into a stream.
                // XPS fixed page part is scaled up or down based on requested scale
                FixedPage fp = null;
                // The session is kept in a field and stays open until Dispose, after this method
                // has returned.
                FixedPageXpsPackage = new PackageSession(packageReaderDelegate, fixedpagespecifier.FixedPageUri);
                // Opened here and disposed inside the dispatcher callback once the page is parsed.
                Stream sourceStream = FixedPageXpsPackage.Package.GetPart(this.fixedpagespecifier.FixedPageUri).GetStream();
                ParserContext parserContext = new ParserContext();
                parserContext.BaseUri = PackUriHelper.Create(FixedPageXpsPackage.PackageUri, this.fixedpagespecifier.FixedPageUri);

                // The page is parsed on the display dispatcher so the element belongs to the
                // thread that shows it. Wait ensures fp is set before it is read below.
                this.dispatcher.BeginInvoke(DispatcherPriority.Normal, new VectorRasterizeCallback(delegate
                {
                    fp = System.Windows.Markup.XamlReader.Load(sourceStream, parserContext) as System.Windows.Documents.FixedPage;
                    TransformGroup rasterizeTransformGroup = new TransformGroup();
                    // The page's own LayoutTransform is kept and the scale is applied after it;
                    // scale 2 doubles both axes.
                    rasterizeTransformGroup.Children.Add(fp.LayoutTransform);
                    rasterizeTransformGroup.Children.Add(new System.Windows.Media.ScaleTransform(rasterizeParameters.scale, rasterizeParameters.scale));
                    fp.LayoutTransform = rasterizeTransformGroup;
                    sourceStream.Dispose();
                })).Wait();

                rasterizeParameters.element = fp;
                xpsPackageReader.CloseReader();
            }
        }

        /// <summary>
        /// Releases the package session opened by RasterizeAndWrap.
        /// </summary>
        private void Dispose(bool isdisposing)
        {
            if (!disposed)
            {
                if (isdisposing)
                {
                    if (this.FixedPageXpsPackage != null)
                        this.FixedPageXpsPackage.Dispose();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private class VectorRasterizeParameters
        {
            public double scale { get; set; }

            public FrameworkElement element { get; set; }

            public VectorRasterizeParameters(double scale)
            {
                this.scale = scale;
            }
        }

        private delegate void VectorRasterizeCallback();
    }
}
