/*
 * Declares what the rest of the program calls on one job's package. It has queries that walk the
 * tree from the fixed document sequence down to documents, pages and their tickets, thumbnails and
 * resources. It has calls that add and edit those parts, and events that announce changes, new
 * pages, and the opening and closing of write sessions. Reference counting comes from
 * IReferenceCounter. Part contents can be handed over either as a filter pipeline's
 * IPrintReadStream or as a .NET Stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace WELTAREL.XpsDocument
{
    /// <summary>
    /// The job's XPS package as the data, reader and writer classes use it (implemented by
    /// XpsInternal.XpsPackage). Deleted pages are only marked until Purge.
    /// </summary>
    public interface IXpsPackage : IReferenceCounter
    {
        event XpsPackageChangedEventHandler XpsPackageChangedEvent;
        event XpsPackageNewPageEventHandler XpsPackageNewPageEvent;
        event XpsPackageOpenWriterEventHandler XpsPackageOpenWriterEvent;
        event XpsPackageCloseWriterEventHandler XpsPackageCloseWriterEvent;

        bool IsEmpty { get; }
        bool IsLockedReadOnly { get; }
        bool IsWriteSessionAvailable { get; }
        bool IsWriteSessionExist { get; }
        string UniqueId { get; }

        bool IsFixedPageDeleted(Uri fixedpageuri);
        Uri GetXpsDocumentThumbnailUri();
        Uri GetFixedDocumentSequenceUri();
        Uri[] GetFixedDocumentUriList();
        /// <summary>
        /// With includedeleted, pages marked by DeleteFixedPage are listed as well, and
        /// IsFixedPageDeleted tells them apart from the others.
        /// </summary>
        Uri[] GetFixedPageUriList(Uri fixeddocumenturi, bool includedeleted);
        Uri[] GetFixedPageResourceUriList(Uri fixedpageuri);
        Uri GetPrintTicketUri(Uri parturi);
        Uri GetThumbnailUri(Uri parturi);
        string GetContentType(Uri parturi);
        Stream GetStream(Uri parturi);
        void WriteToStream(Uri parturi, Stream partstream);
        void WriteToStreamRaw(Uri parturi, Stream partstream);
        void SaveTo(string outputfilename);

        bool SetThumbnail(Uri thumbnailuri);
        bool AddFixedDocumentSequence(Uri uri, Uri printticketuri);
        bool AddFixedDocument(Uri uri, Uri printticketuri);
        bool AddFixedPage(IPrintReadStream ireadstream, Uri uri, CompressionOption compression, Uri printticketuri, Uri thumbnailuri, IEnumerable<Uri> resourcesuri);
        bool AddFixedPage(Stream stream, Uri uri, CompressionOption compression, Uri printticketuri, Uri thumbnailuri, IEnumerable<Uri> resourcesuri);
        bool AddDeletedFixedPage(Stream stream, Uri uri, CompressionOption compression, Uri printticketuri, Uri thumbnailuri, IEnumerable<Uri> resourcesuri);
        bool AddResource(IPrintReadStream ireadstream, Uri uri, string contenttype, CompressionOption compression);
        bool AddResource(Stream stream, Uri uri, string contenttype, CompressionOption compression);
        bool AddResourceObfuscated(IPrintReadStream ireadstream, Uri uri, string contenttype, CompressionOption compression);
        bool AddResourceObfuscated(Stream stream, Uri uri, string contenttype, CompressionOption compression);
        bool AddResourcesToFixedPage(Uri fixedpageuri, IEnumerable<Uri> resourcesuri);
        bool DeleteResourcesFromFixedPage(Uri fixedpageuri, IEnumerable<Uri> resourcesuri);
        bool SetPrintTicket(Uri parturi, Uri printticketuri);
        /// <summary>
        /// The one-argument SetThumbnail concerns the package's own thumbnail, which
        /// GetXpsDocumentThumbnailUri reads back. This one sets a part's thumbnail, which
        /// GetThumbnailUri reads back.
        /// </summary>
        bool SetThumbnail(Uri parturi, Uri thumbnailuri);
        bool DeleteFixedPage(Uri fixedpageuri);
        bool UndeleteFixedPage(Uri fixedpageuri);
        bool ReplaceResource(IPrintReadStream ireadstream, Uri uri, string contenttype, CompressionOption compression);
        bool ReplaceResource(Stream stream, Uri uri, string contenttype, CompressionOption compression);
        bool ReplaceResourceObfuscated(IPrintReadStream ireadstream, Uri uri, string contenttype, CompressionOption compression);
        bool ReplaceResourceObfuscated(Stream stream, Uri uri, string contenttype, CompressionOption compression);
        bool MoveFixedPage(Uri fixedpageuri, int pagenum);
        void Purge();

        /// <summary>
        /// Only one write session at a time: OpenWriter returns false while one is open.
        /// </summary>
        bool OpenWriter();
        void CloseWriter();

        bool IsPartExists(Uri uri);
        Uri GetNewUri(string directory, string extension);
    }
}
