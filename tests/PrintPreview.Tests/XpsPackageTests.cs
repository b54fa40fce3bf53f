using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;
using WELTAREL.XpsDocument;
using XpsInternal;
using Xunit;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The spooled job's XPS package (005) as the program opens, edits and saves it. Each test
    /// writes its job with System.IO.Packaging: a sequence, documents and pages, each with a ticket
    /// that names its level ("seq", "doc1", "doc1page2"), and one image per document shared by its
    /// pages. The package's temporary copy and temporary streams take their file names from
    /// hidden format strings (StringTable.TempPathFormat, DecodedText14), so every copy gets the
    /// same name: these tests run alone, not beside other tests that open packages.
    /// </summary>
    [Collection(Name)]
    public class XpsPackageTests : IDisposable
    {
        public const string Name = "XpsPackageTests";
        private const string Xps = "http://schemas.microsoft.com/xps/2005/06";
        private const string Psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public XpsPackageTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static Uri PartUri(string path)
        {
            return new Uri(path, UriKind.Relative);
        }

        private static void AddPart(Package pkg, PackagePart owner, string path, string contentType, string relationshipType, string content)
        {
            PackagePart part = pkg.CreatePart(PartUri(path), contentType);
            using (StreamWriter writer = new StreamWriter(part.GetStream()))
            {
                writer.Write(content);
            }
            if (owner != null)
            {
                owner.CreateRelationship(part.Uri, TargetMode.Internal, relationshipType);
            }
        }

        private static void AddTicket(Package pkg, PackagePart owner, string name)
        {
            AddPart(pkg, owner, "/Metadata/" + name + "_PT.xml", XpsContentType.PrintTicket, XpsRelationshipType.PrintTicket,
                "<psf:PrintTicket xmlns:psf=\"" + Psf + "\" version=\"1\"><psf:Feature name=\"Level\"><psf:Option name=\"" + name + "\"/></psf:Feature></psf:PrintTicket>");
        }

        private static string TicketName(XmlDocument pt)
        {
            return ((XmlElement)pt.DocumentElement.FirstChild.FirstChild).GetAttribute("name");
        }

        /// <summary>
        /// Writes a job with one document per entry of pagesPerDocument.
        /// </summary>
        private string WriteJob(string name, params int[] pagesPerDocument)
        {
            string file = Path.Combine(dir, name + ".xps");
            using (Package pkg = Package.Open(file, FileMode.Create))
            {
                string references = "";
                for (int d = 1; d <= pagesPerDocument.Length; d++)
                {
                    string contents = "";
                    for (int p = 1; p <= pagesPerDocument[d - 1]; p++)
                    {
                        string page = "/Documents/" + d + "/Pages/" + p + ".fpage";
                        AddPart(pkg, null, page, XpsContentType.FixedPage, null,
                            "<FixedPage xmlns=\"" + Xps + "\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\"><Path Data=\"M 0,0 L 96,0 96,96 Z\"><Path.Fill><ImageBrush ImageSource=\"../Resources/Image.png\" Viewbox=\"0,0,1,1\" Viewport=\"0,0,96,96\"/></Path.Fill></Path></FixedPage>");
                        PackagePart fp = pkg.GetPart(PartUri(page));
                        if (p == 1)
                        {
                            AddPart(pkg, fp, "/Documents/" + d + "/Resources/Image.png", XpsContentType.Png, XpsRelationshipType.Resource, "png");
                        }
                        else
                        {
                            fp.CreateRelationship(PartUri("/Documents/" + d + "/Resources/Image.png"), TargetMode.Internal, XpsRelationshipType.Resource);
                        }
                        AddTicket(pkg, fp, "doc" + d + "page" + p);
                        contents += "<PageContent Source=\"Pages/" + p + ".fpage\"/>";
                    }
                    string document = "/Documents/" + d + "/FixedDocument.fdoc";
                    AddPart(pkg, null, document, XpsContentType.FixedDocument, null, "<FixedDocument xmlns=\"" + Xps + "\">" + contents + "</FixedDocument>");
                    AddTicket(pkg, pkg.GetPart(PartUri(document)), "doc" + d);
                    references += "<DocumentReference Source=\"" + document + "\"/>";
                }
                AddPart(pkg, null, "/FixedDocumentSequence.fdseq", XpsContentType.FixedDocumentSequence, null,
                    "<FixedDocumentSequence xmlns=\"" + Xps + "\">" + references + "</FixedDocumentSequence>");
                pkg.CreateRelationship(PartUri("/FixedDocumentSequence.fdseq"), TargetMode.Internal, XpsRelationshipType.FixedDocumentSequence);
                AddTicket(pkg, pkg.GetPart(PartUri("/FixedDocumentSequence.fdseq")), "seq");
            }
            return file;
        }

        /// <summary>
        /// Opens the job as the program does and runs the body with the job's reader, which is
        /// closed afterwards even when the body fails.
        /// </summary>
        private static void WithJob(string file, Action<IXpsData, IXpsPackageReader> body)
        {
            using (IXpsData data = new XpsData(file))
            {
                IXpsPackageReader reader = data.GetXpsPackageReader();
                try
                {
                    body(data, reader);
                }
                finally
                {
                    reader.CloseReader();
                }
            }
        }

        /// <summary>
        /// The tickets of the pages a reader lists (deleted pages left out), in order.
        /// </summary>
        private static string[] PageTickets(IXpsPackageReader reader)
        {
            return reader.GetFixedDocumentUriList().SelectMany(d => reader.GetFixedPageUriList(d))
                .Select(p => TicketName(reader.GetFixedPagePrintTicket(p))).ToArray();
        }

        [Fact]
        public void OpenedSpoolListsItsDocumentsPagesAndTheTicketsOfEveryLevel()
        {
            WithJob(WriteJob("job", 2, 1), (data, reader) =>
            {
                Uri[] documents = reader.GetFixedDocumentUriList();

                Assert.Equal("seq", TicketName(reader.GetFixedDocumentSequencePrintTicket()));
                Assert.Equal(new[] { "doc1", "doc2" }, documents.Select(d => TicketName(reader.GetFixedDocumentPrintTicket(d))));
                Assert.Equal(new[] { "doc1page1", "doc1page2", "doc2page1" }, PageTickets(reader));
                Assert.Equal(PartUri("/Documents/1/Pages/2.fpage"), reader.GetFixedPageUri(1));
                Assert.Equal(documents[1], reader.GetFixedDocumentUriOfFixedPage(reader.GetFixedPageUri(2)));
                Assert.Equal(new[] { PartUri("/Documents/1/Resources/Image.png") }, reader.GetFixedPageResourceUriList(reader.GetFixedPageUri(1)));
            });
        }

        [Fact]
        public void SavedSpoolKeepsTheDeletionAndTheUndeletedPage()
        {
            string saved = Path.Combine(dir, "saved.xps");
            WithJob(WriteJob("job", 3), (data, reader) =>
            {
                Uri document = reader.GetFixedDocumentUriList()[0];
                Uri[] pages = reader.GetFixedPageUriList(document);
                IXpsPackageWriter writer = data.GetXpsPackageWriter();
                bool edited = writer.DeletePage(pages[1]) && writer.DeletePage(pages[2]) && writer.UnDeletePage(pages[1]);
                writer.CloseWriter();

                Assert.True(edited);
                Assert.True(reader.IsFixedPageDeleted(pages[2]));
                Assert.Equal(pages.Take(2), reader.GetFixedPageUriList(document));
                Assert.Equal(pages, reader.GetFixedPageUriList(document, true));
                reader.SaveTo(saved);

                // A second save to the same path fails, and the spool stays open for reading.
                Assert.Throws<IOException>(() => reader.SaveTo(saved));
                Assert.Equal(new[] { "doc1page1", "doc1page2" }, PageTickets(reader));
            });

            WithJob(saved, (data, reader) =>
            {
                Assert.Equal(new[] { "doc1page1", "doc1page2" }, PageTickets(reader));
                Assert.Equal("seq", TicketName(reader.GetFixedDocumentSequencePrintTicket()));
            });
        }

        /// <summary>
        /// Purge drops a deleted page's own parts; a resource another page still uses, the tickets
        /// of the kept pages and the relationships stay.
        /// </summary>
        [Fact]
        public void PurgeRemovesOnlyThePartsOfDeletedPages()
        {
            string saved = Path.Combine(dir, "purged.xps");
            WithJob(WriteJob("job", 2), (data, reader) =>
            {
                IXpsPackageWriter writer = data.GetXpsPackageWriter();
                writer.DeletePage(reader.GetFixedPageUri(0));
                writer.Purge();
                writer.CloseWriter();
                reader.SaveTo(saved);
            });

            using (Package pkg = Package.Open(saved, FileMode.Open, FileAccess.Read))
            {
                Assert.False(pkg.PartExists(PartUri("/Documents/1/Pages/1.fpage")));
                Assert.False(pkg.PartExists(PartUri("/Metadata/doc1page1_PT.xml")));
                Assert.True(pkg.PartExists(PartUri("/Documents/1/Resources/Image.png")));
            }
            WithJob(saved, (data, reader) =>
            {
                Assert.Equal(new[] { "doc1page2" }, PageTickets(reader));
                Assert.Equal("doc1", TicketName(reader.GetFixedDocumentPrintTicket(reader.GetFixedDocumentUriList()[0])));
            });
        }

        /// <summary>
        /// A page index counts across the documents, with or without the deleted pages; past the
        /// end it gives null.
        /// </summary>
        [Theory]
        [InlineData(1, false, "doc2page1")]
        [InlineData(1, true, "doc1page2")]
        [InlineData(3, true, "doc2page2")]
        [InlineData(3, false, null)]
        public void PageIndexCountsAcrossDocuments(int index, bool includeDeleted, string expected)
        {
            WithJob(WriteJob("job", 2, 2), (data, reader) =>
            {
                IXpsPackageWriter writer = data.GetXpsPackageWriter();
                writer.DeletePage(reader.GetFixedPageUri(1));
                writer.CloseWriter();

                Uri page = reader.GetFixedPageUri(index, includeDeleted);
                Assert.Equal(expected, page == null ? null : TicketName(reader.GetFixedPagePrintTicket(page)));
            });
        }

        /// <summary>
        /// The first document of a job whose sequence has no ticket is copied into an empty spool:
        /// the spool's sequence gets no ticket, the document keeps its own.
        /// </summary>
        [Fact]
        public void FirstDocumentOfAJobWhoseSequenceHasNoTicketIsCopiedIntoAnEmptySpool()
        {
            string file = WriteJob("job", 1);
            using (Package pkg = Package.Open(file, FileMode.Open))
            {
                PackagePart sequence = pkg.GetPart(PartUri("/FixedDocumentSequence.fdseq"));
                foreach (PackageRelationship ticket in sequence.GetRelationshipsByType(XpsRelationshipType.PrintTicket).ToList())
                {
                    sequence.DeleteRelationship(ticket.Id);
                }
                pkg.DeletePart(PartUri("/Metadata/seq_PT.xml"));
            }
            XpsPackage source = new XpsPackage(file, false);
            XpsPackage target = new XpsPackage();
            // The spool's own reference, as XpsData holds it.
            target.AddRef();
            try
            {
                IXpsPackageReader sourceReader = new XpsPackageReaderAdapter(source);
                IXpsPackageWriter writer = new XpsPackageWriter(target);
                Uri copied = writer.AddXpsPackageFixedDocument(sourceReader, sourceReader.GetFixedDocumentUriList()[0]);
                writer.CloseWriter();
                sourceReader.CloseReader();

                IXpsPackageReader reader = new XpsPackageReaderAdapter(target);
                Assert.Equal(PartUri("/Documents/1/FixedDocument.fdoc"), copied);
                Assert.Equal(new[] { copied }, reader.GetFixedDocumentUriList());
                Assert.Null(reader.GetFixedDocumentSequencePrintTicket());
                Assert.Equal("doc1", TicketName(reader.GetFixedDocumentPrintTicket(copied)));
                reader.CloseReader();
            }
            finally
            {
                // The spool's temporary file must go even when the copy fails: the next spool
                // takes the same name.
                target.Dispose();
                source.Dispose();
            }
        }
    }

    [CollectionDefinition(XpsPackageTests.Name, DisableParallelization = true)]
    public class XpsPackageTestsCollection
    {
    }
}
