using System;
using System.IO;
using System.IO.Packaging;
using System.Xml;

namespace WELTAREL.XpsDocument
{
    public interface IXpsPackageReader
    {
        /// <summary>
        /// Raised when the package changes.
        /// </summary>
        event XpsPackageChangedEventHandler XpsPackageChangedEvent;
        /// <summary>
        /// Raised when a new page is added.
        /// </summary>
        event XpsPackageNewPageEventHandler XpsPackageNewPageEvent;
        /// <summary>
        /// These two events bracket a write session on the package.
        /// </summary>
        event XpsPackageOpenWriterEventHandler XpsPackageOpenWriterEvent;
        event XpsPackageCloseWriterEventHandler XpsPackageCloseWriterEvent;

        bool IsLockedReadOnly { get; }

        bool IsWriteSessionAvailable { get; }

        /// <summary>
        /// True while a writer is open, so callers should expect the package content to change.
        /// </summary>
        bool IsWriteSessionExist { get; }

        /// <summary>
        /// Deleted pages stay in the package and can be restored with UnDeletePage, so they are
        /// tracked here.
        /// </summary>
        bool IsFixedPageDeleted(Uri fixedpageuri);

        Uri GetXpsDocumentThumbnailUri();

        Uri GetFixedDocumentSequenceUri();

        /// <summary>
        /// Gives the fixed document that contains the given page.
        /// </summary>
        Uri GetFixedDocumentUriOfFixedPage(Uri fixedpageuri);

        Uri[] GetFixedDocumentUriList();

        Uri[] GetFixedPageUriList(Uri fixeddocumenturi);

        /// <summary>
        /// When includedeleted is false, pages marked deleted are left out of the result.
        /// </summary>
        Uri[] GetFixedPageUriList(Uri fixeddocumenturi, Boolean includedeleted);

        /// <summary>
        /// Lists pages across all fixed documents, in sequence order.
        /// </summary>
        Uri[] GetFixedPageUriList();

        Uri[] GetFixedPageUriList(Boolean includedeleted);

        /// <summary>
        /// The index counts pages across all documents. Whether deleted pages count depends on
        /// includedeleted.
        /// </summary>
        Uri GetFixedPageUri(Int32 pageIndex);

        Uri GetFixedPageUri(Int32 pageIndex, Boolean includedeleted);

        /// <summary>
        /// Also returns the URI of the fixed document that owns the page.
        /// </summary>
        Uri GetFixedPageUri(Int32 pageIndex, out Uri fixeddocumenturi);

        Uri GetFixedPageUri(Int32 pageIndex, out Uri fixeddocumenturi, Boolean includedeleted);

        /// <summary>
        /// Lists resources such as fonts and images that the page references.
        /// </summary>
        Uri[] GetFixedPageResourceUriList(Uri fixedpageuri);

        /// <summary>
        /// Gives the print ticket attached to the given part, if one exists.
        /// </summary>
        Uri GetPrintTicketUri(Uri parturi);

        Uri GetThumbnailUri(Uri parturi);

        /// <summary>
        /// Print tickets exist at sequence, document and page level, and each is returned as an
        /// XmlDocument.
        /// </summary>
        XmlDocument GetFixedDocumentSequencePrintTicket();

        XmlDocument GetFixedDocumentPrintTicket(Uri fixeddocumenturi);

        XmlDocument GetFixedPagePrintTicket(Uri fixedpageuri);

        String GetContentType(Uri parturi);

        /// <summary>
        /// The caller owns the returned stream and disposes it.
        /// </summary>
        Stream GetStream(Uri parturi, out String contenttype);

        // This function will automaticlly calculate decompressed stream size for transfer bar, can show the display status.
        void WriteToStream(Uri parturi, out String contenttype, Stream stream);

        // This function will just work as Windows System.IO.Packaging.PackagePart.GetStream(),
        // will not automaticlly calculate decompressed stream size for transfer bar, can't show the display status.
        void WriteToStreamRaw(Uri parturi, out String contenttype, Stream stream);

        // must come from IXpsPackageWriter, write output to this file, then load it again
        void SaveTo(String outputfilename);

        /// <summary>
        /// Call when finished with the reader. The reader should not be used after this call.
        /// </summary>
        void CloseReader();

        /// <summary>
        /// Unique identifier for this reader instance.
        /// </summary>
        String UniqueId
        {
            get;
        }
    }
}
