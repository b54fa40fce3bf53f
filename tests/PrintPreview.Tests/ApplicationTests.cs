/*
 * Runs the application's own classes under xUnit: the job list model and resource table check
 * their keys and events, warning settings go through GetXml and Set, once by way of a registry
 * value, and print savings are counted over an XPS job that WriteJob writes to a temporary file.
 * Page warnings are checked in their list, against the blank page tolerance and through the
 * warning navigator. The navigator moves a page editor made by the ShownPage proxy, which only
 * keeps the shown page number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.Win32;
using PageEditorLib;
using WarningNavigation;
using WELTAREL.PreviewDocument;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.PrintPreviewApp.JobListArea;
using WELTAREL.PrintPreviewApp.JobListArea.Model;
using WELTAREL.PrintPreviewApp.Model;
using WELTAREL.PrintPreviewApp.PrintSavings.ViewModel;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.XpsDocument;
using XpsInternal;
using Xunit;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The application's plain logic: job list, resource table, warning settings, print savings
    /// and page warnings with their navigator. The start (EntryPoint, SingleInstanceApplication),
    /// the main window, the controller's commands and the spooler jobs need WPF and Windows, and the job store's units
    /// (IPrintJobUnit names ReachFramework's XpsDocumentWriter, JobRenderSummary holds
    /// PresentationCore's BitmapSource) do not load under Mono: checked by reading only.
    /// </summary>
    public class ApplicationTests
    {
        /// <summary>
        /// A second AddJob with a used ID throws ArgumentException, and removing a job that is gone
        /// throws KeyNotFoundException; neither failed call raises an event.
        /// </summary>
        [Fact]
        public void JobListAddsAndRemovesJobsByID()
        {
            // The view models (JobListViewModel, JobViewModel) hold PresentationCore's
            // BitmapSource, which Mono cannot load: the selection is checked by reading only.
            JobListModel model = new JobListModel();
            List<string> events = new List<string>();
            // Each event is recorded as its sign and job ID, so the last assert checks both the
            // order and the count of events.
            model.JobAdded += (sender, e) => events.Add("+" + e.Job.ID);
            model.JobRemoved += (sender, e) => events.Add("-" + e.Job.ID);
            JobID first = JobID.NewJobID();
            JobID second = JobID.NewJobID();

            model.AddJob(first, null, null);
            model.AddJob(second, null, null);
            Assert.Throws<ArgumentException>(() => model.AddJob(first, null, null));
            Assert.Equal(second, model.GetJob(second).ID);
            model.RemoveJob(first);
            Assert.Throws<KeyNotFoundException>(() => model.RemoveJob(first));
            Assert.Equal(second, Assert.Single(model.JobList).ID);
            // Two additions and one removal: the two throwing calls added nothing to the list.
            Assert.Equal(new[] { "+" + first, "+" + second, "-" + first }, events);
        }

        [Fact]
        public void ResourceTableHoldsOneResourceOfEachTypePerJob()
        {
            JobResourceTable table = new JobResourceTable();
            JobID id = JobID.NewJobID();
            DeviceWarningList warnings = new DeviceWarningList();
            // Both merge infos are stored under the type IJobMergeInfo, so the second replaces the
            // first rather than adding a resource.
            IJobMergeInfo merge = new JobMergeInfo(JobID.NewJobID(), JobID.NewJobID());
            IJobMergeInfo newMerge = new JobMergeInfo(JobID.NewJobID(), JobID.NewJobID());

            // A job's only resource is replaced by a newer one of its type.
            table.Add(id, merge);
            table.Add(id, newMerge);
            IJobMergeInfo stored;
            table.Get(id, out stored);
            Assert.Same(newMerge, stored);

            // A DeviceWarningList is another type, so the job now holds two resources at once.
            table.Add(id, warnings);
            Assert.True(table.Contains(id, typeof(DeviceWarningList)));
            table.Remove(id, typeof(IJobMergeInfo));
            // Assert.Throws passes only for exactly System.Exception, so Get must throw that type,
            // not a subclass, for a type the job no longer holds.
            Assert.Throws<Exception>(() => table.Get(id, out stored));
            // The job leaves the table with its last resource.
            table.Remove(id, typeof(DeviceWarningList));
            Assert.False(table.Contains(id));
        }

        /// <summary>
        /// Every changed setting must come back from the stored XML; the settings left alone are
        /// read back as true.
        /// </summary>
        [Fact]
        public void WarningSettingsComeBackFromTheRegistryValue()
        {
            WarningSettings settings = new WarningSettings();
            settings.DeviceWarnings.IsEnabled = false;
            settings.PageWarnings.IsDetectOverflowPage = false;
            settings.PageWarnings.BlankPageTolerance = 95;
            settings.PageWarnings.SmallTextTolerance = 7;
            // A new GUID names the key, so runs never share or overwrite a key under the current
            // user.
            string keyName = @"Software\PrintPreview.Tests\" + Guid.NewGuid();
            string xml;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
                {
                    key.SetValue("AutomaticMapping", settings.GetXml());
                }
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
                {
                    xml = (string)key.GetValue("AutomaticMapping");
                }
            }
            finally
            {
                // The key tree is deleted even when writing or reading fails, so nothing is left
                // in the registry.
                Registry.CurrentUser.DeleteSubKeyTree(keyName);
            }

            WarningSettings read = new WarningSettings();
            read.Set(xml);
            Assert.False(read.DeviceWarnings.IsEnabled);
            Assert.True(read.PageWarnings.IsEnabled);
            Assert.True(read.PageWarnings.IsDetectBlankPage);
            Assert.False(read.PageWarnings.IsDetectOverflowPage);
            // The tolerances are uint, hence the u suffix on the expected values.
            Assert.Equal(95u, read.PageWarnings.BlankPageTolerance);
            Assert.Equal(7u, read.PageWarnings.SmallTextTolerance);
        }

        /// <summary>
        /// Null, an empty string, cut-off XML and XML with another root element must all leave the
        /// settings as they were.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("<PrintPreviewSerializableWarningSetting><IsEnabledPageWarning>")]
        [InlineData("<Other/>")]
        public void WarningSettingsKeepTheirValuesWhenTheRegistryValueIsNotTheirs(string xml)
        {
            WarningSettings settings = new WarningSettings();
            // A tolerance other than the default makes any reset to defaults show up in the GetXml
            // comparison.
            settings.PageWarnings.BlankPageTolerance = 42;
            string before = settings.GetXml();
            settings.Set(xml);
            Assert.Equal(before, settings.GetXml());
        }

        /// <summary>
        /// Writes an XPS job of the given number of pages, as the spooler gives it.
        /// </summary>
        private static string WriteJob(int pageCount)
        {
            // Namespace of the XPS 2005 schema, set on every written root element.
            const string Xps = "http://schemas.microsoft.com/xps/2005/06";
            // A GUID file name keeps jobs apart; the caller deletes the file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xps");
            // The sources are relative to their part ("/..." would be a file path for Mono's Uri).
            Uri fds = new Uri("/FixedDocumentSequence.fdseq", UriKind.Relative);
            Uri fd = new Uri("/Documents/1/FixedDocument.fdoc", UriKind.Relative);
            using (Package pkg = Package.Open(file, FileMode.Create))
            {
                Action<Uri, string, string> addXml = (uri, contentType, xml) =>
                {
                    using (StreamWriter writer = new StreamWriter(pkg.CreatePart(uri, contentType).GetStream()))
                    {
                        writer.Write(xml);
                    }
                };
                addXml(fds, XpsContentType.FixedDocumentSequence, "<FixedDocumentSequence xmlns=\"" + Xps + "\"><DocumentReference Source=\"Documents/1/FixedDocument.fdoc\"/></FixedDocumentSequence>");
                // The package relationship marks the fixed document sequence as the package's
                // starting part.
                pkg.CreateRelationship(fds, TargetMode.Internal, XpsRelationshipType.FixedDocumentSequence);
                string pages = "";
                // Each page is 816 by 1056 in 1/96 inch, 8.5 by 11 inches; for pageCount 0 the
                // fixed document has no PageContent.
                for (int i = 1; i <= pageCount; i++)
                {
                    Uri fp = new Uri("/Documents/1/Pages/" + i + ".fpage", UriKind.Relative);
                    pages += "<PageContent Source=\"Pages/" + i + ".fpage\"/>";
                    addXml(fp, XpsContentType.FixedPage, "<FixedPage xmlns=\"" + Xps + "\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\"/>");
                }
                addXml(fd, XpsContentType.FixedDocument, "<FixedDocument xmlns=\"" + Xps + "\">" + pages + "</FixedDocument>");
            }
            return file;
        }

        /// <summary>
        /// The rows match savings as (pages - sheets) / pages * 100: 10 pages on 4 sheets give 60,
        /// 3 on 3 give 0, 2 on 3 give -50, and 0 pages give 0 rather than a division by zero.
        /// </summary>
        [Theory]
        [InlineData(10, 4, 60.0)]
        [InlineData(3, 3, 0.0)]
        [InlineData(2, 3, -50.0)]
        [InlineData(0, 0, 0.0)]
        public void PrintSavingsAreThePagesTheSheetsSaveOnceTheDocumentIsComplete(int pages, int sheets, double savings)
        {
            string file = WriteJob(pages);
            XpsPackage package = new XpsPackage(file, false);
            try
            {
                PreviewDocumentModel document = new PreviewDocumentModel();
                // The reader factory wraps the written package, so OriginalPageCount comes from
                // the XPS job and OutputSheetCount from the preview document.
                PrintSavingsViewModel viewModel = new PrintSavingsViewModel(() => new XpsPackageReaderAdapter(package), document.GetReadOnly(), PrintSavingsUpdateMode.UpdateOnReady);
                List<string> changed = new List<string>();
                // Property names are recorded to check which changes were raised while the sheets
                // were added.
                viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
                for (int i = 0; i < sheets; i++)
                {
                    document.AddSheet(new PreviewDocumentSheetModel());
                }
                // As UpdateUI creates it, the figure waits for the complete document.
                Assert.Equal(PrintSavingStatus.NotInitilized, viewModel.Status);
                // Ending the document is what moves the status from NotInitilized to Ready.
                document.NotifyDocumentEnd();

                Assert.Equal(pages, viewModel.OriginalPageCount);
                Assert.Equal(sheets, viewModel.OutputSheetCount);
                // The main window shows the count's text, which changes with the count.
                Assert.Equal(sheets > 0, changed.Contains(nameof(viewModel.OutputSheetCountText)));
                // Compared to 6 decimal places.
                Assert.Equal(savings, viewModel.Savings, 6);
                Assert.Equal(PrintSavingStatus.Ready, viewModel.Status);

                // A view model built over the completed document, as UpdateUI builds it for a job
                // shown again, is ready at once with the same figure.
                PrintSavingsViewModel late = new PrintSavingsViewModel(() => new XpsPackageReaderAdapter(package), document.GetReadOnly(), PrintSavingsUpdateMode.UpdateOnReady);
                Assert.Equal(PrintSavingStatus.Ready, late.Status);
                Assert.Equal(savings, late.Savings, 6);
                // Each view model is disposed before the package it reads from; the package and
                // the file go in the finally block.
                late.Dispose();
                viewModel.Dispose();
            }
            finally
            {
                package.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void PageWarningListKeepsOneWarningOfEachKindPerPage()
        {
            PageWarningList list = new PageWarningList(null);
            List<string> events = new List<string>();
            list.WarningAdded += (sender, e) => events.Add("+" + e.PageNumber);
            list.WarningRemoved += (sender, e) => events.Add("-" + e.PageNumber);

            // Page 2 gets a blank warning, a small text warning, then a second blank warning that
            // replaces the first.
            list.AddBlankWarning(2, 97.5);
            list.AddSmallTextWarning(2, 5);
            list.AddBlankWarning(2, 99.0);
            list.AddOverflowWarning(4, true);
            // Page 2 keeps two warnings; the test expects the replacing blank warning after the
            // small text one.
            Assert.Equal(2, list.PageWarnings[2].Count);
            Assert.IsType<SmallTextPageWarning>(list.PageWarnings[2][0]);
            Assert.IsType<BlankPageWarning>(list.PageWarnings[2][1]);

            // A changed print ticket drops the small text warnings of every page; a page without
            // warnings leaves the list.
            list.PageWarnings[4][0].IsVisited = true;
            list.RemoveSmallTextWarning();
            list.RemoveSmallTextWarning(4);
            list.ResetVisitedFlags();
            Assert.IsType<BlankPageWarning>(Assert.Single(list.PageWarnings[2]));
            Assert.False(list.PageWarnings[4][0].IsVisited);
            // Nine events in this exact order, including those for the replacement and the
            // removals.
            Assert.Equal(new[] { "+2", "-2", "+2", "-2", "+2", "+4", "-2", "-4", "-4" }, events);
        }

        /// <summary>
        /// A warning needs both flags on and a blank rate at or above the tolerance: 90.0 against
        /// 90 warns, 90.9 against 91 does not, and 99.0 does not warn with either flag off.
        /// </summary>
        [Theory]
        [InlineData(true, true, 90u, 90.0, true)]
        [InlineData(true, true, 91u, 90.9, false)]
        [InlineData(false, true, 10u, 99.0, false)]
        [InlineData(true, false, 10u, 99.0, false)]
        public void BlankPageWarnsFromTheToleranceUp(bool enabled, bool detectBlank, uint tolerance, double blankRate, bool warns)
        {
            PageWarningSettings settings = new PageWarningSettings();
            settings.IsEnabled = enabled;
            settings.IsDetectBlankPage = detectBlank;
            settings.BlankPageTolerance = tolerance;
            Assert.Equal(warns, new BlankPageWarning(1, blankRate).IsWarningExist(settings));
        }

        /// <summary>
        /// The page editor as the warning navigator reads it: Ready, and the displayed page.
        /// </summary>
        private class ShownPage : RealProxy
        {
            /// <summary>
            /// Page number the navigator last set, or the starting one.
            /// </summary>
            public int Page;

            /// <summary>
            /// The proxy implements IPageEditor, so its transparent proxy can be cast to that
            /// interface.
            /// </summary>
            public ShownPage() : base(typeof(IPageEditor)) { }

            /// <summary>
            /// Only three members answer; any other call throws NotSupportedException, so the test
            /// fails if the navigator uses more of the editor.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    // Property reads and writes reach Invoke as get_ and set_ method calls.
                    case "get_Status": result = PageEditorStatus.Ready; break;
                    case "get_CurrentDisplayedLogicalPageNumber": result = Page; break;
                    case "set_CurrentDisplayedLogicalPageNumber": Page = (int)call.Args[0]; break;
                    default: throw new NotSupportedException(call.MethodName);
                }
                // The return message carries the result and no out arguments.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// From page 3, with warnings on pages 1, 2 and 6, Next goes to 6, and then there is
        /// nothing after it. Prev goes to 2, then 1, where there is nothing before it.
        /// </summary>
        [Fact]
        public void WarningNavigatorShowsTheNearestPageWithAWarningAndMarksItVisited()
        {
            ShownPage shown = new ShownPage { Page = 3 };
            IPageEditor editor = (IPageEditor)shown.GetTransparentProxy();
            PageWarningAnalyzer analyzer = new PageWarningAnalyzer(() => null, editor, null);
            analyzer.PageWarnings.AddBlankWarning(1, 99.0);
            analyzer.PageWarnings.AddBlankWarning(2, 99.0);
            analyzer.PageWarnings.AddOverflowWarning(6, true);
            // An empty device warning list leaves only the page warnings to navigate.
            using (WarningNavigator navigator = new WarningNavigator(editor, new DeviceWarningList(), analyzer))
            {
                navigator.NextWarningCommand.Execute(null);
                Assert.Equal(6, shown.Page);
                // Showing page 6 marks its only warning visited.
                Assert.True(analyzer.PageWarnings.PageWarnings[6][0].IsVisited);
                Assert.False(navigator.NextWarningCommand.CanExecute(null));

                navigator.PrevWarningCommand.Execute(null);
                Assert.Equal(2, shown.Page);
                navigator.PrevWarningCommand.Execute(null);
                Assert.Equal(1, shown.Page);
                Assert.False(navigator.PrevWarningCommand.CanExecute(null));
                Assert.True(navigator.NextWarningCommand.CanExecute(null));
            }
        }
    }
}
