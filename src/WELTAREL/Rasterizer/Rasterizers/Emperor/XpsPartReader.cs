using System;
using System.IO;
using WELTAREL.XpsDocument;
using PrintTicketLib;

namespace WELTAREL.Rasterizer.Rasterizers.Emperor
{
    /// <summary>
    /// Allows XpsRip to read the components required to rasterize a specific XPS fixed page
    /// </summary>
    public class XpsPartReader : XpsRasterizer.IXpsPartReader
    {
        IXpsPackageReader m_iXpsPackageReader = null;
        bool m_forceColor = false;

        /// <summary>
        /// Constructor for XpsPartReader
        /// </summary>
        /// <param name="xpspackagereader">Interface to the XPS package</param>
        public XpsPartReader(IXpsPackageReader xpspackagereader)
        {
            m_iXpsPackageReader = xpspackagereader;
            // Without the flag, print tickets are passed through unchanged.
            m_forceColor = false;
        }

        /// <summary>
        /// Constructor for XpsPartReader, provides indication if resultant rasterization must be in color 
        /// </summary>
        /// <param name="xpspackagereader">Interface to the XPS package</param>
        /// <param name="forcecolor">Indicates whether the resultant rasterized page should be in color</param>
        public XpsPartReader(IXpsPackageReader xpspackagereader, bool forcecolor)
        {
            m_iXpsPackageReader = xpspackagereader;
            m_forceColor = forcecolor;
        }

        /// <summary>
        /// Provides a Stream reader for a currently locked resource
        /// </summary>
        /// <param name="Uri">Uri to uniquely identify a component</param>
        /// <returns>A stream to read the contents of the component</returns>
        public Stream GetStream(string Uri)
        {
            // The rip passes part Uris as strings; RelativeOrAbsolute accepts both part-relative
            // and absolute forms.
            Uri partReference = new Uri(Uri, UriKind.RelativeOrAbsolute);
            String XpsContentType;
            System.IO.Stream pageStream = m_iXpsPackageReader.GetStream(partReference, out XpsContentType);
            // Only print-ticket parts are rewritten for forced colour, and the ref call may
            // replace the stream returned. All other parts come back unchanged.
            if (m_forceColor == true && XpsContentType == "application/vnd.ms-printing.printticket+xml")            
                PTHandler.ConvertToColorPT(ref pageStream);            
            return pageStream;
        }
    }
}
