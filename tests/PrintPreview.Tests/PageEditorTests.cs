using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml;
using PageEditorLib;
using PageEditorPrintSettingLib;
using PageEditorPrintSettingLib.PageLevelPrintSettingHandlers;
using PageEditorViewModels;
using PageEditorViewModelViewLib.LogicalDocumentViewViewModel;
using PageEditorViewModelViewLib.PrintSettingViewModel.PageLevelSetting;
using PrintSettingLibrary;
using PrintTicketLib;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using WELTAREL.XpsDocument;
using XpsInternal;
using Xunit;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The page editor over a job's XPS package, built in each test. Selection (SelectPageRange,
    /// next/previous, add to selection) and the rule that a one-page job offers no delete live in
    /// PageEditorLogicalPageDocumentViewModel, which needs WPF (CompositeCollection,
    /// Application.Current): checked by reading only.
    /// </summary>
    public class PageEditorTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xps");
        private XpsPackage package;
        private readonly List<Uri> pageUris = new List<Uri>();

        public void Dispose()
        {
            if (package != null)
            {
                package.Dispose();
            }
            File.Delete(file);
        }

        private static XmlDocument Ticket(uint nup, bool duplex)
        {
            XmlDocument pt = new XmlDocument();
            string root = ElteVikTicketSchema.PRINTTICKET_VALUE + ":" + ElteVikTicketSchema.PRINTTICKET_NAME;
            pt.LoadXml("<" + root + " xmlns:" + ElteVikTicketSchema.PRINTTICKET_VALUE + "=\"" + ElteVikTicketSchema.FRAMEWORK_URI
                + "\" xmlns:psk=\"" + ElteVikTicketSchema.PUBLIC_KEYWORDS_URI + "\" xmlns:xsi=\"" + ElteVikTicketSchema.SCHEMA_INST_URI
                + "\" xmlns:xsd=\"" + ElteVikTicketSchema.SCHEMA_DEF_URI + "\" xmlns:ns0000=\"" + ElteVikTicketSchema.KEYWORDS_URI + "\" version=\"1\"/>");
            NIn1Data nin1 = new NIn1Data();
            nin1.Enabled = nup > 1;
            nin1.ApplyTo(pt);
            KMPageDuplexData duplexData = new KMPageDuplexData();
            duplexData.Duplex = duplex ? PageDuplexSchema.EDuplexOption.Duplex : PageDuplexSchema.EDuplexOption.Simplex;
            duplexData.ApplyTo(pt);
            return pt;
        }

        private static void AddXml(Package pkg, Uri uri, string contentType, string xml)
        {
            using (StreamWriter writer = new StreamWriter(pkg.CreatePart(uri, contentType).GetStream()))
            {
                writer.Write(xml);
            }
        }

        private static void AddTicket(Package pkg, Uri owner, Uri uri, string pt)
        {
            AddXml(pkg, uri, XpsContentType.PrintTicket, pt);
            pkg.GetPart(owner).CreateRelationship(uri, TargetMode.Internal, XpsRelationshipType.PrintTicket);
        }

        /// <summary>
        /// Writes an XPS job of the given pages, duplex or not by its job ticket, the pages from
        /// simplexFrom on (1-based, 0 for none) with a simplex page ticket (or the pageTicket text
        /// when given), and a second document of secondDocumentPages pages when that is not 0;
        /// gives the page editor over it, created as the controller does.
        /// </summary>
        private PageEditor OpenJob(bool duplex, int pageCount, int simplexFrom = 0, int secondDocumentPages = 0, string pageTicket = null)
        {
            const string Xps = "http://schemas.microsoft.com/xps/2005/06";
            Uri fds = new Uri("/FixedDocumentSequence.fdseq", UriKind.Relative);
            using (Package pkg = Package.Open(file, FileMode.Create))
            {
                string references = "";
                int[] documents = secondDocumentPages > 0 ? new[] { pageCount, secondDocumentPages } : new[] { pageCount };
                for (int d = 1; d <= documents.Length; d++)
                {
                    string pages = "";
                    for (int i = 1; i <= documents[d - 1]; i++)
                    {
                        Uri fp = new Uri("/Documents/" + d + "/Pages/" + i + ".fpage", UriKind.Relative);
                        pageUris.Add(fp);
                        pages += "<PageContent Source=\"Pages/" + i + ".fpage\" Width=\"816\" Height=\"1056\"/>";
                        AddXml(pkg, fp, XpsContentType.FixedPage, "<FixedPage xmlns=\"" + Xps + "\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\"/>");
                        if (simplexFrom > 0 && i >= simplexFrom)
                        {
                            AddTicket(pkg, fp, new Uri("/Documents/" + d + "/Metadata/Page" + i + "_PT.xml", UriKind.Relative), pageTicket ?? Ticket(1, false).OuterXml);
                        }
                    }
                    AddXml(pkg, new Uri("/Documents/" + d + "/FixedDocument.fdoc", UriKind.Relative), XpsContentType.FixedDocument, "<FixedDocument xmlns=\"" + Xps + "\">" + pages + "</FixedDocument>");
                    references += "<DocumentReference Source=\"Documents/" + d + "/FixedDocument.fdoc\"/>";
                }
                AddXml(pkg, fds, XpsContentType.FixedDocumentSequence, "<FixedDocumentSequence xmlns=\"" + Xps + "\">" + references + "</FixedDocumentSequence>");
                pkg.CreateRelationship(fds, TargetMode.Internal, XpsRelationshipType.FixedDocumentSequence);
                AddTicket(pkg, fds, new Uri("/Metadata/Job_PT.xml", UriKind.Relative), Ticket(1, duplex).OuterXml);
            }
            // The job's own reference, as XpsData holds it.
            package = new XpsPackage(file, false);
            package.AddRef();
            // The badged document posts its page notifications to the context it is created on (the
            // UI thread's in the program); xunit's test context would wait for those posts to end.
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                return new PageEditor(() => new XpsPackageReaderAdapter(package), () => new XpsPackageWriter(package));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
            }
        }

        /// <summary>
        /// Repaginates as the job controller does and waits for the editor to be Ready again; with
        /// a spool writer still open, the pagination must go on until the spool is closed.
        /// </summary>
        private static void Repaginate(PageEditor editor, IXpsPackageWriter spool = null)
        {
            using (ManualResetEvent ready = new ManualResetEvent(false))
            {
                EventHandler<StatusChangedEventArgs> onStatusChanged = (sender, e) =>
                {
                    if (e.NewStatus == PageEditorStatus.Ready)
                    {
                        ready.Set();
                    }
                };
                editor.StatusChanged += onStatusChanged;
                editor.Repaginate();
                if (spool != null)
                {
                    Assert.False(ready.WaitOne(500));
                    Assert.Equal(PageEditorStatus.Updating, editor.Status);
                    spool.CloseWriter();
                }
                Assert.True(ready.WaitOne(10000));
                editor.StatusChanged -= onStatusChanged;
            }
        }

        /// <summary>
        /// The sheets as "front/back" per sheet, ";" between sheets: page numbers joined by ",",
        /// "-" for a blank side.
        /// </summary>
        private string Layout(IPageEditorPaginatedDocument document)
        {
            Func<IPageEditorSheetSide, string> side = s => s.IsType(PageEditorDocumentPartType.Blank) ? "-"
                : string.Join(",", s.Pages.Select(p => (pageUris.IndexOf(p.Uri) + 1).ToString()));
            return string.Join(";", document.Sheets.Select(s => side(s.Front) + "/" + side(s.Back)));
        }

        /// <summary>
        /// A command set nothing calls in these tests: the logical page view model only keeps it.
        /// </summary>
        private class Unused<T> : RealProxy
        {
            public Unused() : base(typeof(T)) { }

            public override IMessage Invoke(IMessage msg)
            {
                throw new NotSupportedException();
            }

            public static T Instance
            {
                get { return (T)new Unused<T>().GetTransparentProxy(); }
            }
        }

        [Fact]
        public void RepaginateLaysTheJobsPagesOntoNumberedSheetSides()
        {
            PageEditor editor = OpenJob(true, 3);
            List<PageEditorStatus> statuses = new List<PageEditorStatus>();
            editor.StatusChanged += (sender, e) => statuses.Add(e.NewStatus);
            int finished = 0;
            editor.PaginationFinished += () => finished++;

            Repaginate(editor);

            Assert.Equal(pageUris, editor.BadgedDocument.Pages.Select(p => p.Uri));
            Assert.Equal("1/2;3/-", Layout(editor.PaginatedDocument));
            Assert.Equal(new[] { 1, 2, 3 }, pageUris.Select(uri => editor.PaginatedDocument.GetSheetSideLogicalNumber(uri)));
            Assert.Equal(PageEditorStatus.Ready, Assert.Single(statuses));
            Assert.Equal(1, finished);
        }

        [Fact]
        public void APaginatorRunAgainLaysOutTheSameSheets()
        {
            PageEditor editor = OpenJob(true, 3);
            Repaginate(editor);
            PageEditorPaginator paginator = new PageEditorPaginator(editor.BadgedDocument, new PrintSettingsFactory());
            PageEditorPaginatedDocument document = new PageEditorPaginatedDocument(editor.BadgedDocument);

            paginator.Paginate(ref document, pageUris);
            paginator.Paginate(ref document, pageUris);

            Assert.Equal("1/2;3/-", Layout(document));
            Assert.Equal(new[] { 1, 2, 3 }, pageUris.Select(uri => document.GetSheetSideLogicalNumber(uri)));
        }

        [Fact]
        public void APaginationEndsWhenTheSpoolIsWritten()
        {
            PageEditor editor = OpenJob(false, 2);

            Repaginate(editor, new XpsPackageWriter(package));

            Assert.Equal("1/-;2/-", Layout(editor.PaginatedDocument));
        }

        /// <summary>
        /// A page ticket that is not XML stops the pagination worker with an error; the pagination
        /// ends all the same and the editor is Ready again.
        /// </summary>
        [Fact]
        public void APaginationStoppedByAnErrorEndsAllTheSame()
        {
            PageEditor editor = OpenJob(false, 2, 2, 0, "x");
            int finished = 0;
            editor.PaginationFinished += () => finished++;
            // The worker's completion is posted to the context Repaginate runs on, which must not
            // be the test thread that waits for Ready.
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                Repaginate(editor);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(testContext);
            }

            Assert.Equal(PageEditorStatus.Ready, editor.Status);
            Assert.Equal(1, finished);
        }

        [Fact]
        public void DeleteAndUndeleteMarkThePageInThePackage()
        {
            PageEditor editor = OpenJob(false, 3);
            Repaginate(editor);
            LogicalPageViewModel page2 = new LogicalPageViewModel(editor.BadgedDocument.Pages[1], editor.PaginatedDocument, Unused<IPageEditorLogicalPageDocumentCommands>.Instance);

            page2.Delete();

            Assert.True(package.IsFixedPageDeleted(pageUris[1]));
            IXpsPackageReader reader = new XpsPackageReaderAdapter(package);
            Assert.Equal(new[] { pageUris[0], pageUris[2] }, reader.GetFixedPageUriList(false));
            reader.CloseReader();
            Assert.False(page2.IsDeletable());
            Assert.Equal(new[] { 0, -1, 1 }, Enumerable.Range(0, 3).Select(editor.ConvertLogicalPageIndexToVirtualPipelinePageIndex));
            // Repaginated, the deleted page stays selectable on the side of the page before it.
            Repaginate(editor);
            Assert.Equal("1,2/-;3/-", Layout(editor.PaginatedDocument));
            Assert.Equal(1, page2.LogicalSideNumber);

            page2.Undelete();

            Assert.False(package.IsFixedPageDeleted(pageUris[1]));
            Assert.False(page2.Deleted);
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(editor.ConvertLogicalPageIndexToVirtualPipelinePageIndex));
        }

        /// <summary>
        /// A job of two documents: the editor lists the pages of both, and the spool saved after
        /// a delete keeps the page markup (Width, Height) of the pages left.
        /// </summary>
        [Fact]
        public void EditorListsEveryDocumentAndTheSavedSpoolKeepsThePageMarkup()
        {
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xps");
            PageEditor editor = OpenJob(false, 3, 0, 2);
            Repaginate(editor);
            Assert.Equal(pageUris, editor.BadgedDocument.Pages.Select(p => p.Uri));

            new LogicalPageViewModel(editor.BadgedDocument.Pages[3], editor.PaginatedDocument, Unused<IPageEditorLogicalPageDocumentCommands>.Instance).Delete();
            IXpsPackageReader reader = new XpsPackageReaderAdapter(package);
            reader.SaveTo(saved);
            reader.CloseReader();

            try
            {
                using (Package pkg = Package.Open(saved, FileMode.Open, FileAccess.Read))
                {
                    List<XmlElement> contents = new List<XmlElement>();
                    foreach (string document in new[] { "/Documents/1/FixedDocument.fdoc", "/Documents/2/FixedDocument.fdoc" })
                    {
                        XmlDocument markup = new XmlDocument();
                        markup.Load(pkg.GetPart(new Uri(document, UriKind.Relative)).GetStream());
                        contents.AddRange(markup.DocumentElement.ChildNodes.OfType<XmlElement>());
                    }
                    Assert.Equal(new[] { "Pages/1.fpage", "Pages/2.fpage", "Pages/3.fpage", "Pages/2.fpage" }, contents.Select(c => c.GetAttribute("Source")));
                    Assert.All(contents, c => Assert.Equal("816 1056", c.GetAttribute("Width") + " " + c.GetAttribute("Height")));
                }
            }
            finally
            {
                File.Delete(saved);
            }
        }

        [Theory]
        [InlineData(false, 3, 0, "1/-;2/-;3/-")]
        [InlineData(true, 4, 0, "1/2;3/4")]
        [InlineData(true, 5, 4, "1/2;3/-;4/-;5/-")]
        public void DuplexPutsPagesOnBothSidesUntilItIsSwitchedOff(bool duplex, int pageCount, int simplexFrom, string layout)
        {
            PageEditor editor = OpenJob(duplex, pageCount, simplexFrom);

            Repaginate(editor);

            Assert.Equal(layout, Layout(editor.PaginatedDocument));
        }

        /// <summary>
        /// The classifier the paginator asks for each page's place; the tickets of the job path
        /// lose the N-up feature (its name is hidden, see the README), so N-up is checked here.
        /// </summary>
        [Theory]
        [InlineData(2, false, 3, "NextSheet SameSheetSide NextSheet")]
        [InlineData(2, true, 5, "NextSheet SameSheetSide NextSheetSide SameSheetSide NextSheet")]
        [InlineData(1, true, 3, "NextSheet NextSheetSide NextSheet")]
        public void NupFillsASideBeforeTheNextOne(uint nup, bool duplex, int pageCount, string locations)
        {
            PageEditorPageClassifier classifier = new PageEditorPageClassifier();

            IEnumerable<EPageEditorPageLocation> placed = Enumerable.Range(0, pageCount).Select(i => classifier.GetNextLogicalPageLocation(Ticket(nup, duplex))).ToList();

            Assert.Equal(locations, string.Join(" ", placed));
        }

        [Fact]
        public void SideNumbersAfterADeleteCountOnlyTheRemainingPages()
        {
            PageEditor editor = OpenJob(true, 4);
            Repaginate(editor);
            List<int> sideNumbers = new List<int>();

            editor.GetLogicalSideNumbers(new List<Uri> { pageUris[0], pageUris[2], pageUris[3] }, sideNumbers);

            Assert.Equal(new[] { 1, 2, 3 }, sideNumbers);
            Assert.Equal("1/2;3/4", Layout(editor.PaginatedDocument));
        }

        [Fact]
        public void PageLevelSettingsNeedTheirPageOnASheetSide()
        {
            PageEditor editor = OpenJob(true, 4);
            Repaginate(editor);
            PageEditorSharedDataLib.IPageLevelSettingsContainer settings = editor.BadgedDocument.PageLevelSettings;
            PageEditorSharedDataLib.IKmPrintTicket pt = editor.BadgedDocument.GetPrintTicket();
            Uri notPaginated = new Uri("/Documents/1/Pages/9.fpage", UriKind.Relative);
            foreach (Uri pageUri in new[] { pageUris[2], notPaginated })
            {
                settings.AddPageLevelSettingsOnPageUri(pageUri);
                settings.GetPageLevelSettings(pageUri).Chapter.IsEnabled = true;
            }

            // A chapter starts on its page's sheet side, which a page the pagination did not
            // place lacks.
            Assert.Throws<Exception>(() => pt.GetResultingPrintTicket(editor.PaginatedDocument));
            settings.DeletePageLevelSettings(pageUris[2]);
            Assert.True(settings.GetPageLevelSettings(pageUris[2]).Deleted);
            settings.UndeletePageLevelSettings(pageUris[2]);
            Assert.False(settings.GetPageLevelSettings(pageUris[2]).Deleted);
        }

        /// <summary>
        /// Removing a chapter from a page takes off the pffs only where applying the chapter put
        /// it on, whatever it did on other pages since.
        /// </summary>
        [Fact]
        public void RemovingAChapterTakesOffOnlyThePffsItPutOnThatPage()
        {
            PageEditor editor = OpenJob(true, 2);
            PageEditorSharedDataLib.IKmPrintTicket pt = editor.BadgedDocument.GetPrintTicket();
            // Page 1 has pffs before the chapter comes.
            HashSet<Uri> pffs = new HashSet<Uri> { pageUris[0] };
            ChapterPrintSettingHandler chapter = new ChapterPrintSettingHandler(new PrintSettingId(PrintSettingGroupId.Pagination, ""), PrintTicketLevel.Page,
                (level, ticket, uri) => pffs.Add(uri), (level, ticket, uri) => pffs.Contains(uri), (level, ticket, uri) => pffs.Remove(uri));

            chapter.Apply(PrintTicketLevel.Page, pt, pageUris[0]);
            chapter.Apply(PrintTicketLevel.Page, pt, pageUris[1]);
            chapter.Remove(PrintTicketLevel.Page, pt, pageUris[0]);

            Assert.Contains(pageUris[0], pffs);
            chapter.Remove(PrintTicketLevel.Page, pt, pageUris[1]);
            Assert.DoesNotContain(pageUris[1], pffs);
        }

        private class PrintSide : PrintPreviewPaginatorLib.IPrintSide
        {
            public XmlDocument Settings { get; set; }
        }

        /// <summary>
        /// A side collection that was finished before the paginator is handed it.
        /// </summary>
        private class FinishedPrintSides : PrintPreviewPaginatorLib.IPrintSideCollection
        {
            public XmlDocument Settings { get; set; }
            public System.Collections.ObjectModel.Collection<PrintPreviewPaginatorLib.IPrintSide> Sides { get; } = new System.Collections.ObjectModel.Collection<PrintPreviewPaginatorLib.IPrintSide>();
            public bool Completed { get { return true; } }
            public event PrintPreviewPaginatorLib.NewPrintSideEventDelegate NewPrintSideEvent { add { } remove { } }
            public event PrintPreviewPaginatorLib.PrintSideCollectionCompleteEventDelegate PrintSideCollectionCompleteEvent { add { } remove { } }
        }

        /// <summary>
        /// A finished collection is laid out at once, each simplex side on its own sheet, the
        /// first and last sheets marked as covers.
        /// </summary>
        [Fact]
        public void PreviewPaginatorLaysOutAFinishedCollectionAtOnce()
        {
            FinishedPrintSides sides = new FinishedPrintSides { Settings = Ticket(1, false) };
            sides.Sides.Add(new PrintSide { Settings = sides.Settings });
            sides.Sides.Add(new PrintSide { Settings = sides.Settings });
            PrintPreviewPaginatorLib.PaginatedDocument document = new PrintPreviewPaginatorLib.PaginatedDocument();

            new PrintPreviewPaginatorLib.PrintPreviewPaginator().Paginate(sides, ref document);

            Assert.True(SpinWait.SpinUntil(() => document.Sheets.Count == 2 && document.Sheets[1].Types.Contains(PrintPreviewPaginatorLib.DocumentPartType.Cover), 10000));
            Assert.Contains(PrintPreviewPaginatorLib.DocumentPartType.Cover, document.Sheets[0].Types);
            Assert.Equal(new[] { 0, 1 }, document.Sheets.Select(sheet => sheet.Front.SheetSideIndex));
        }
    }
}
