using System;
using System.Linq;
using XpsRasterizer;
using System.IO;
using WELTAREL.Rasterizer;
using System.Windows;
using System.Threading;
using PrintTicketLib;
using WELTAREL.XpsDocument;
using Imaging;
using DorviVan;

namespace WELTAREL.Rasterizer.Rasterizers.Emperor
{
    #region XpsPackagePage
    /// <summary>
    /// Encapsulates an Xps Fixed Page within an Xps Package
    /// </summary>
    public class XpsPackagePage
    {
        // constant: standard DPI resolution
        const ushort cuwDPI = 96;
        /// <summary>
        /// Used both by the constructors and by the worker thread that runs the rip.
        /// </summary>
        IXpsPackageReader m_xpsPackageReader;
        Uri m_urFixedDocumentSequenceUri;
        Uri m_urFixedDocumentUri;
        Uri m_urFixedPageUri;
        bool m_bForceColor;

        // variables: used to cache the last rasterized page
        private double m_dScale;
        /// <summary>
        /// Written by the worker thread and read by Rasterize after Join; it holds the last result
        /// of this instance.
        /// </summary>
        private IXpsPackagePageImage m_rasterizedImage = null;
        /// <summary>
        /// Serialises Rasterize calls on one instance, since scale and result pass through shared
        /// fields.
        /// </summary>
        private object m_objectThreadLock = new object();

        /// <summary>
        /// Constructor 1: Validates the document sequence, document and page references within an Xps document and initializes required data structures
        /// </summary>
        /// <param name="xpspackagereader">Reader for identifying part references within an Xps document</param>
        /// <param name="fixeddocumentsequenceuri">Uri reference to a fixed document sequence</param>
        /// <param name="fixeddocumenturi">Uri reference to a fixed document</param>
        /// <param name="fixedpageuri">Uri reference to a fixed page</param>
        public XpsPackagePage(IXpsPackageReader xpspackagereader, Uri fixeddocumentsequenceuri, Uri fixeddocumenturi, Uri fixedpageuri, bool forcecolor)
        {
            // The Uris are used exactly as given; no lookup in the package is done here.
            this.m_xpsPackageReader = xpspackagereader;
            this.m_urFixedDocumentSequenceUri = fixeddocumentsequenceuri;
            this.m_urFixedDocumentUri = fixeddocumenturi;
            this.m_urFixedPageUri = fixedpageuri;
            this.m_bForceColor = forcecolor;
        }

        /// <summary>
        /// Constructor 2: Validates the document sequence, document and page references within an Xps document and initializes required data structures
        /// </summary>
        /// <param name="xpspackagereader">Reader for identifying part references within an Xps document</param>
        /// <param name="fixedpageuri">Uri reference to a fixed page</param>
        public XpsPackagePage(IXpsPackageReader xpspackagereader, Uri fixedpageuri, bool forcecolor)
        {
            // Fills the sequence and document Uris from the reader and throws when no fixed
            // document lists the page.
            this.m_xpsPackageReader = xpspackagereader;
            this.m_urFixedDocumentSequenceUri = xpspackagereader.GetFixedDocumentSequenceUri();
            this.m_urFixedDocumentUri = null;
            this.m_urFixedPageUri = fixedpageuri;
            this.m_bForceColor = forcecolor;

            // Locate fixed document to which selected fixed page belongs
            foreach (Uri urFixedDocument in xpspackagereader.GetFixedDocumentUriList())
            {
                foreach (Uri urFixedPage in xpspackagereader.GetFixedPageUriList(urFixedDocument, true))
                {
                    if (m_urFixedPageUri == urFixedPage)
                    {
                        m_urFixedDocumentUri = urFixedDocument;
                        break;
                    }
                }
                if (m_urFixedDocumentUri != null)
                    break; // page was found and fixed document uri has been assigned
            }

            if (m_urFixedDocumentUri == null)
                throw new Exception("Xps Fixed Document reference not found.");
        }

        /// <summary>
        /// Rasterizes the fixed page encapsulated within this object into a rendered image at the scale factor specified
        /// </summary>
        /// <param name="scale">Scale rendering factor in both horizontal and vertical directions</param>
        /// <returns>The rendered image</returns>
        public IXpsPackagePageImage Rasterize(double scale)
        {
            lock (this.m_objectThreadLock)
            {
                // Thread(ThreadStart) takes no argument, so the scale goes through m_dScale, which
                // must be set before Start.
                Thread rasterizedXpsPackagePage = new Thread(Rasterize);
                this.m_dScale = scale;
                // Start() will be executed on a new MTA thread. 
                rasterizedXpsPackagePage.SetApartmentState(ApartmentState.MTA);       
                rasterizedXpsPackagePage.Name = "Bitmap Rasterization thread valid only for methods PEMPinterface::SendPtPdf and EmperorRasterizer::Rasterize";
                rasterizedXpsPackagePage.Start();
                rasterizedXpsPackagePage.Join();             
                // A rip failure or a disposed reader is reported as ApplicationException, which
                // EmperorRasterizer catches.
                if (m_rasterizedImage == null)
                    throw new ApplicationException("Xps page not available for rasterization");
                return m_rasterizedImage;
              }
        }

        /// <summary>
        /// Worker body. It never lets ObjectDisposedException escape, because an unhandled
        /// exception on a thread ends the process.
        /// </summary>
        private void Rasterize()
        {
            // Instantiate XpsRip
            XpsRasterizer.SampleRasterizer xpsRip = new XpsRasterizer.SampleRasterizer();
            try
            {
                // Instantiate iterators
                IXpsRasterizeResult objRasterResult;
                XpsPartIterator xpsPartIterator = new XpsPartIterator(this.m_xpsPackageReader, this.m_urFixedPageUri);
                XpsPartReader xpsPartReader = new XpsPartReader(this.m_xpsPackageReader, this.m_bForceColor);
                String XpsContentType;
                using (Stream fixedpagestream = m_xpsPackageReader.GetStream(this.m_urFixedPageUri, out XpsContentType))
                {
                    // Set rasterization configuration
                    // Rasterize one fixed page
                    EmpRIPParam xpsRipParams = new EmpRIPParam();
                    // All three resolutions come from scale*96. At scale 1 (96) they are 600, 150
                    // and 300; at scale 2 (192) they are 600, 300 and 600.
                    xpsRipParams.Resolution = EmperorResolution(this.m_dScale);
                    xpsRipParams.OutputRes = EmperorOutputResolution(this.m_dScale);
                    xpsRipParams.ForceRes = EmperorForceResolution(this.m_dScale);
                    xpsRipParams.OutImageFormat = new OutImageFormat(ColorModel.Rgb, ImgFormat.Bmp);
                    xpsRipParams.BandLines = 0;

                    Stream printTicketStreamOfSequence = null;
                    Stream printTicketStreamOfDocument = null;
                    // Sequence and document tickets are optional; either stream may be null when
                    // it reaches the rip.
                    if (this.m_xpsPackageReader.GetPrintTicketUri(this.m_urFixedDocumentSequenceUri) != null)
                    {
                        printTicketStreamOfSequence = this.m_xpsPackageReader.GetStream(this.m_xpsPackageReader.GetPrintTicketUri(this.m_urFixedDocumentSequenceUri), out XpsContentType);
                    }
                    if (this.m_xpsPackageReader.GetPrintTicketUri(this.m_urFixedDocumentUri) != null)
                    {
                        printTicketStreamOfDocument = this.m_xpsPackageReader.GetStream(this.m_xpsPackageReader.GetPrintTicketUri(this.m_urFixedDocumentUri), out XpsContentType);
                    }
                    if (this.m_bForceColor)
                    {
                        // Convert print tickets to color
                        PTHandler.ConvertToColorPT(ref printTicketStreamOfSequence);
                        PTHandler.ConvertToColorPT(ref printTicketStreamOfDocument);
                    }
                        // Rasterize page
                    objRasterResult = xpsRip.Rasterize(printTicketStreamOfSequence, printTicketStreamOfDocument, fixedpagestream, xpsPartIterator, xpsPartReader, xpsRipParams);

                    // Dispose the print ticket streams
                    if(printTicketStreamOfSequence != null)
                        printTicketStreamOfSequence.Dispose();
                    if(printTicketStreamOfDocument != null)
                        printTicketStreamOfDocument.Dispose();
                }
                // The image is kept only on Success; any other result clears it, so Rasterize
                // throws.
                if (objRasterResult.ResultType == XpsRipResults.XPSRIP_SUCCESS)
                {
                    // The rip's image stream is kept open and handed on; RasterizedImageSource
                    // closes it after copying.
                    this.m_rasterizedImage = new PackagePageImage(objRasterResult.image.ImageSize, objRasterResult.image.imageStream);
                }
                else
                {
                    this.m_rasterizedImage = null;
                }
            }
            // If this object has been closed, then return null image
            catch (ObjectDisposedException)
            {
                // A disposed reader gives no image instead of an exception on the worker thread.
                this.m_rasterizedImage = null;
            }
            catch (Exception)
            {
                // A read or parse failure gives no image, so Rasterize reports it to the caller.
                this.m_rasterizedImage = null;
            }
        }

        /// <summary>
        /// Generates the resolution for the rasterizer
        /// </summary>
        /// <param name="scale">Scale factor in both horizontal and vertical directions</param>
        /// <returns>Resolution for the XPS rasterizer</returns>
        private ushort EmperorResolution(double scale)
        {
            // Convert.ToUInt16 rounds and throws OverflowException outside 0 to 65535, for
            // instance above scale 682. Scale 0.75 gives 72, so 300; scale 1 gives 96, so 600.
            ushort scaledResolution = Convert.ToUInt16(scale * XpsPackagePage.cuwDPI);

            // Resolution: denotes the interpolation parameter to create full raster from the input 
            if (scaledResolution <= 75)
                return 300;
            else
                return 600;
        }

        /// <summary>
        /// Generates the output resolution for the rasterizer
        /// </summary>
        /// <param name="scale">Scale factor in both horizontal and vertical directions</param>
        /// <returns>Output resolution for the XPS rasterizer</returns>
        private ushort EmperorOutputResolution(double scale)
        {
            // 150 up to 150 DPI (scale about 1.56), else 300. Scale 1 gives 96, so 150; scale 2
            // gives 192, so 300.
            ushort scaledResolution = Convert.ToUInt16(scale * XpsPackagePage.cuwDPI);

            // OutputResolution: denotes the output raster resolution
            if (scaledResolution <= 75)
                return 150;
            else if (scaledResolution <= 150)
                return 150;
            else
                return 300;
        }

        /// <summary>
        /// Generates the forced resolution for the rasterizer
        /// </summary>
        /// <param name="scale">Scale factor in both horizontal and vertical directions</param>
        /// <returns>Forced resolution for the XPS rasterizer</returns>
        private ushort EmperorForceResolution(double scale)
        {
            // Scale 0.5 gives 48, so 75; scale 1 gives 96, so 300; scale 2 gives 192, so 600.
            ushort scaledResolution = Convert.ToUInt16(scale * XpsPackagePage.cuwDPI);

            if (scaledResolution <= 75)
                return 75;
            else if (scaledResolution <= 150)
                return 300;
            else
                return 600;
        }
    }
    #endregion
}
