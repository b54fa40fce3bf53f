using System;
using WELTAREL.XpsDocument;
using WELTAREL.Rasterizer.XpsUtilities;

namespace XpsPackages
{
    /// <summary>
    /// Allows XpsRip to iterate across all components required to rasterize a specific XPS fixed page
    /// </summary>
    internal class UtilityPartIterator : WELTAREL.Rasterizer.XpsUtilities.IXpsPartIterator
    {
        private IXpsPackageReader m_iXpsPackageReader = null;
        private Uri[] m_aXpsPartUris = null;
        private int m_iNextXpsPart = 0;

        /// <summary>
        /// Constructor for UtilityPartIterator
        /// </summary>
        /// <param name="xpspackagereader">Interface to the XPS package</param>
        /// <param name="fixedpageuri">Uri of a fixed page</param>
        public UtilityPartIterator(IXpsPackageReader xpspackagereader, Uri fixedpageuri)
        {
            int iResourceCount = 0;

            m_iXpsPackageReader = xpspackagereader;
            m_iNextXpsPart = 0;

            // When the page has a print ticket it always takes slot 0, ahead of every page
            // resource.
            Uri urFixedPagePrintTicket = xpspackagereader.GetPrintTicketUri(fixedpageuri);
            if (urFixedPagePrintTicket != null)
                iResourceCount++;
            Uri[] urFixedPageResources = xpspackagereader.GetFixedPageResourceUriList(fixedpageuri);
            if (urFixedPageResources != null && urFixedPageResources.Length > 0)
                iResourceCount += urFixedPageResources.Length;
            
            // Sized exactly to ticket plus resources; a ticket and 2 resources give 3 entries,
            // indices 0 to 2.
            m_aXpsPartUris = new Uri[iResourceCount];
            int iLoopCounter = 0;
            if (urFixedPagePrintTicket != null)
            {
                m_aXpsPartUris[0] = urFixedPagePrintTicket;
                iLoopCounter++;
            }
            foreach (Uri urResouce in urFixedPageResources)
            {
                m_aXpsPartUris[iLoopCounter] = urResouce;
                iLoopCounter++;
            }
        }

        /// <summary>
        /// Resets the iterator back to its initialized position
        /// </summary>
        public void Reset()
        {
            m_iNextXpsPart = 0;
        }

        /// <summary>
        /// Returns the current component's Uri and XpsContentType
        /// </summary>
        /// <param name="uri">Uri string for the current component</param>
        /// <param name="contenttype">Xps Content Type for the current component</param>
        public void Current(out string uri, out string contenttype)
        {
            // Valid only while IsDone() is false; the index is not checked against the array
            // length here.
            Uri fpc = m_aXpsPartUris[m_iNextXpsPart];
            uri = fpc.ToString();
            contenttype = m_iXpsPackageReader.GetContentType(fpc);
        }

        /// <summary>
        /// Returns true when no more components are available
        /// </summary>
        public bool IsDone()
        {
            // An empty part list reports done at once, so the rip sees no parts at all.
            if (m_iNextXpsPart >= m_aXpsPartUris.Length)
                return true;
            return false;
        }

        /// <summary>
        /// Moves the iterator forward, typically called by XpsRip through its Rasterize method
        /// </summary>
        public void Next()
        {
            // Only advances the index; IsDone() must be checked before the next Current call.
            m_iNextXpsPart++;
        }

        /// <summary>
        /// This overload is not supported; callers must use the form that returns the content type
        /// as a string.
        /// </summary>
        public void Current(out string pUri, out IntPtr ppXpsPart)
        {
            throw new NotSupportedException();
        }
    }
}
