/*
 * Manages an XPS package held in a System.IO.Packaging Package, together with an in-memory tree of
 * one fixed document sequence, its fixed documents and their fixed pages, each with optional print
 * ticket, thumbnail and resource URIs. Constructors open or build the package file, and reading an
 * existing one also builds the tree. After that, the Add, Set, Delete, Move and Replace methods
 * change the tree and the package parts, and raise change events. Page deletion is only logical: a
 * deleted page URI is listed in _deleteduris until Purge removes it from the tree and drops
 * package parts that nothing references. Access to the package is serialized by _pkglock and
 * access to the tree by _partlock; methods that take both always take _pkglock first.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Collections.Generic;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    internal partial class XpsPackage : IXpsPackage, IReferenceCounter, IDisposable
    {
        /// <summary>
        /// Guards _package. Each read or write of package parts and relationships is done while
        /// holding it.
        /// </summary>
        private object _pkglock = new object();
        /// <summary>
        /// One copy buffer shared by all part copies. It is guarded by _buflock, so only one copy
        /// runs at a time, and its size must match buflen.
        /// </summary>
        private byte[] _buf = new byte[65536];
        private object _buflock = new object();
        /// <summary>
        /// URIs of fixed pages that are logically deleted. They stay in the tree and the package
        /// until Purge, and readers filter them out through IsFixedPageDeleted.
        /// </summary>
        private List<Uri> _deleteduris = new List<Uri>();
        /// <summary>
        /// Guards the fixed document tree and _deleteduris.
        /// </summary>
        private object _partlock = new object();

        /// <summary>
        /// Path of the file the Package is opened on: a fresh temp file, or the caller's own file
        /// when createCopy is false.
        /// </summary>
        private string _pkgpath;
        private Package _package;
        /// <summary>
        /// Root of the in-memory tree. It stays null until a sequence is read from the package or
        /// added with AddFixedDocumentSequence, and many methods then do nothing or return false.
        /// </summary>
        private FixedDocumentInfo _rootfixeddocumentsequence;
        /// <summary>
        /// True when the package lives in a temp file made by this object, and false when the
        /// caller's file is opened in place.
        /// </summary>
        private readonly bool _pkgbuild;
        private bool _disposed;
        /// <summary>
        /// When set, CloseWriter disposes the package once the write session has been closed.
        /// </summary>
        private bool _closewriteonly;

        /// <summary>
        /// True while no write session is open. OpenWriter clears it and CloseWriter sets it again.
        /// </summary>
        private bool _writesessionavailable = true;
        /// <summary>
        /// Starts true and is only read by IsLockedReadOnly in this code.
        /// </summary>
        private bool _lockedreadonly = true;
        private IReferenceCounter _iReferenceCounter;
        /// <summary>
        /// A fresh GUID string per instance, set by every constructor.
        /// </summary>
        private string _uniqueid = string.Empty;

        /// <summary>
        /// Namespace and element names of XPS markup.
        /// </summary>
        private const string XPS05URI = "http://schemas.microsoft.com/xps/2005/06";
        private const string SOURCE = "Source";
        private const string FIXEDDOCUMENTSEQUENCE = "FixedDocumentSequence";
        private const string DOCUMENTREFERENCE = "DocumentReference";
        private const string FIXEDDOCUMENT = "FixedDocument";
        private const string PAGECONTENT = "PageContent";
        /// <summary>
        /// Byte count requested per Read; it equals the length of _buf.
        /// </summary>
        private const int buflen = 65536;

#region "package event handlers and delegates"
        /// <summary>
        /// Raised for each structural change: new sequence, document or page, deleted, undeleted or
        /// moved page, and updated print ticket.
        /// </summary>
        public event XpsPackageChangedEventHandler XpsPackageChangedEvent;

        public event XpsPackageNewPageEventHandler XpsPackageNewPageEvent;

        public event XpsPackageOpenWriterEventHandler XpsPackageOpenWriterEvent;

        public event XpsPackageCloseWriterEventHandler XpsPackageCloseWriterEvent;
#endregion

        /// <summary>
        /// Builds an empty package in a new temp file. No sequence exists yet, so IsEmpty is true
        /// until AddFixedDocumentSequence is called.
        /// </summary>
        public XpsPackage()
        {
            _pkgbuild = true;
            do
            {
                // A new GUID is tried until the formatted temp path names no existing file, so an
                // existing file is never opened or overwritten.
                _pkgpath = String.Format(StringTable.TempPathFormat(), Path.GetTempPath(), Guid.NewGuid());
            } while (File.Exists(_pkgpath));

            // Package.Open with a path only opens or creates the file for read and write.
            _package = Package.Open(_pkgpath);
            _iReferenceCounter = new ReferenceCounter(this);
            _uniqueid = Guid.NewGuid().ToString();
        }

        public XpsPackage(string xpsfile)
            : this(xpsfile, true)
        {
        }

        /// <summary>
        /// With createCopy true, the source file is copied to a fresh temp path and all edits go to
        /// the copy, leaving xpsfile untouched. With false, the file itself is opened and changed.
        /// </summary>
        public XpsPackage(string xpsfile, bool createCopy)
        {
            if (createCopy)
            {
                do
                {
                    _pkgpath = String.Format(StringTable.TempPathFormat(), Path.GetTempPath(), Guid.NewGuid());
                } while (File.Exists(_pkgpath));

                // File.Copy fails if the temp path appeared after the existence check; the loop
                // only reduces that chance.
                File.Copy(xpsfile, _pkgpath);
                _pkgbuild = true;
            }
            else
            {
                _pkgpath = xpsfile;
                _pkgbuild = false;
            }
            _package = Package.Open(_pkgpath);
            // The tree is read from the package only once, here. Later changes are made to the
            // tree and the parts separately.
            _rootfixeddocumentsequence = GetFixedDocumentSequence();
            // Runs after the tree is read and before the reference counter exists.
            PurgeDuplicatedPackageRelationship();
            _iReferenceCounter = new ReferenceCounter(this);
            _uniqueid = Guid.NewGuid().ToString();
        }


        /// <summary>
        /// Materializes the reader's content into a new temp file through SaveTo, then opens and
        /// reads it the same way as the file constructor with a copy.
        /// </summary>
        public XpsPackage(IXpsPackageReader xpspackagereader)
        {
            _pkgbuild = true;
            do
            {
                _pkgpath = String.Format(StringTable.TempPathFormat(), Path.GetTempPath(), Guid.NewGuid());
            } while (File.Exists(_pkgpath));

            xpspackagereader.SaveTo(_pkgpath);
            _package = Package.Open(_pkgpath);
            _rootfixeddocumentsequence = GetFixedDocumentSequence();
            PurgeDuplicatedPackageRelationship();
            _iReferenceCounter = new ReferenceCounter(this);
            _uniqueid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The finalizer passes false so that Dispose(bool) can tell a finalizer run apart from an
        /// explicit Dispose call.
        /// </summary>
        ~XpsPackage()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Once disposed explicitly, the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Membership is tested with List.Contains, which compares URIs with Uri.Equals. This
        /// method is called from loops that already hold _partlock; Monitor locks are reentrant, so
        /// that does not block.
        /// </summary>
        public bool IsFixedPageDeleted(Uri fixedpageuri)
        {
            bool ret = false;
            // Every public operation starts with this check, so any call after disposal throws
            // ObjectDisposedException.
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_partlock)
            {
                ret = _deleteduris.Contains(fixedpageuri);
            }

            return ret;
        }

        /// <summary>
        /// Returns the target of the first package-level thumbnail relationship found, or null when
        /// there is none.
        /// </summary>
        public Uri GetXpsDocumentThumbnailUri()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            Uri ret;
            lock (_pkglock)
            {
                foreach (System.IO.Packaging.PackageRelationship pr in _package.GetRelationshipsByType(StringTable.ThumbnailRelationshipType()))
                {
                    ret = pr.TargetUri;
                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than throwing when the package holds no sequence.
        /// </summary>
        public Uri GetFixedDocumentSequenceUri()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if (_rootfixeddocumentsequence == null)
            {
                return null;
            }
            return _rootfixeddocumentsequence.Uri;
            
        }

        /// <summary>
        /// Returns a new array of the document URIs in tree order, or an empty array when no
        /// sequence exists.
        /// </summary>
        public Uri[] GetFixedDocumentUriList()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            Uri[] ret;
            lock (_partlock)
            {
                if (_rootfixeddocumentsequence != null)
                {
                    ret = new Uri[_rootfixeddocumentsequence.FixedDocumentContentsList.Count];
                    for (int i = 0; i < _rootfixeddocumentsequence.FixedDocumentContentsList.Count; i++)
                    {
                        ret[i] = _rootfixeddocumentsequence.FixedDocumentContentsList[i].Uri;
                    }
                }
                else
                {
                    ret = new Uri[0];
                }
            }
            return ret;
        }

        /// <summary>
        /// Finds the first document whose URI equals fixeddocumenturi and returns its page URIs in
        /// order. Pages listed in _deleteduris are skipped unless includedeleted is true. For
        /// example, with pages [p1, p2, p3] and p2 deleted, false gives [p1, p3] and true gives all
        /// three.
        /// </summary>
        public Uri[] GetFixedPageUriList(Uri fixeddocumenturi, bool includedeleted)
        {
            List<Uri> ret = null;
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }
            lock (_partlock)
            {
                foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                {
                    if (fdp.Uri == fixeddocumenturi)
                    {
                        ret = new List<Uri>();
                        for (int i = 0; i < fdp.FixedPageContentsList.Count; i++)
                        {
                            // The short-circuit OR means IsFixedPageDeleted is not called when
                            // deleted pages are wanted anyway.
                            if ((includedeleted) || (!IsFixedPageDeleted(fdp.FixedPageContentsList[i].Uri)))
                            {
                                ret.Add(fdp.FixedPageContentsList[i].Uri);
                            }
                        }
                        break;
                    }
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Searches every page of every document and returns a copy of the first matching page's
        /// resource list. A page with no resources yields an empty array, and an unknown page
        /// yields null.
        /// </summary>
        public Uri[] GetFixedPageResourceUriList(Uri fixedpageuri)
        {
            Uri[] ret = null;
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }
            lock (_partlock)
            {
                foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                {
                    foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                    {
                        if (fpp.Uri == fixedpageuri)
                        {
                            ret = new Uri[fpp.ResourceUris.Count];
                            for (int i = 0; i < fpp.ResourceUris.Count; i++)
                            {
                                ret[i] = fpp.ResourceUris[i];
                            }
                            return ret;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the sequence first, then each document, then that document's pages, and returns
        /// the print ticket of the first URI that matches. Null means either no match or a match
        /// that has no print ticket.
        /// </summary>
        public Uri GetPrintTicketUri(Uri parturi)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            Uri ret;
            lock (_partlock)
            {
                if (_rootfixeddocumentsequence.Uri == parturi)
                {
                    ret = _rootfixeddocumentsequence.PTUri;
                    return ret;
                }

                foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                {
                    if (fdp.Uri == parturi)
                    {
                        ret = fdp.PTUri;
                        return ret;
                    }
                    foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                    {
                        if (fpp.Uri == parturi)
                        {
                            ret = fpp.PTUri;
                            return ret;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only fixed pages carry thumbnails in the tree, so sequence or document URIs always yield
        /// null here.
        /// </summary>
        public Uri GetThumbnailUri(Uri parturi)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            Uri ret;
            lock (_partlock)
            {
                foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                {
                    foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                    {
                        if (fpp.Uri == parturi)
                        {
                            ret = fpp.ThumbnailUri;
                            return ret;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the content type directly from the package part.
        /// </summary>
        public string GetContentType(Uri parturi)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            string contenttype;
            PackagePart pp;
            lock (_pkglock)
            {
                pp = _package.GetPart(parturi);
                contenttype = pp.ContentType;
            }

            return contenttype;
        }

        /// <summary>
        /// Copies the whole part into a new TempFileStream and returns it rewound to position 0, so
        /// the caller reads from the start and owns the stream. The source part stream is closed
        /// before the method returns.
        /// </summary>
        public Stream GetStream(Uri parturi)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            // The temp stream is created before the locks are taken.
            Stream ret = TempFileStream.Create();
            int nbytesread;
            PackagePart pp;
            byte[] srckey;
            lock (_pkglock)
            {
                pp = _package.GetPart(parturi);
                lock (_buflock)
                {
                    using (Stream stream = pp.GetStream())
                    {
                        nbytesread = stream.Read(_buf, 0, buflen);
                        if (GetContentType(parturi) == StringTable.DecodedText07())
                        {
                            srckey = ObfuscationGuidFromUri(parturi).ToByteArray();
                            // Only the bytes from the first Read pass through ReverseXOR32Bits.
                            // Later chunks are written unchanged.
                            ReverseXOR32Bits(_buf, srckey);
                        }

                        // The loop ends when Read returns 0. A 150000-byte part, for example, is
                        // written in chunks of 65536, 65536 and 18928 bytes when each Read fills
                        // the buffer.
                        while (nbytesread > 0)
                        {
                            ret.Write(_buf, 0, nbytesread);
                            nbytesread = stream.Read(_buf, 0, buflen);
                        }

                        // The stream is rewound so the returned stream reads from the first byte.
                        ret.Seek(0, SeekOrigin.Begin);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same copy as GetStream, with the same transform of the first buffer, but it writes into
        /// the caller's stream. partstream is neither rewound nor closed.
        /// </summary>
        public void WriteToStream(Uri parturi, Stream partstream)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            int nbytesread;
            PackagePart pp;
            byte[] srckey;
                lock (_pkglock)
                {
                    pp = _package.GetPart(parturi);
                    lock (_buflock)
                    {
                        using (Stream stream = pp.GetStream())
                        {
                            nbytesread = stream.Read(_buf, 0, buflen);
                            if (GetContentType(parturi) == StringTable.DecodedText07())
                            {
                                srckey = ObfuscationGuidFromUri(parturi).ToByteArray();
                                ReverseXOR32Bits(_buf, srckey);
                            }

                            while (nbytesread > 0)
                            {
                                partstream.Write(_buf, 0, nbytesread);
                                nbytesread = stream.Read(_buf, 0, buflen);
                            }
                        }
                    }
                }
        
        }

        /// <summary>
        /// Copies the stored bytes of the part unchanged into partstream, with no content-type
        /// check and no transform, whatever the part holds.
        /// </summary>
        public void WriteToStreamRaw(Uri parturi, Stream partstream)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            int nbytesread;
            PackagePart pp;
                lock (_pkglock)
                {
                    pp = _package.GetPart(parturi);
                    lock (_buflock)
                    {
                        using (Stream stream = pp.GetStream())
                        {
                            nbytesread = stream.Read(_buf, 0, buflen);
                            while (nbytesread > 0)
                            {
                                partstream.Write(_buf, 0, nbytesread);
                                nbytesread = stream.Read(_buf, 0, buflen);
                            }
                        }
                    }
                }
            
        }

        /// <summary>
        /// The package is closed so all pending changes are flushed to the temporary file before it
        /// is copied, and is then reopened for further use, also when the copy fails. Any open write
        /// session is closed first. File.Copy throws if outputfilename already exists.
        /// </summary>
        public void SaveTo(string outputfilename)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (!_writesessionavailable)
                {
                    CloseWrite();
                }
                _package.Close();
                try
                {
                    File.Copy(_pkgpath, outputfilename);
                }
                finally
                {
                    _package = Package.Open(_pkgpath);
                }
            }
        }

        /// <summary>
        /// Replaces the package-level thumbnail relationship with one that points to thumbnailuri,
        /// and returns true once the new relationship is created.
        /// </summary>
        public bool SetThumbnail(Uri thumbnailuri)
        {
            bool ret = false;
            System.IO.Packaging.PackageRelationship tmp;
            string srid = null;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }
            lock (_pkglock)
            {
                // Only the Id of the last relationship enumerated is kept. The deletion happens
                // after the loop, so the relationship collection is not changed while it is being
                // enumerated.
                foreach (System.IO.Packaging.PackageRelationship pr in _package.GetRelationshipsByType(StringTable.ThumbnailRelationshipType()))
                {
                    tmp = pr;
                    srid = tmp.Id;
                }

				if (srid != null)
				  {
                _package.DeleteRelationship(srid);
				  }
                _package.CreateRelationship(thumbnailuri, TargetMode.Internal, StringTable.ThumbnailRelationshipType());
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Creates the root sequence only when none exists, and raises NewFixedDocumentSequence. A
        /// second call returns false and leaves the first sequence in place.
        /// </summary>
        public bool AddFixedDocumentSequence(Uri uri, Uri printticketuri)
        {
            bool ret = false;
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if (_rootfixeddocumentsequence == null)
            {
                lock (_partlock)
                {
                    _rootfixeddocumentsequence = new FixedDocumentInfo(uri, printticketuri);
                }
                ret = true;
                // The event is raised after _partlock is released.
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.NewFixedDocumentSequence, new Uri[] { uri }));
            }

            return ret;
        }

        /// <summary>
        /// Appends a document entry to the end of the sequence and raises NewFixedDocument. It
        /// returns false when there is no sequence. The same URI can be appended twice, because no
        /// duplicate check is made.
        /// </summary>
        public bool AddFixedDocument(Uri uri, Uri printticketuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if (_rootfixeddocumentsequence != null)
            {
                lock (_partlock)
                {
                    _rootfixeddocumentsequence.FixedDocumentContentsList.Add(new FixedPageEntry(uri, printticketuri));
                }
                ret = true;
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.NewFixedDocument, new Uri[] { uri }));
            }

            return ret;
        }

        /// <summary>
        /// Writes the page part through AddResource, using the content type from
        /// StringTable.DecodedText21, then appends a page entry to the last document and raises
        /// NewFixedPage followed by the new-page event.
        /// </summary>
        public bool AddFixedPage(IPrintReadStream ireadstream, Uri uri, System.IO.Packaging.CompressionOption compression, Uri printticketuri, Uri thumbnailuri, System.Collections.Generic.IEnumerable<Uri> resourcesuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            // The conditions are tested left to right, so the part is only written once a sequence
            // with at least one document exists. AddResource returns false when the part already
            // exists, and then no entry is added.
            if ((_rootfixeddocumentsequence != null) && ((_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0) && (this.AddResource(ireadstream, uri, StringTable.DecodedText21(), compression))))
            {
                int fddindex;
                PartUriSet fpp;

                lock (_partlock)
                {
                    fpp = new PartUriSet(uri, printticketuri, thumbnailuri);
                    foreach (Uri ru in resourcesuri)
                    {
                        fpp.ResourceUris.Add(ru);
                    }
                    // New pages always go to the last document. Documents added later start
                    // receiving pages from then on.
                    fddindex = _rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1;
                    _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].FixedPageContentsList.Add(fpp);
                }
                ret = true;
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.NewFixedPage, new Uri[] { uri }));
                // fddindex was taken inside the lock. If another thread adds a document in
                // between, the index still refers to the document that received the page.
                this.OnXpsPackageNewPageEvent(new XpsPackageNewPageEventArgs(_rootfixeddocumentsequence.Uri, _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].Uri, uri));
            }

            return ret;
        }

        /// <summary>
        /// Same as AddFixedPage with a Stream, except that the page URI is also put on
        /// _deleteduris. The page is stored but hidden from readers until it is undeleted or
        /// purged.
        /// </summary>
        public bool AddDeletedFixedPage(Stream stream, Uri uri, System.IO.Packaging.CompressionOption compression, Uri printticketuri, Uri thumbnailuri, System.Collections.Generic.IEnumerable<Uri> resourcesuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && ((_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0) && (this.AddResource(stream, uri, StringTable.DecodedText21(), compression))))
            {
                int fddindex;
                PartUriSet fpp;

                lock (_partlock)
                {

                    fpp = new PartUriSet(uri, printticketuri, thumbnailuri);
                    foreach (Uri ru in resourcesuri)
                    {
                        fpp.ResourceUris.Add(ru);
                    }
                    fddindex = _rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1;
                    _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].FixedPageContentsList.Add(fpp);
                    // Added under the same lock as the tree entry, so no reader sees the page
                    // without its deleted mark.
                    _deleteduris.Add(uri);
                }
                ret = true;
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.NewFixedPage, new Uri[] { uri }));
                // The trailing true marks the new-page event as coming from a deleted page.
                this.OnXpsPackageNewPageEvent(new XpsPackageNewPageEventArgs(_rootfixeddocumentsequence.Uri, _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].Uri, uri, true));
            }

            return ret;
        }

        /// <summary>
        /// Overload that copies page content from a plain Stream. Its conditions, placement and
        /// events are the same as the IPrintReadStream overload.
        /// </summary>
        public bool AddFixedPage(Stream stream, Uri uri, System.IO.Packaging.CompressionOption compression, Uri printticketuri, Uri thumbnailuri, System.Collections.Generic.IEnumerable<Uri> resourcesuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && ((_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0) && (this.AddResource(stream, uri, StringTable.DecodedText21(), compression))))
            {
                int fddindex;
                PartUriSet fpp;

                lock (_partlock)
                {

                    fpp = new PartUriSet(uri, printticketuri, thumbnailuri);
                    foreach (Uri ru in resourcesuri)
                    {
                        fpp.ResourceUris.Add(ru);
                    }
                    fddindex = _rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1;
                    _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].FixedPageContentsList.Add(fpp);
                }
                ret = true;
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.NewFixedPage, new Uri[] { uri }));
                this.OnXpsPackageNewPageEvent(new XpsPackageNewPageEventArgs(_rootfixeddocumentsequence.Uri, _rootfixeddocumentsequence.FixedDocumentContentsList[fddindex].Uri, uri));
            }

            return ret;
        }

        /// <summary>
        /// Creates a part at uri and fills it from ireadstream. It returns false, and writes
        /// nothing, when a part with that URI already exists.
        /// </summary>
        public bool AddResource(IPrintReadStream ireadstream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;
            PackagePart tmp;
            Stream stream;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (!_package.PartExists(uri))
                {
                    tmp = _package.CreatePart(uri, contenttype, compression);

                    using (stream = tmp.GetStream())
                    {
                            // The new part stream is passed first and the reader second. It is
                            // disposed by the using block, which completes the part's content.
                            WriteToStream(stream, ireadstream);
                            ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Stream overload of AddResource. It has the same existing-part rule.
        /// </summary>
        public bool AddResource(Stream stream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;
            PackagePart tmp;
            Stream s;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (!_package.PartExists(uri))
                {
                    tmp = _package.CreatePart(uri, contenttype, compression);

                    using (s = tmp.GetStream())
                    {
                        // Here the caller's stream comes first and the new part stream second, the
                        // reverse order from the IPrintReadStream overload. The caller's stream is
                        // not disposed.
                        WriteToStream(stream, s);
                        ret = true;
                    }
                }
            }

            return ret;
        }

        public bool AddResourceObfuscated(IPrintReadStream ireadstream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;
            PackagePart tmp;
            Stream stream;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (!_package.PartExists(uri))
                {
                    tmp = _package.CreatePart(uri, contenttype, compression);

                    using (stream = tmp.GetStream())
                    {
                            // The key depends only on the URI, so a part must keep the same URI
                            // for its content to be read back correctly.
                            WriteToStream(stream, ireadstream, ObfuscationGuidFromUri(uri));
                            ret = true;
                    }
                }
            }

            return ret;
        }

        public bool AddResourceObfuscated(Stream stream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;
            PackagePart tmp;
            Stream s;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (!_package.PartExists(uri))
                {
                    tmp = _package.CreatePart(uri, contenttype, compression);

                    using (s = tmp.GetStream())
                    {

                        WriteToStream(stream, s, ObfuscationGuidFromUri(uri));
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Merges resource URIs into the first page whose URI matches, skipping ones already
        /// listed. It returns true when the page is found, even if nothing new was added. The tree
        /// is the only thing changed.
        /// </summary>
        public bool AddResourcesToFixedPage(Uri fixedpageuri, System.Collections.Generic.IEnumerable<Uri> resourcesuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0))
            {
                lock (_partlock)
                {
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                        {
                            if (fpp.Uri == fixedpageuri)
                            {
                                foreach (Uri ru in resourcesuri)
                                {
                                    // The Contains check keeps each resource URI listed once per
                                    // page, even when resourcesuri repeats a value.
                                    if (!fpp.ResourceUris.Contains(ru))
                                    {
                                        fpp.ResourceUris.Add(ru);
                                    }
                                }
                                ret = true;
                                // The inner break only leaves the page loop, and the ret check
                                // below then leaves the document loop.
                                break;
                            }
                        }

                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes the given resource URIs from the first matching page. URIs the page does not
        /// list are ignored. It returns true whenever the page is found, and the package parts
        /// themselves are not deleted.
        /// </summary>
        public bool DeleteResourcesFromFixedPage(Uri fixedpageuri, System.Collections.Generic.IEnumerable<Uri> resourcesuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0))
            {
                lock (_partlock)
                {
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                        {
                            if (fpp.Uri == fixedpageuri)
                            {
                                foreach (Uri ru in resourcesuri)
                                {
                                    if (fpp.ResourceUris.Contains(ru))
                                    {
                                        fpp.ResourceUris.Remove(ru);
                                    }
                                }
                                ret = true;
                                break;
                            }
                        }

                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets the print ticket of the sequence, a document or a page, searched in that order, and
        /// raises UpdatedPrintTicket with the part URI and the new ticket URI. If a previous ticket
        /// existed and IsPartExistsInternal(old, true) reports it is no longer in use, its part is
        /// deleted from the package.
        /// </summary>
        public bool SetPrintTicket(Uri parturi, Uri printticketuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if (_rootfixeddocumentsequence != null)
            {
                Uri tmp;
                // Both locks are needed because the tree and the package change together. _pkglock
                // is taken first, the same order Purge uses.
                lock (_pkglock)
                lock (_partlock)
                {
                    if (_rootfixeddocumentsequence.Uri == parturi)
                    {
                        tmp = _rootfixeddocumentsequence.PTUri;
                        _rootfixeddocumentsequence.PTUri = printticketuri;
                        // The old ticket is checked only after the new one is assigned, so the
                        // entry being updated no longer counts as a reference to it.
                        if (tmp != null)
                        {
                            if (!IsPartExistsInternal(tmp, true))
                            {
                                DeletePartInternal(tmp);
                            }
                        }
                        this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.UpdatedPrintTicket, new Uri[] { _rootfixeddocumentsequence.Uri, _rootfixeddocumentsequence.PTUri }));
                        ret = true;
                    }
                    else
                    {
                        if (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0)
                        {
                            foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                            {
                                if (fdp.Uri == parturi)
                                {
                                    tmp = fdp.PTUri;
                                    fdp.PTUri = printticketuri;
                                    if (tmp != null)
                                    {
                                        if (!IsPartExistsInternal(tmp, true))
                                        {
                                            DeletePartInternal(tmp);
                                        }
                                    }
                                    // This event, unlike those of the Add methods, is raised while
                                    // both locks are held, so handlers run inside them.
                                    this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.UpdatedPrintTicket, new Uri[] { fdp.Uri, fdp.PTUri }));
                                    ret = true;
                                    break;
                                }
                                else
                                {
                                    foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                                    {
                                        if (fpp.Uri == parturi)
                                        {
                                            tmp = fpp.PTUri;
                                            fpp.PTUri = printticketuri;
                                            if (tmp != null)
                                            {
                                                if (!IsPartExistsInternal(tmp, true))
                                                {
                                                    DeletePartInternal(tmp);
                                                }
                                            }
                                            this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.UpdatedPrintTicket, new Uri[] { fpp.Uri, fpp.PTUri }));
                                            ret = true;
                                            break;
                                        }
                                    }

                                    if (ret)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets the thumbnail URI of the first matching page. It checks no part, raises no event,
        /// and returns false for sequence or document URIs.
        /// </summary>
        public bool SetThumbnail(Uri parturi, Uri thumbnailuri)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0))
            {
                lock (_partlock)
                {
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                        {
                            if (fpp.Uri == parturi)
                            {
                                fpp.ThumbnailUri = thumbnailuri;
                                ret = true;
                                break;
                            }
                        }

                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Marks the first matching page as deleted by adding its URI to _deleteduris. The page
        /// stays in the tree and its part stays in the package until Purge. It returns false when
        /// no page matches.
        /// </summary>
        public bool DeleteFixedPage(Uri fixedpageuri)
        {
            bool ret = false;
            PartUriSet tfpp = null;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if ((_rootfixeddocumentsequence != null) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0))
            {
                lock (_partlock)
                {
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                        {
                            if (fpp.Uri == fixedpageuri)
                            {
                                tfpp = fpp;
                                break;
                            }
                        }

                        if (tfpp != null)
                        {
                            //logically deleted
                            _deleteduris.Add(tfpp.Uri);
                            // Raised while _partlock is held.
                            this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.DeletedFixedPage, new Uri[] { fixedpageuri }));
                            ret = true;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes the URI from the deleted list and raises a change event only if it was listed.
        /// The event uses the same DeletedFixedPage type as DeleteFixedPage.
        /// </summary>
        public bool UndeleteFixedPage(Uri fixedpageuri)
        {
            bool ret = _deleteduris.Remove(fixedpageuri);
            if (_disposed){
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }
            if (ret){
                this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.DeletedFixedPage, new Uri[] { fixedpageuri }));
            }

            return ret;
        }

        /// <summary>
        /// Replaces an existing part with new content. It returns false without writing when no
        /// part exists at uri. The content type and compression of the old part are not kept; the
        /// arguments give the new ones.
        /// </summary>
        public bool ReplaceResource(IPrintReadStream ireadstream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (_package.PartExists(uri))
                {
                    // The delete and the re-add run under one hold of _pkglock, so no other locked
                    // call sees the URI missing. If AddResource throws, the old part is already
                    // gone.
                    _package.DeletePart(uri);
                    ret = this.AddResource(ireadstream, uri, contenttype, compression);
                }
            }

            return ret;
        }

        /// <summary>
        /// Stream version of ReplaceResource. The tree is not touched, so page entries that point
        /// at uri stay valid.
        /// </summary>
        public bool ReplaceResource(Stream stream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (_package.PartExists(uri))
                {
                    _package.DeletePart(uri);
                    ret = this.AddResource(stream, uri, contenttype, compression);
                }
            }
            return ret;
        }

        public bool ReplaceResourceObfuscated(IPrintReadStream ireadstream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (_package.PartExists(uri))
                {
                    _package.DeletePart(uri);
                    ret = this.AddResourceObfuscated(ireadstream, uri, contenttype, compression);
                }
            }

            return ret;
        }

        public bool ReplaceResourceObfuscated(Stream stream, Uri uri, string contenttype, System.IO.Packaging.CompressionOption compression)
        {
            bool ret = false;

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                if (_package.PartExists(uri))
                {
                    _package.DeletePart(uri);
                    ret = this.AddResourceObfuscated(stream, uri, contenttype, compression);
                }
            }

            return ret;
        }

        /// <summary>
        /// Moves a page to a one-based position counted over the non-deleted pages of all documents
        /// in order. The page itself is looked up among all pages, deleted or not. It returns false
        /// when the page is not found.
        /// </summary>
        public bool MoveFixedPage(Uri fixedpageuri, int pagenum)
        {
            bool ret = false;
            FixedPageEntry tfdcp = null;
            FixedPageEntry tmpfdcp = null;
            PartUriSet tmpfpp = null;
            int tmpindex = 0;
            
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            // Position 0 or less is rejected with a plain Exception before any lock is taken.
            if (pagenum <= 0)
            {
                throw new Exception(StringTable.PageNumberError());
            }
            
            if ((_rootfixeddocumentsequence != null) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 0))
            {
                lock (_partlock)
                {
                    // Counts pagenum down over visible pages. Example: document A holds [p1, p2
                    // (deleted), p3] and document B holds [p4]; pagenum 3 is decremented by p1 and
                    // p3, p2 is skipped, and it reaches 0 at p4, so the target is B at index 0.
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        for (int i = 0; i < fdp.FixedPageContentsList.Count; i++)
                        {
                            if (!IsFixedPageDeleted(fdp.FixedPageContentsList[i].Uri))
                            {
                                pagenum--;
                                if (pagenum == 0)
                                {
                                    tfdcp = fdp;
                                    tmpindex = i;
                                    break;
                                }
                            }
                        }

                        if (tfdcp != null)
                        {
                            break;
                        }
                    }

                    // When the position is past the last visible page, the target becomes the last
                    // index of the last document.
                    if (tfdcp == null)//page num is over total page num of the doc
                    {
                        tfdcp = _rootfixeddocumentsequence.FixedDocumentContentsList[_rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1];
                        tmpindex = tfdcp.FixedPageContentsList.Count-1;
                    }
                
                    // The target index was found before the moved page is removed. Within one
                    // document [a, b, c], moving a to 3 gives index 2; removing a leaves [b, c],
                    // and inserting at 2 gives [b, c, a]. Moving c to 1 gives [c, a, b].
                    foreach (FixedPageEntry fdp in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        foreach (PartUriSet fpp in fdp.FixedPageContentsList)
                        {
                            if (fpp.Uri == fixedpageuri)
                            {
                                tmpfdcp = fdp;
                                tmpfpp = fpp;
                                break;
                            }
                        }

                        if (tmpfpp != null)
                        {
                            tmpfdcp.FixedPageContentsList.Remove(tmpfpp);

                            // Insert accepts an index equal to Count, which appends. A larger
                            // index falls back to appending to the last document.
                            if ((tfdcp != null) && (tmpindex <= tfdcp.FixedPageContentsList.Count))
                            {
                                tfdcp.FixedPageContentsList.Insert(tmpindex, tmpfpp);
                            }
                            else
                            {
                                tfdcp = _rootfixeddocumentsequence.FixedDocumentContentsList[_rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1];
                                tfdcp.FixedPageContentsList.Add(tmpfpp);
                            }
                            this.OnXpsPackageChangedEvent(new XpsPackageChangedEventArgs(EXpsPackageChangeType.MovedFixedPage, new Uri[] { tmpfpp.Uri }));
                            ret = true;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Commits logical deletions. It removes package parts that are not in use, drops deleted
        /// pages from the tree, clears _deleteduris, and removes emptied documents while keeping at
        /// least one. It reads _rootfixeddocumentsequence without a null check, so a sequence must
        /// exist.
        /// </summary>
        public void Purge()
        {
            List<Uri> tmp = new List<Uri>();

            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            lock (_pkglock)
            {
                lock (_partlock)
                {
                    // URIs are collected first and deleted in a second loop, so the package's part
                    // collection is not changed while it is being enumerated. Parts with the
                    // preserved content type are never collected.
                    foreach (PackagePart pp in _package.GetParts())
                    {
                        if (pp.ContentType != StringTable.PreservedContentType())
                        {
                            tmp.Add(pp.Uri);
                        }
                    }

                    foreach (Uri tu in tmp)
                    {
                        // IsPartExistsInternal is called with false here, unlike SetPrintTicket.
                        // Deleted pages are still in the tree at this point.
                        if (!IsPartExistsInternal(tu, false))
                        {
                            _package.DeletePart(tu);
                        }
                    }

                    // Both tree loops run from the end, so removing an entry does not shift
                    // entries not yet visited.
                    for (int i = _rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1; i >= 0; i--)
                    {
                        FixedPageEntry fdp = _rootfixeddocumentsequence.FixedDocumentContentsList[i];
                        for (int j = fdp.FixedPageContentsList.Count - 1; j >= 0; j--)
                        {
                            PartUriSet fpp = fdp.FixedPageContentsList[j];
                            if (_deleteduris.Contains(fpp.Uri))
                            {
                                fdp.FixedPageContentsList.Remove(fpp);
                            }
                        }
                    }

                    // Cleared only after the deleted pages have left the tree, so a page is never
                    // left in the tree without its deleted mark.
                    _deleteduris.Clear();

                    for (int i = _rootfixeddocumentsequence.FixedDocumentContentsList.Count - 1; i >= 0; i--)
                    {
                        FixedPageEntry fdp = _rootfixeddocumentsequence.FixedDocumentContentsList[i];
                        // Count is re-read on each pass, so when all documents are empty, the
                        // first one stays.
                        if ((fdp.FixedPageContentsList.Count == 0) && (_rootfixeddocumentsequence.FixedDocumentContentsList.Count > 1))
                        {
                            _rootfixeddocumentsequence.FixedDocumentContentsList.Remove(fdp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a write session if none is open and raises the open-writer event. It returns
        /// false while a session is already open. The flag is tested and set without a lock.
        /// </summary>
        public bool OpenWriter()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }
            if (_writesessionavailable)
            {
                _writesessionavailable = false;
                this.OnXpsPackageOpenWriterEvent(new XpsPackageOpenWriterEventArgs());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes the session through CloseWrite, marks a new session as available, and raises the
        /// close-writer event. When _closewriteonly is set, the package is then disposed, so any
        /// later call throws ObjectDisposedException.
        /// </summary>
        public void CloseWriter()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            CloseWrite();
            _writesessionavailable = true;
            this.OnXpsPackageCloseWriterEvent(new XpsPackageCloseWriterEventArgs());
            if (_closewriteonly)
            {
                this.Dispose(true);
            }
        }

        /// <summary>
        /// A URI counts as taken when the package has the part or when
        /// GetUrisFromProducingAnXpsDocument lists it. A null URI gives false.
        /// </summary>
        public bool IsPartExists(Uri uri)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            if (uri != null)
            {
                lock (_pkglock)
                {
                    if (_package.PartExists(uri))
                    {
                        return true;
                    }
                    else
                    {
                        // The list is built on each call that does not find the part in the
                        // package.
                        List<Uri> parts = GetUrisFromProducingAnXpsDocument();
                        if (parts.Contains(uri))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a part URI from a directory, a new GUID and an extension, retrying until
        /// IsPartExists reports it free, so the result clashes with no existing or listed part.
        /// </summary>
        public Uri GetNewUri(string directory, string extension)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(StringTable.DecodedText26());
            }

            // Null or empty directory falls back to the default from StringTable.DecodedText05.
            if ((directory == null) || (directory.Length < 1))
            {
                directory = StringTable.DecodedText05();
            }
            else
            {
                // The characters of DecodedText05 are trimmed from both ends before formatting,
                // and a result equal to DecodedText28 falls back to the default.
                directory = String.Format(StringTable.DecodedText27(), directory.Trim(StringTable.DecodedText05().ToCharArray()));
                if (directory == StringTable.DecodedText28())
                {
                    directory = StringTable.DecodedText05();
                }
            }

            // An empty extension becomes "". Otherwise separator characters are trimmed from both
            // ends, so a leading separator in the input is not doubled by the format.
            if ((extension == null) || (extension.Length < 1))
            {
                extension = "";
            }
            else
            {
                extension = extension.Trim(StringTable.ExtensionSeparator().ToCharArray());
            }

            Uri ret;
            do
            {
                string sret = String.Format(StringTable.NewUriFormat(), directory, Guid.NewGuid(), extension);
                // RelativeOrAbsolute accepts the formatted string whether or not it starts with a
                // scheme.
                ret = new Uri(sret, UriKind.RelativeOrAbsolute);
            } while (IsPartExists(ret));
            return ret;
        }

        /// <summary>
        /// Reference counting is handled by the ReferenceCounter built in each constructor with
        /// this package.
        /// </summary>
        public void AddRef()
        {
            this._iReferenceCounter.AddRef();
        }

        public void Release()
        {
            this._iReferenceCounter.Release();
        }

        public bool IsReleased
        {
            get
            {
                return this._iReferenceCounter.IsReleased;
            }
        }

        /// <summary>
        /// True only while no sequence has been read or added.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _rootfixeddocumentsequence == null;
            }
        }

        public bool IsLockedReadOnly
        {
            get
            {
                return _lockedreadonly;
            }
        }

        public bool IsWriteSessionAvailable
        {
            get
            {
                return _writesessionavailable;
            }
        }

        /// <summary>
        /// The inverse of IsWriteSessionAvailable, both read from the same flag.
        /// </summary>
        public bool IsWriteSessionExist
        {
            get
            {
                return !_writesessionavailable;
            }
        }

        /// <summary>
        /// The identifier is fixed for the life of the instance.
        /// </summary>
        public string UniqueId
        {
            get
            {
                return _uniqueid;
            }
        }
    }
}
