/*
 * Exposes an IXpsPackage through the IXpsPackageReader interface. Most members forward one call to
 * the wrapped package. A few combine several calls: they flatten pages across all fixed documents,
 * find the document that holds a page, and load print tickets as XmlDocument objects. The
 * constructor takes a reference on the package and subscribes to its events, and CloseReader
 * undoes both; after that the package field is null, so any further call dereferences null. The
 * adapter also declares four events of its own, each stored in a private delegate field that is
 * updated without locks.
 */
namespace XpsInternal
{
    using WELTAREL.XpsDocument;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Xml;

    internal partial class XpsPackageReaderAdapter : IXpsPackageReader
    {
        /// <summary>
        /// Holds one reference on the package from construction until CloseReader; after
        /// CloseReader this is null and every other member throws.
        /// </summary>
        private IXpsPackage package;
        /// <summary>
        /// These four fields hold the subscriber lists for the events below. A field is null while
        /// its event has no subscribers, because removing the last delegate with Delegate.Remove
        /// yields null.
        /// </summary>
        private XpsPackageChangedEventHandler changedHandler;
        private XpsPackageNewPageEventHandler newPageHandler;
        private XpsPackageOpenWriterEventHandler openWriterHandler;
        private XpsPackageCloseWriterEventHandler closeWriterHandler;

        /// <summary>
        /// Each event accessor swaps the delegate with a compare-and-exchange loop, so concurrent
        /// add and remove calls never lose a subscriber; the loop retries until no other thread
        /// changed the field in between.
        /// </summary>
        public event XpsPackageChangedEventHandler XpsPackageChangedEvent
        {
            add
            {
                XpsPackageChangedEventHandler handler;
                // The field is read once, before the loop. Each retry then uses the value that
                // CompareExchange returned rather than reading the field again.
                XpsPackageChangedEventHandler xpsPackageChangedEvent = this.changedHandler;
                do
                {
                    handler = xpsPackageChangedEvent;
                    XpsPackageChangedEventHandler value2 = (XpsPackageChangedEventHandler) Delegate.Combine(handler, value);
                    // CompareExchange stores value2 only if the field still equals handler, and it
                    // returns whatever the field held. Example: the snapshot is A, but another
                    // thread has already stored A+B. CompareExchange returns A+B, which is not A,
                    // so the loop runs again and combines value onto A+B.
                    xpsPackageChangedEvent = Interlocked.CompareExchange<XpsPackageChangedEventHandler>(ref this.changedHandler, value2, handler);
                }
                while (xpsPackageChangedEvent != handler);
            }
            remove
            {
                XpsPackageChangedEventHandler handler;
                XpsPackageChangedEventHandler xpsPackageChangedEvent = this.changedHandler;
                do
                {
                    handler = xpsPackageChangedEvent;
                    // Delegate.Remove returns the list unchanged when value is not in it. Removing
                    // a handler that was never added therefore finishes in a single pass without
                    // changing the field.
                    XpsPackageChangedEventHandler value2 = (XpsPackageChangedEventHandler) Delegate.Remove(handler, value);
                    xpsPackageChangedEvent = Interlocked.CompareExchange<XpsPackageChangedEventHandler>(ref this.changedHandler, value2, handler);
                }
                while (xpsPackageChangedEvent != handler);
            }
        }

        /// <summary>
        /// The close-writer, new-page and open-writer events below repeat the same
        /// compare-and-exchange pattern, each against its own backing field.
        /// </summary>
        public event XpsPackageCloseWriterEventHandler XpsPackageCloseWriterEvent
        {
            add
            {
                XpsPackageCloseWriterEventHandler handler;
                XpsPackageCloseWriterEventHandler xpsPackageCloseWriterEvent = this.closeWriterHandler;
                do
                {
                    handler = xpsPackageCloseWriterEvent;
                    XpsPackageCloseWriterEventHandler value2 = (XpsPackageCloseWriterEventHandler) Delegate.Combine(handler, value);
                    xpsPackageCloseWriterEvent = Interlocked.CompareExchange<XpsPackageCloseWriterEventHandler>(ref this.closeWriterHandler, value2, handler);
                }
                while (xpsPackageCloseWriterEvent != handler);
            }
            remove
            {
                XpsPackageCloseWriterEventHandler handler;
                XpsPackageCloseWriterEventHandler xpsPackageCloseWriterEvent = this.closeWriterHandler;
                do
                {
                    handler = xpsPackageCloseWriterEvent;
                    XpsPackageCloseWriterEventHandler value2 = (XpsPackageCloseWriterEventHandler) Delegate.Remove(handler, value);
                    xpsPackageCloseWriterEvent = Interlocked.CompareExchange<XpsPackageCloseWriterEventHandler>(ref this.closeWriterHandler, value2, handler);
                }
                while (xpsPackageCloseWriterEvent != handler);
            }
        }

        public event XpsPackageNewPageEventHandler XpsPackageNewPageEvent
        {
            add
            {
                XpsPackageNewPageEventHandler handler;
                XpsPackageNewPageEventHandler xpsPackageNewPageEvent = this.newPageHandler;
                do
                {
                    handler = xpsPackageNewPageEvent;
                    XpsPackageNewPageEventHandler value2 = (XpsPackageNewPageEventHandler) Delegate.Combine(handler, value);
                    xpsPackageNewPageEvent = Interlocked.CompareExchange<XpsPackageNewPageEventHandler>(ref this.newPageHandler, value2, handler);
                }
                while (xpsPackageNewPageEvent != handler);
            }
            remove
            {
                XpsPackageNewPageEventHandler handler;
                XpsPackageNewPageEventHandler xpsPackageNewPageEvent = this.newPageHandler;
                do
                {
                    handler = xpsPackageNewPageEvent;
                    XpsPackageNewPageEventHandler value2 = (XpsPackageNewPageEventHandler) Delegate.Remove(handler, value);
                    xpsPackageNewPageEvent = Interlocked.CompareExchange<XpsPackageNewPageEventHandler>(ref this.newPageHandler, value2, handler);
                }
                while (xpsPackageNewPageEvent != handler);
            }
        }

        public event XpsPackageOpenWriterEventHandler XpsPackageOpenWriterEvent
        {
            add
            {
                XpsPackageOpenWriterEventHandler handler;
                XpsPackageOpenWriterEventHandler xpsPackageOpenWriterEvent = this.openWriterHandler;
                do
                {
                    handler = xpsPackageOpenWriterEvent;
                    XpsPackageOpenWriterEventHandler value2 = (XpsPackageOpenWriterEventHandler) Delegate.Combine(handler, value);
                    xpsPackageOpenWriterEvent = Interlocked.CompareExchange<XpsPackageOpenWriterEventHandler>(ref this.openWriterHandler, value2, handler);
                }
                while (xpsPackageOpenWriterEvent != handler);
            }
            remove
            {
                XpsPackageOpenWriterEventHandler handler;
                XpsPackageOpenWriterEventHandler xpsPackageOpenWriterEvent = this.openWriterHandler;
                do
                {
                    handler = xpsPackageOpenWriterEvent;
                    XpsPackageOpenWriterEventHandler value2 = (XpsPackageOpenWriterEventHandler) Delegate.Remove(handler, value);
                    xpsPackageOpenWriterEvent = Interlocked.CompareExchange<XpsPackageOpenWriterEventHandler>(ref this.openWriterHandler, value2, handler);
                }
                while (xpsPackageOpenWriterEvent != handler);
            }
        }

        /// <summary>
        /// Takes a reference on the package and subscribes to its four events; CloseReader must be
        /// called to undo both, or the package stays referenced and keeps calling this adapter.
        /// </summary>
        public XpsPackageReaderAdapter(IXpsPackage xpspackage)
        {
            // The field is assigned before AddRef. If xpspackage is null, AddRef throws a
            // NullReferenceException and no event subscription is made.
            this.package = xpspackage;
            this.package.AddRef();
            // The reference is taken before subscribing, so the package is already held by the
            // time any of its events can reach this adapter.
            xpspackage.XpsPackageChangedEvent += new XpsPackageChangedEventHandler(this.fr);
            xpspackage.XpsPackageNewPageEvent += new XpsPackageNewPageEventHandler(this.fs);
            // The same method, fs, is subscribed to three events with three different delegate
            // types. CloseReader must remove each one using its matching delegate type.
            xpspackage.XpsPackageOpenWriterEvent += new XpsPackageOpenWriterEventHandler(this.fs);
            xpspackage.XpsPackageCloseWriterEvent += new XpsPackageCloseWriterEventHandler(this.fs);
        }

        /// <summary>
        /// Unsubscribes before Release so no package event reaches this adapter after the reference
        /// is dropped. Calling it twice throws, because the package field is already null.
        /// </summary>
        public void CloseReader()
        {
            // The new delegate instances still remove the ones added in the constructor, because
            // delegate equality compares the target object and the method, not the instance.
            this.package.XpsPackageChangedEvent -= new XpsPackageChangedEventHandler(this.fr);
            this.package.XpsPackageNewPageEvent -= new XpsPackageNewPageEventHandler(this.fs);
            this.package.XpsPackageOpenWriterEvent -= new XpsPackageOpenWriterEventHandler(this.fs);
            this.package.XpsPackageCloseWriterEvent -= new XpsPackageCloseWriterEventHandler(this.fs);
            // Release comes only after all four unsubscriptions. Setting the field to null on the
            // next line is what makes later calls fail.
            this.package.Release();
            this.package = null;
        }

        public Uri GetFixedDocumentSequenceUri()
        {
            return this.package.GetFixedDocumentSequenceUri();
        }

        /// <summary>
        /// Returns null when the sequence has no print ticket, rather than an empty document.
        /// </summary>
        public XmlDocument GetFixedDocumentSequencePrintTicket()
        {
            XmlDocument document = null;
            Uri fixedDocumentSequenceUri = this.package.GetFixedDocumentSequenceUri();
            // The sequence-level ticket is found by asking for the print ticket URI of the
            // sequence part itself. The document and page variants use the same lookup with their
            // own URIs.
            Uri printTicketUri = this.package.GetPrintTicketUri(fixedDocumentSequenceUri);
            if (printTicketUri != null)
            {
                using (Stream stream = this.package.GetStream(printTicketUri))
                {
                    document = new XmlDocument();
                    // Load reads the whole stream before the using block disposes it. If the XML
                    // is malformed, Load throws, the stream is still disposed and the exception
                    // reaches the caller.
                    document.Load(stream);
                }
            }
            return document;
        }

        /// <summary>
        /// Compares with Uri equality and searches deleted pages too, so a deleted page still maps
        /// to its document. Returns null when no document holds the page.
        /// </summary>
        public Uri GetFixedDocumentUriOfFixedPage(Uri fixedpageuri)
        {
            // One page list is fetched per document until a match is found. With three documents
            // and the page in the last one, all three lists are read.
            Uri[] fixedDocumentUriList = this.GetFixedDocumentUriList();
            foreach (Uri uri2 in fixedDocumentUriList)
            {
                Uri[] uriArray2 = this.GetFixedPageUriList(uri2, true);
                foreach (Uri uri3 in uriArray2)
                {
                    // The first document whose list contains the page wins. A page listed under
                    // two documents maps to the earlier one.
                    if (uri3 == fixedpageuri)
                    {
                        return uri2;
                    }
                }
            }
            return null;
        }

        public Uri[] GetFixedDocumentUriList()
        {
            return this.package.GetFixedDocumentUriList();
        }

        /// <summary>
        /// Same pattern as the sequence-level ticket, but the ticket lookup starts directly from
        /// the given document URI.
        /// </summary>
        public XmlDocument GetFixedDocumentPrintTicket(Uri fixeddocumenturi)
        {
            XmlDocument document = null;
            Uri printTicketUri = this.package.GetPrintTicketUri(fixeddocumenturi);
            if (printTicketUri != null)
            {
                using (Stream stream = this.package.GetStream(printTicketUri))
                {
                    document = new XmlDocument();
                    document.Load(stream);
                }
            }
            return document;
        }

        /// <summary>
        /// Every GetFixedPageUri overload ends in the four-argument version. Overloads without
        /// includedeleted pass false, so deleted pages are not counted.
        /// </summary>
        public Uri GetFixedPageUri(int pageIndex)
        {
            return this.GetFixedPageUri(pageIndex, false);
        }

        public Uri GetFixedPageUri(int pageIndex, bool includedeleted)
        {
            Uri uri;
            return this.GetFixedPageUri(pageIndex, out uri, includedeleted);
        }

        public Uri GetFixedPageUri(int pageIndex, out Uri fixeddocumenturi)
        {
            return this.GetFixedPageUri(pageIndex, out fixeddocumenturi, false);
        }

        /// <summary>
        /// Page index counts across all documents in order: with two documents of 3 pages each,
        /// index 4 is the second page of the second document. Whether deleted pages count depends
        /// on includedeleted. An index out of range or negative returns null and leaves the
        /// document out parameter null.
        /// </summary>
        public Uri GetFixedPageUri(int pageIndex, out Uri fixeddocumenturi, bool includedeleted)
        {
            Uri[] uriArray;
            Uri uri = null;
            // num counts pages passed so far across all documents and is not reset between
            // documents. Example: two documents of 3 pages each and pageIndex 3. The first
            // document moves num from 0 to 3, and the first page of the second document then
            // matches.
            int num = 0;
            fixeddocumenturi = null;
            Uri[] fixedDocumentUriList = this.package.GetFixedDocumentUriList();
            // The document list comes straight from the package, while each page list goes through
            // this adapter's own two-argument GetFixedPageUriList.
            foreach (Uri uri2 in fixedDocumentUriList)
            {
                foreach (Uri uri3 in uriArray = this.GetFixedPageUriList(uri2, includedeleted))
                {
                    if (num == pageIndex)
                    {
                        fixeddocumenturi = uri2;
                        uri = uri3;
                        return uri;
                    }
                    num++;
                }
            }
            return uri;
        }

        /// <summary>
        /// Excludes deleted pages.
        /// </summary>
        public Uri[] GetFixedPageUriList()
        {
            return this.GetFixedPageUriList(false);
        }

        public Uri[] GetFixedPageUriList(Uri fixeddocumenturi)
        {
            return this.GetFixedPageUriList(fixeddocumenturi, false);
        }

        /// <summary>
        /// Returns the pages of every document of the sequence, in order; an empty document list
        /// yields an empty array.
        /// </summary>
        public Uri[] GetFixedPageUriList(bool includedeleted)
        {
            // Pages keep document order: all pages of the first document, then all of the second,
            // and so on. Deleted pages are included only when includedeleted is true.
            Uri[] fixedDocumentUriList = this.package.GetFixedDocumentUriList();
            List<Uri> list = new List<Uri>();
            foreach (Uri uri in fixedDocumentUriList)
            {
                // Each document's page list is read from the package and copied into the flat
                // list.
                foreach (Uri uri2 in this.package.GetFixedPageUriList(uri, includedeleted))
                {
                    list.Add(uri2);
                }
            }
            return list.ToArray();
        }

        public Uri[] GetFixedPageUriList(Uri fixeddocumenturi, bool includedeleted)
        {
            // The deleted-page filter is applied by the package, not here.
            return this.package.GetFixedPageUriList(fixeddocumenturi, includedeleted);
        }

        public Uri[] GetFixedPageResourceUriList(Uri fixedpageuri)
        {
            return this.package.GetFixedPageResourceUriList(fixedpageuri);
        }

        /// <summary>
        /// Page-level print ticket: same lookup-then-load pattern as the document and sequence
        /// variants. Returns null when the page has no ticket.
        /// </summary>
        public XmlDocument GetFixedPagePrintTicket(Uri fixedpageuri)
        {
            XmlDocument document = null;
            Uri printTicketUri = this.package.GetPrintTicketUri(fixedpageuri);
            if (printTicketUri != null)
            {
                using (Stream stream = this.package.GetStream(printTicketUri))
                {
                    document = new XmlDocument();
                    document.Load(stream);
                }
            }
            return document;
        }

        public string GetContentType(Uri parturi)
        {
            // Like the other pass-through members, this throws once CloseReader has set the
            // package field to null.
            return this.package.GetContentType(parturi);
        }

        /// <summary>
        /// The content type is read before the stream is opened; the caller owns and must dispose
        /// the returned stream.
        /// </summary>
        public Stream GetStream(Uri parturi, out string contenttype)
        {
            contenttype = this.package.GetContentType(parturi);
            return this.package.GetStream(parturi);
        }

        public Uri GetPrintTicketUri(Uri parturi)
        {
            return this.package.GetPrintTicketUri(parturi);
        }

        public Uri GetThumbnailUri(Uri parturi)
        {
            // Asks the package for the thumbnail of one part. GetXpsDocumentThumbnailUri below
            // asks for the thumbnail of the whole package.
            return this.package.GetThumbnailUri(parturi);
        }

        public Uri GetXpsDocumentThumbnailUri()
        {
            return this.package.GetXpsDocumentThumbnailUri();
        }

        public bool IsFixedPageDeleted(Uri fixedpageuri)
        {
            return this.package.IsFixedPageDeleted(fixedpageuri);
        }

        public void SaveTo(string outputfilename)
        {
            // The package itself writes the output file.
            this.package.SaveTo(outputfilename);
        }

        /// <summary>
        /// WriteToStream and WriteToStreamRaw differ only in the package call they forward to; both
        /// set the content type first.
        /// </summary>
        public void WriteToStream(Uri parturi, out string contenttype, Stream stream)
        {
            // The content type is obtained before any bytes are written to the caller's stream,
            // which this method does not dispose.
            contenttype = this.package.GetContentType(parturi);
            this.package.WriteToStream(parturi, stream);
        }

        public void WriteToStreamRaw(Uri parturi, out string contenttype, Stream stream)
        {
            contenttype = this.package.GetContentType(parturi);
            // Same sequence as WriteToStream, forwarding to the package's WriteToStreamRaw
            // instead.
            this.package.WriteToStreamRaw(parturi, stream);
        }

        /// <summary>
        /// This and the properties below read through to the package on every access; no values are
        /// cached in the adapter.
        /// </summary>
        public bool IsLockedReadOnly
        {
            get
            {
                return this.package.IsLockedReadOnly;
            }
        }

        public bool IsWriteSessionAvailable
        {
            get
            {
                return this.package.IsWriteSessionAvailable;
            }
        }

        public bool IsWriteSessionExist
        {
            get
            {
                return this.package.IsWriteSessionExist;
            }
        }

        public string UniqueId
        {
            get
            {
                // Returns the package's own identifier, so two adapters over the same package
                // report the same value.
                return this.package.UniqueId;
            }
        }
    }
}
