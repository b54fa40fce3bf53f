using System;
using System.IO;
using System.IO.Packaging;
using System.Xml;

namespace WELTAREL.XpsDocument
{
    // if you didn't CloseWriter, the data will be lost
    // so the best way is after you open the writer, remember to close the writer

    public interface IXpsPackageWriter
    {
        /// <summary>
        /// Returns false when the ticket could not be set.
        /// </summary>
        Boolean SetPrintTicket(Uri parturi, XmlDocument printticket);

        Boolean SetPrintTicket(Uri parturi, Stream printticket);

        /// <summary>
        /// newpagenumber is the target position for the page in page order.
        /// </summary>
        Boolean MovePage(Uri pageuri, Int32 newpagenumber);

        /// <summary>
        /// Deletion marks the page rather than removing it, which is why UnDeletePage can restore
        /// it.
        /// </summary>
        Boolean DeletePage(Uri pageuri);

        Boolean UnDeletePage(Uri pageuri);

        /// <summary>
        /// Copies a whole fixed document from another package and returns its URI in this package.
        /// </summary>
        Uri AddXpsPackageFixedDocument(IXpsPackageReader xpspackagereader, Uri fixeddocuri);

        /// <summary>
        /// ptmergemode decides how the source page ticket combines with the tickets in this
        /// package.
        /// </summary>
        Uri AddXpsPackageSingleFixedPage(IXpsPackageReader xpspackagereader, Uri fixedpageuri, EPTMergeMode ptmergemode);

        Uri[] AddXpsPackageAllFixedPages(IXpsPackageReader xpspackagereader, EPTMergeMode ptmergemode);

        // call this function when we finishing using IXpsPackageWriter
        void CloseWriter();

        /// <summary>
        /// Purges content from the package.
        /// </summary>
        void Purge();
    }
}
