using System;
using System.IO;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    /// <summary>
    /// The document tree of the package: read from the XPS markup and relationships when a package
    /// is opened, written back into them when a write session closes.
    /// </summary>
    internal partial class XpsPackage
    {
        /// <summary>
        /// Reads the tree: the package's fixed representation relationship names the fixed document
        /// sequence, its DocumentReference elements the fixed documents, their PageContent elements
        /// the pages. Tickets, thumbnails and resources come from each part's relationships.
        /// Returns null when the package holds no fixed document sequence.
        /// </summary>
        private FixedDocumentInfo GetFixedDocumentSequence()
        {
            lock (_pkglock)
            {
                foreach (PackageRelationship pr in _package.GetRelationshipsByType(XpsRelationshipType.FixedDocumentSequence))
                {
                    Uri fdsuri = PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), pr.TargetUri);
                    if (!_package.PartExists(fdsuri))
                    {
                        continue;
                    }

                    PackagePart fdspart = _package.GetPart(fdsuri);
                    FixedDocumentInfo fds = new FixedDocumentInfo(fdsuri, GetRelationshipTarget(fdspart, XpsRelationshipType.PrintTicket));
                    foreach (Uri fduri in GetSourceUris(fdspart, DOCUMENTREFERENCE))
                    {
                        PackagePart fdpart = _package.GetPart(fduri);
                        FixedPageEntry fd = new FixedPageEntry(fduri, GetRelationshipTarget(fdpart, XpsRelationshipType.PrintTicket));
                        foreach (Uri fpuri in GetSourceUris(fdpart, PAGECONTENT))
                        {
                            PackagePart fppart = _package.GetPart(fpuri);
                            PartUriSet fp = new PartUriSet(fpuri, GetRelationshipTarget(fppart, XpsRelationshipType.PrintTicket), GetRelationshipTarget(fppart, XpsRelationshipType.Thumbnail));
                            foreach (PackageRelationship rr in fppart.GetRelationshipsByType(XpsRelationshipType.Resource))
                            {
                                fp.ResourceUris.Add(PackUriHelper.ResolvePartUri(fpuri, rr.TargetUri));
                            }
                            fd.FixedPageContentsList.Add(fp);
                        }
                        fds.FixedDocumentContentsList.Add(fd);
                    }
                    return fds;
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes each package-level relationship that repeats the type and target of an earlier
        /// one, so every root relationship is held once.
        /// </summary>
        private void PurgeDuplicatedPackageRelationship()
        {
            List<string> seen = new List<string>();
            List<string> duplicated = new List<string>();
            lock (_pkglock)
            {
                foreach (PackageRelationship pr in _package.GetRelationships())
                {
                    string key = pr.TargetMode + " " + pr.RelationshipType + " " + pr.TargetUri;
                    if (seen.Contains(key))
                    {
                        duplicated.Add(pr.Id);
                    }
                    else
                    {
                        seen.Add(key);
                    }
                }
                foreach (string id in duplicated)
                {
                    _package.DeleteRelationship(id);
                }
            }
        }

        /// <summary>
        /// Writes the tree into the package: the sequence and document markup (pages marked deleted
        /// are left out, so a saved package no longer shows them), the root relationship to the
        /// sequence, and the relationships of sequence, documents and pages to their tickets,
        /// thumbnails and resources.
        /// </summary>
        private void CloseWrite()
        {
            lock (_pkglock)
            {
                lock (_partlock)
                {
                    FixedDocumentInfo fds = _rootfixeddocumentsequence;
                    if (fds == null)
                    {
                        return;
                    }

                    List<Uri> fduris = new List<Uri>();
                    foreach (FixedPageEntry fd in fds.FixedDocumentContentsList)
                    {
                        fduris.Add(fd.Uri);
                    }
                    PackagePart fdspart = WriteMarkup(fds.Uri, XpsContentType.FixedDocumentSequence, FIXEDDOCUMENTSEQUENCE, DOCUMENTREFERENCE, fduris);
                    SetRelationships(null, XpsRelationshipType.FixedDocumentSequence, new Uri[] { fds.Uri });
                    SetRelationships(fdspart, XpsRelationshipType.PrintTicket, ToList(fds.PTUri));

                    foreach (FixedPageEntry fd in fds.FixedDocumentContentsList)
                    {
                        List<Uri> fpuris = new List<Uri>();
                        foreach (PartUriSet fp in fd.FixedPageContentsList)
                        {
                            if (!_deleteduris.Contains(fp.Uri))
                            {
                                fpuris.Add(fp.Uri);
                            }
                        }
                        PackagePart fdpart = WriteMarkup(fd.Uri, XpsContentType.FixedDocument, FIXEDDOCUMENT, PAGECONTENT, fpuris);
                        SetRelationships(fdpart, XpsRelationshipType.PrintTicket, ToList(fd.PTUri));

                        foreach (PartUriSet fp in fd.FixedPageContentsList)
                        {
                            if (_package.PartExists(fp.Uri))
                            {
                                PackagePart fppart = _package.GetPart(fp.Uri);
                                SetRelationships(fppart, XpsRelationshipType.PrintTicket, ToList(fp.PTUri));
                                SetRelationships(fppart, XpsRelationshipType.Thumbnail, ToList(fp.ThumbnailUri));
                                SetRelationships(fppart, XpsRelationshipType.Resource, fp.ResourceUris);
                            }
                        }
                    }
                    _package.Flush();
                }
            }
        }

        /// <summary>
        /// The parts that writing the tree creates: the sequence and its documents.
        /// </summary>
        private List<Uri> GetUrisFromProducingAnXpsDocument()
        {
            List<Uri> ret = new List<Uri>();
            lock (_partlock)
            {
                if (_rootfixeddocumentsequence != null)
                {
                    ret.Add(_rootfixeddocumentsequence.Uri);
                    foreach (FixedPageEntry fd in _rootfixeddocumentsequence.FixedDocumentContentsList)
                    {
                        ret.Add(fd.Uri);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// True when the tree still refers to the part: the sequence, a document, a page (a deleted
        /// one only with includedeleted), a ticket, thumbnail or resource of one of them, or a
        /// target of the package root such as its thumbnail. Relationship parts (named
        /// .../_rels/name.rels) belong to their source parts and always count.
        /// </summary>
        private bool IsPartExistsInternal(Uri uri, bool includedeleted)
        {
            string path = uri.OriginalString;
            if (path.EndsWith(".rels", StringComparison.OrdinalIgnoreCase) && (path.IndexOf("/_rels/", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return true;
            }
            foreach (PackageRelationship pr in _package.GetRelationships())
            {
                if ((pr.TargetMode == TargetMode.Internal) && (PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), pr.TargetUri) == uri))
                {
                    return true;
                }
            }

            lock (_partlock)
            {
                FixedDocumentInfo fds = _rootfixeddocumentsequence;
                if (fds == null)
                {
                    return false;
                }
                if ((fds.Uri == uri) || (fds.PTUri == uri))
                {
                    return true;
                }
                foreach (FixedPageEntry fd in fds.FixedDocumentContentsList)
                {
                    if ((fd.Uri == uri) || (fd.PTUri == uri))
                    {
                        return true;
                    }
                    foreach (PartUriSet fp in fd.FixedPageContentsList)
                    {
                        if (!includedeleted && _deleteduris.Contains(fp.Uri))
                        {
                            continue;
                        }
                        if ((fp.Uri == uri) || (fp.PTUri == uri) || (fp.ThumbnailUri == uri) || fp.ResourceUris.Contains(uri))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void DeletePartInternal(Uri uri)
        {
            lock (_pkglock)
            {
                if (_package.PartExists(uri))
                {
                    _package.DeletePart(uri);
                }
            }
        }

        /// <summary>
        /// The key of an obfuscated font is the GUID that names its part, as in
        /// /Resources/0B1C2D3E-4F50-6172-8394-A5B6C7D8E9F0.odttf.
        /// </summary>
        private static Guid ObfuscationGuidFromUri(Uri uri)
        {
            return new Guid(Path.GetFileNameWithoutExtension(uri.OriginalString));
        }

        /// <summary>
        /// XPS font obfuscation, which undoes itself: the first 32 bytes are XORed with the key's
        /// bytes from the last to the first, in the order the GUID's string form writes them. key
        /// is Guid.ToByteArray(), whose first three fields are little-endian.
        /// </summary>
        private static void ReverseXOR32Bits(byte[] data, byte[] key)
        {
            int[] stringorder = { 3, 2, 1, 0, 5, 4, 7, 6, 8, 9, 10, 11, 12, 13, 14, 15 };
            for (int i = 0; (i < 32) && (i < data.Length); i++)
            {
                data[i] ^= key[stringorder[15 - (i % 16)]];
            }
        }

        /// <summary>
        /// Copies a filter-pipeline read stream to its end into the part stream.
        /// </summary>
        private void WriteToStream(Stream partstream, IPrintReadStream ireadstream)
        {
            byte[] buf = new byte[buflen];
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                uint nbytesread;
                bool endoffile;
                do
                {
                    ireadstream.ReadBytes(handle.AddrOfPinnedObject(), (uint)buflen, out nbytesread, out endoffile);
                    partstream.Write(buf, 0, (int)nbytesread);
                } while (!endoffile && (nbytesread > 0));
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Copies the whole source stream, from its start, into the part stream.
        /// </summary>
        private void WriteToStream(Stream stream, Stream partstream)
        {
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }
            stream.CopyTo(partstream);
        }

        private void WriteToStream(Stream partstream, IPrintReadStream ireadstream, Guid key)
        {
            using (MemoryStream data = new MemoryStream())
            {
                WriteToStream(data, ireadstream);
                WriteObfuscated(partstream, data, key);
            }
        }

        private void WriteToStream(Stream stream, Stream partstream, Guid key)
        {
            using (MemoryStream data = new MemoryStream())
            {
                WriteToStream(stream, data);
                WriteObfuscated(partstream, data, key);
            }
        }

        private static void WriteObfuscated(Stream partstream, MemoryStream data, Guid key)
        {
            byte[] bytes = data.ToArray();
            ReverseXOR32Bits(bytes, key.ToByteArray());
            partstream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// With disposing, closes the package and deletes the temporary file this instance made.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                lock (_pkglock)
                {
                    _package.Close();
                    if (_pkgbuild)
                    {
                        File.Delete(_pkgpath);
                    }
                }
            }
            _disposed = true;
        }

        private void OnXpsPackageChangedEvent(XpsPackageChangedEventArgs e)
        {
            XpsPackageChangedEventHandler handler = XpsPackageChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnXpsPackageNewPageEvent(XpsPackageNewPageEventArgs e)
        {
            XpsPackageNewPageEventHandler handler = XpsPackageNewPageEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnXpsPackageOpenWriterEvent(XpsPackageOpenWriterEventArgs e)
        {
            XpsPackageOpenWriterEventHandler handler = XpsPackageOpenWriterEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnXpsPackageCloseWriterEvent(XpsPackageCloseWriterEventArgs e)
        {
            XpsPackageCloseWriterEventHandler handler = XpsPackageCloseWriterEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The Source attributes of the part's child elements of the given name, resolved against
        /// the part.
        /// </summary>
        private static List<Uri> GetSourceUris(PackagePart part, string elementname)
        {
            List<Uri> ret = new List<Uri>();
            using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                while (reader.Read())
                {
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.LocalName == elementname) && (reader.NamespaceURI == XPS05URI))
                    {
                        string source = reader.GetAttribute(SOURCE);
                        if (source != null)
                        {
                            ret.Add(PackUriHelper.ResolvePartUri(part.Uri, new Uri(source, UriKind.Relative)));
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The target of the part's first relationship of the type, or null.
        /// </summary>
        private static Uri GetRelationshipTarget(PackagePart part, string relationshiptype)
        {
            foreach (PackageRelationship pr in part.GetRelationshipsByType(relationshiptype))
            {
                return PackUriHelper.ResolvePartUri(part.Uri, pr.TargetUri);
            }
            return null;
        }

        /// <summary>
        /// Writes a sequence or document part: a root element holding one child per source URI, in
        /// their order. A child the part already had for a source is kept as it was, with its
        /// attributes and content; children for other sources are left out. The part is created
        /// with the content type when it does not exist yet.
        /// </summary>
        private PackagePart WriteMarkup(Uri uri, string contenttype, string rootname, string childname, IEnumerable<Uri> sources)
        {
            XmlDocument markup = new XmlDocument();
            Dictionary<Uri, XmlElement> children = new Dictionary<Uri, XmlElement>();
            PackagePart part = _package.PartExists(uri) ? _package.GetPart(uri) : null;
            if (part != null)
            {
                using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
                {
                    markup.Load(stream);
                }
                XmlNode node = markup.DocumentElement.FirstChild;
                while (node != null)
                {
                    XmlNode next = node.NextSibling;
                    if ((node.LocalName == childname) && (node.NamespaceURI == XPS05URI))
                    {
                        Uri source = PackUriHelper.ResolvePartUri(uri, new Uri(((XmlElement)node).GetAttribute(SOURCE), UriKind.Relative));
                        if (!children.ContainsKey(source))
                        {
                            children.Add(source, (XmlElement)node);
                        }
                        markup.DocumentElement.RemoveChild(node);
                    }
                    node = next;
                }
            }
            else
            {
                part = _package.CreatePart(uri, contenttype, CompressionOption.Normal);
                markup.AppendChild(markup.CreateElement(rootname, XPS05URI));
            }
            foreach (Uri source in sources)
            {
                XmlElement child;
                if (!children.TryGetValue(source, out child))
                {
                    child = markup.CreateElement(childname, XPS05URI);
                    child.SetAttribute(SOURCE, source.OriginalString);
                }
                markup.DocumentElement.AppendChild(child);
            }
            using (Stream stream = part.GetStream(FileMode.Create, FileAccess.Write))
            {
                markup.Save(stream);
            }
            return part;
        }

        /// <summary>
        /// Makes the relationships of one type from the part (the package itself when part is null)
        /// point at exactly the targets: others of the type are deleted, missing ones created.
        /// </summary>
        private void SetRelationships(PackagePart part, string relationshiptype, IEnumerable<Uri> targets)
        {
            Uri source = (part == null) ? new Uri("/", UriKind.Relative) : part.Uri;
            List<Uri> missing = new List<Uri>(targets);
            List<string> stale = new List<string>();
            foreach (PackageRelationship pr in (part == null) ? _package.GetRelationshipsByType(relationshiptype) : part.GetRelationshipsByType(relationshiptype))
            {
                if (!missing.Remove(PackUriHelper.ResolvePartUri(source, pr.TargetUri)))
                {
                    stale.Add(pr.Id);
                }
            }
            foreach (string id in stale)
            {
                if (part == null)
                {
                    _package.DeleteRelationship(id);
                }
                else
                {
                    part.DeleteRelationship(id);
                }
            }
            foreach (Uri target in missing)
            {
                if (part == null)
                {
                    _package.CreateRelationship(target, TargetMode.Internal, relationshiptype);
                }
                else
                {
                    part.CreateRelationship(target, TargetMode.Internal, relationshiptype);
                }
            }
        }

        private static List<Uri> ToList(Uri uri)
        {
            List<Uri> ret = new List<Uri>();
            if (uri != null)
            {
                ret.Add(uri);
            }
            return ret;
        }
    }
}
