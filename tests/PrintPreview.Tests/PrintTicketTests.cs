/*
 * Tests of print ticket handling: page-range parsing, merging tickets by scope, and writing and
 * reading single settings through XpsPrintSettings and the IPrintTicketData classes. Each test
 * builds its ticket as XML text with small helpers that nest Feature, Option, ParameterInit,
 * Property, ScoredProperty and Value elements under one root that declares every namespace prefix.
 * Many tests then apply, merge or read the same ticket and compare several results at once as
 * object arrays, so one assertion covers a whole group of settings. Every test makes its own
 * XmlDocument, so no state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using WELTAREL.PrintTicketLib.Settings;
using Xunit;
using PageDuplexSchema = PrintTicketLib.Device.PrintTicketSchema.PageDuplexSchema;
using S = PrintTicketLib.ElteVikTicketSchema;
using Table = PrintTicketHandlers.StringTable;

namespace PrintPreview.Tests
{
    /// <summary>
    /// Only the prefixes are fixed here; namespace URIs and feature and option names come from the
    /// schema constants, so the tests follow whatever spelling those constants hold.
    /// </summary>
    public class PrintTicketTests
    {
        // Prefixes chosen by the tests; the namespaces and names come from the schema classes.
        private const string Psk = "psk", Km = "km", Dm = "dm";
        /// <summary>
        /// Taken from a schema constant rather than chosen: it is the element prefix {0} of the
        /// root and of every element El and Value write, and TicketWithPrefix binds it to
        /// S.FRAMEWORK_URI.
        /// </summary>
        private static readonly string Psf = S.PRINTTICKET_VALUE;

        /// <summary>
        /// Builds a root named S.PRINTTICKET_NAME with the framework, Psk, vendor, Dm, xsi and xsd
        /// namespaces declared, and places the node strings inside it in the order given; with no
        /// nodes it yields an empty ticket, which the merge tests use as one side.
        /// </summary>
        private static XmlDocument TicketWithPrefix(string kmPrefix, params string[] nodes)
        {
            XmlDocument ticket = new XmlDocument();
            // The vendor URI KMPrintTicketSchema.ADDED_KEYWORDS_URI is bound to kmPrefix instead
            // of Km, so a test can write the same names under another prefix; xsi must be declared
            // because Value writes an xsi-prefixed attribute, and LoadXml rejects an undeclared
            // attribute prefix.
            ticket.LoadXml(string.Format("<{0}:{1} xmlns:{0}='{2}' xmlns:{3}='{4}' xmlns:{5}='{6}' xmlns:{7}='{8}' xmlns:xsi='{9}' xmlns:xsd='{10}'>{11}</{0}:{1}>",
                Psf, S.PRINTTICKET_NAME, S.FRAMEWORK_URI, Psk, S.MS_KEYWORDS_URI, kmPrefix, KMPrintTicketSchema.ADDED_KEYWORDS_URI,
                Dm, S.KEYWORDS_URI, S.SCHEMA_INST_URI, S.SCHEMA_DEF_URI, string.Concat(nodes)));
            return ticket;
        }

        /// <summary>
        /// The usual ticket, with the vendor namespace under Km.
        /// </summary>
        private static XmlDocument Ticket(params string[] nodes) { return TicketWithPrefix(Km, nodes); }
        /// <summary>
        /// Qualified name as it appears in name attributes, e.g. Q("psk", "X") gives "psk:X".
        /// </summary>
        private static string Q(string prefix, string name) { return prefix + ":" + name; }
        /// <summary>
        /// Every element gets the Psf prefix and a single-quoted name attribute, so nesting El
        /// calls builds the tree as text.
        /// </summary>
        private static string El(string element, string name, string inner) { return string.Format("<{0}:{1} name='{2}'>{3}</{0}:{1}>", Psf, element, name, inner); }
        /// <summary>
        /// A Feature holding exactly one Option; inner goes inside the Option, which is where a
        /// media size's ScoredProperty children belong.
        /// </summary>
        private static string Feature(string name, string option, string inner = "") { return El(S.FEATURE_ELEMENT_NAME, name, El(S.OPTION_ELEMENT_NAME, option, inner)); }
        /// <summary>
        /// A Value typed by an xsi attribute whose value is xsd plus the given type; the value is
        /// turned into text by string.Format with the current culture.
        /// </summary>
        private static string Value(string type, object value) { return string.Format("<{0}:{1} xsi:{2}='xsd:{3}'>{4}</{0}:{1}>", Psf, S.VALUE_ELEMENT_NAME, S.SCHEMA_TYPE, type, value); }
        private static string ParamInit(string name, int value) { return El(S.PARAM_INIT_ELEMENT_NAME, name, Value(S.SCHEMA_INTEGER, value)); }
        private static string Property(string name, string value) { return El(S.PROPERTY_ELEMENT_NAME, name, Value(S.SCHEMA_STRING, value)); }
        private static string Scored(string name, string inner) { return El(S.SCORED_PROP_ELEMENT_NAME, name, inner); }
        /// <summary>
        /// Counts elements anywhere in the ticket whose name attribute equals name exactly, so a
        /// name only matches under the prefix it was written with.
        /// </summary>
        private static int Count(XmlDocument ticket, string name) { return ticket.SelectNodes("//*[@name='" + name + "']").Count; }

        /// <summary>
        /// Range(3, 5) gives 3, then the text Table.т() returns, then 5.
        /// </summary>
        private static string Range(int start, int end)
        {
            return start + Table.т() + end;
        }

        [Fact]
        public void PageRangeListsSinglePagesAndRangesInOrder()
        {
            // Single page 1, the range 3 to 5 and single page 8, joined with Table.pe(); the range
            // expands in place, giving 1, 3, 4, 5, 8.
            int[] pages = NumberRangeParser.GetNumberListFromRange("1" + Table.pe() + Range(3, 5) + Table.pe() + "8");

            Assert.Equal(new[] { 1, 3, 4, 5, 8 }, pages);
        }

        // ',' stands for the item separator and '-' for the range separator.
        [Theory]
        [InlineData("")]
        [InlineData("1,,2")]
        [InlineData("5-3")]
        [InlineData("2-4,3")]
        [InlineData("0")]
        [InlineData("1-a")]
        public void BadPageRangesAreRefused(string range)
        {
            // Maps the readable inline data onto the real characters: "5-3" becomes 5, Table.т(),
            // 3, and "" stays empty. The rows cover an empty text, an empty item, a descending
            // range, a page repeated inside an earlier range, page 0 and a non-numeric end.
            string text = range.Replace(",", Table.pe()).Replace("-", Table.т());

            // Every row must throw FormatException rather than return a partial list.
            Assert.Throws<FormatException>(() => NumberRangeParser.GetNumberListFromRange(text));
        }

        [Fact]
        public void MergeAfterPrintPreferencesKeepsListedFinishingNodesAndTheUserSettings()
        {
            // Both tickets bind Psk to the same URI, so this ParameterInit name matches across the
            // two tickets.
            string copies = Q(Psk, PageCopiesSchema.PAGECOPIES_FEATURE);
            XmlDocument finishing = Ticket(ParamInit(copies, 3),
                Feature(Q(Km, JobPunchSchema.JOBPUNCH_FEATURE), Q(Km, JobPunchSchema.JOBPUNCH_OPTIONS[(int)JobPunchSchema.EJobPunchOption.Num4])));
            // The user ticket binds the vendor namespace to another prefix.
            XmlDocument user = TicketWithPrefix("u", ParamInit(copies, 1),
                Feature(Q("u", JobFinishSchema.JOBFINISH_FEATURE), Q("u", JobFinishSchema.JOBFINISH_OPTIONS[(int)JobFinishSchema.EJobFinishOption.Right1Point])),
                Property(Q(Psk, JobNameSchema.JOBNAME_FEATURE), "report"));

            // No feature names are listed, only the page copies parameter, so of the finishing
            // ticket only copies 3 is expected to reach the minimal ticket; the punch Num4 feature
            // is dropped, which is why punch reads as None below.
            XmlDocument minimal = PTHandler.CreateMinimumFeatureAndParamInitPrintTicket(finishing, new string[0], new[] { PageCopiesSchema.PAGECOPIES_FEATURE });
            // The user ticket comes first and the minimal one second; the expected copies of 3
            // show that the second ticket's ParameterInit wins over the user's 1, while the user's
            // finishing, written under prefix u, is still read through its namespace.
            XmlDocument merged = PTHandler.MergeAndValidatePrintTicket(user, minimal, EPrintTicketScope.DocumentScope);

            XpsPrintSettings settings = new XpsPrintSettings(merged);
            PageCopiesData pageCopies;
            JobFinishData finish;
            JobPunchData punch;
            JobNameData jobName;
            // The non-short-circuiting & makes every Get run, so each out variable is definitely
            // assigned before the value asserts even if an earlier Get returned false; && would
            // not compile here.
            Assert.True(settings.Get(out pageCopies) & settings.Get(out finish) & settings.Get(out punch) & settings.Get(out jobName));
            Assert.Equal(3, pageCopies.PageCopies);
            Assert.Equal(JobFinishSchema.EJobFinishOption.Right1Point, finish.JobFinish);
            Assert.Equal(JobPunchSchema.EJobPunchOption.None, punch.JobPunch);
            Assert.Equal("report", jobName.JobName);
        }

        [Theory]
        [InlineData(EPrintTicketScope.JobScope, 1, 1, 1)]
        [InlineData(EPrintTicketScope.DocumentScope, 0, 1, 1)]
        [InlineData(EPrintTicketScope.PageScope, 0, 0, 1)]
        public void MergeKeepsOnlyTheDeltaFeaturesOfItsScope(EPrintTicketScope scope, int job, int document, int page)
        {
            // One feature per scope. The InlineData rows expect the Dm cover feature at job scope
            // only, collate at job and document scope, and output colour at every scope.
            string jobFeature = Q(Dm, KMCoverPageSchema.FRONT_COVER_FEATURE);
            string documentFeature = Q(Psk, DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE);
            string pageFeature = Q(Psk, PageOutputColorSchema.PAGEOUTPUTCOLOR_FEATURE);
            XmlDocument delta = Ticket(Feature(jobFeature, Q(Dm, KMCoverPageSchema.COVER_PAGE_OPTIONS[1])),
                Feature(documentFeature, Q(Psk, DocumentCollateSchema.DOCUMENTCOLLATE_OPTIONS[1])),
                Feature(pageFeature, Q(Psk, PageOutputColorSchema.PAGEOUTPUTCOLOR_OPTIONS[1])));

            // An empty base ticket, so each count is 1 if that delta feature passed the scope
            // filter and 0 if not; PageScope, for example, keeps only the colour feature: 0, 0, 1.
            XmlDocument merged = PTHandler.MergeAndValidatePrintTicket(Ticket(), delta, scope);

            Assert.Equal(new[] { job, document, page }, new[] { Count(merged, jobFeature), Count(merged, documentFeature), Count(merged, pageFeature) });
        }

        [Fact]
        public void DeviceSimulationReadsTheJobSettingsFromTheTicket()
        {
            // Options are picked from the schema arrays by enum index, so the expected values are
            // exactly the strings written.
            string tray = KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2];
            string mediaSize = PerPageDataSchema.TAB_PAPER_SIZE_OPTIONS[(int)PerPageDataSchema.ETabPaperSizeOption.FBA4Tab];
            // One ticket carrying every job setting the device simulation reads: finishing, punch,
            // folding with its type and page count, duplex, a tab media size with explicit width
            // and height, tab media type, booklet layout and both covers.
            XmlDocument ticket = Ticket(
                Feature(Q(Km, JobFinishSchema.JOBFINISH_FEATURE), Q(Km, JobFinishSchema.JOBFINISH_OPTIONS[(int)JobFinishSchema.EJobFinishOption.Center])),
                Feature(Q(Km, JobPunchSchema.JOBPUNCH_FEATURE), Q(Km, JobPunchSchema.JOBPUNCH_OPTIONS[(int)JobPunchSchema.EJobPunchOption.Num3])),
                Feature(Q(Km, JobFoldingSchema.JOBFOLDING_FEATURE), Q(Km, JobFoldingSchema.JOBFOLDING_OPTIONS[(int)JobFoldingSchema.EJobFoldingOption.ZFold])),
                Feature(Q(Km, JobFoldingSchema.JOBFOLDINGTYPE_FEATURE), Q(Km, JobFoldingSchema.JOBFOLDINGTYPE_OPTIONS[(int)JobFoldingSchema.EJobFoldingTypeOption.OnePage])),
                ParamInit(Q(Km, JobFoldingSchema.JOBFOLDINGPAGES_PARAMINIT), 4),
                Feature(Q(Km, PageDuplexSchema.PAGEDUPLEX_FEATURE), Q(Km, PageDuplexSchema.PAGEDUPLEX_OPTIONS[(int)PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge])),
                Feature(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE), Q(Psk, mediaSize),
                    Scored(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PROPERTY), Value(S.SCHEMA_INTEGER, 223000)) +
                    Scored(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZEHEIGHT_PROPERTY), Value(S.SCHEMA_INTEGER, 297000))),
                Feature(Q(Psk, PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE), Q(Psk, Globals.MT_STR_TAB)),
                Feature(Q(Km, JobLayoutSchema.JOBLAYOUT_FEATURE), Q(Km, JobLayoutSchema.JOBLAYOUT_OPTIONS[(int)JobLayoutSchema.EJobLayoutOption.Booklet4in1])),
                Feature(Q(Km, JobCoverSchema.JOBFRONTCOVERMODE_FEATURE), Q(Km, JobCoverSchema.JOBFRONTCOVERMODE_OPTIONS[(int)JobCoverSchema.EJobCoverModeOption.Print])),
                Feature(Q(Km, JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE), Q(Km, tray)),
                Feature(Q(Km, JobCoverSchema.JOBBACKCOVERMODE_FEATURE), Q(Km, JobCoverSchema.JOBBACKCOVERMODE_OPTIONS[(int)JobCoverSchema.EJobCoverModeOption.Blank])));
            // A ticket of the spooler does not declare the devmode namespace.
            ticket.DocumentElement.RemoveAttribute("xmlns:" + Dm);

            // The options sit under Km and Psk, which stay declared, so the removed Dm declaration
            // must not stop any of these reads.
            XpsPrintSettings settings = new XpsPrintSettings(ticket);
            JobFinishData finish; JobPunchData punch; JobFoldingData folding; PageDuplexData duplex; PageMediaSizeData size;
            PageMediaTypeData type; JobLayoutData layout; JobFrontCoverData front; JobBackCoverData back;
            Assert.True(settings.Get(out finish) & settings.Get(out punch) & settings.Get(out folding) & settings.Get(out duplex) & settings.Get(out size)
                & settings.Get(out type) & settings.Get(out layout) & settings.Get(out front) & settings.Get(out back));

            Assert.Equal(JobFinishSchema.EJobFinishOption.Center, finish.JobFinish);
            Assert.Equal(JobPunchSchema.EJobPunchOption.Num3, punch.JobPunch);
            // JobFoldingPages is compared as 4UL because object arrays compare boxed values with
            // Equals, and a boxed int 4 does not equal a boxed ulong 4.
            Assert.Equal(new object[] { JobFoldingSchema.EJobFoldingOption.ZFold, JobFoldingSchema.EJobFoldingTypeOption.OnePage, 4UL },
                new object[] { folding.JobFolding, folding.JobFoldingType, folding.JobFoldingPages });
            Assert.Equal(PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge, duplex.PageDuplex);
            // Width and height read back unscaled as 223000 and 297000; IsTabPaperSize is true
            // because the option comes from the tab paper size options.
            Assert.Equal(new object[] { mediaSize, 223000, 297000, true }, new object[] { size.PageMediaSize, size.PageMediaSizeWidth, size.PageMediaSizeHeight, size.IsTabPaperSize });
            Assert.True(type.IsPageMediaTypeTab);
            Assert.Equal(JobLayoutSchema.EJobLayoutOption.Booklet4in1, layout.JobLayout);
            Assert.Equal(new object[] { JobCoverSchema.EJobCoverModeOption.Print, tray, JobCoverSchema.EJobCoverModeOption.Blank },
                new object[] { front.JobFrontCoverMode, front.JobFrontCoverTray, back.JobBackCoverMode });
        }

        // The index margins, gap and text position are checked in the ticket's units before they
        // are scaled; an index out of range is not taken.
        [Theory]
        [InlineData(5, 1)]
        [InlineData(60, 0)]
        public void PerPageIndexIsTakenOnlyWithinItsRange(int upperMargin, int indexCount)
        {
            // Appending the first per-page index suffix to a feature name gives that index's
            // feature, e.g. its tab paper size feature.
            string index = PerPageDataSchema.PER_PAGE_SET_INDEX_COUNT[0], tabSize = PerPageDataSchema.TAB_PAPER_SIZE_FEATURE + index;
            // Wraps a scored property in a Dm feature whose option is the first tab paper size
            // option.
            Func<string, string, string> scored = (name, value) => Feature(Q(Dm, name), Q(Dm, PerPageDataSchema.TAB_PAPER_SIZE_OPTIONS[0]), value);
            // The PerPageSet option nests the tab count and tab paper size features of the index;
            // the index's upper margin property carries upperMargin in ticket units, and its tab
            // paper size gets a QName value.
            XmlDocument ticket = Ticket(
                El(S.FEATURE_ELEMENT_NAME, Q(Dm, PerPageDataSchema.PER_PAGE_SET_FEATURE), El(S.OPTION_ELEMENT_NAME, Q(Dm, PerPageDataSchema.PER_PAGE_SET_OPTIONS[1]), "")
                    + Feature(Q(Dm, PerPageDataSchema.TAB_COUNT_FEATURE + index), Q(Dm, PerPageDataSchema.TAB_COUNT_OPTIONS[0]))
                    + Feature(Q(Dm, tabSize), Q(Dm, PerPageDataSchema.TAB_PAPER_SIZE_OPTIONS[0]))),
                scored(PerPageDataSchema.PER_PAGE_SET_SUBFEATURE_PROPS[0] + index, Scored(Q(Dm, PerPageDataSchema.REF_PROPERTY), Value(S.SCHEMA_INTEGER, upperMargin))),
                scored(tabSize, Scored(Q(Dm, PerPageDataSchema.TAB_PAPER_SIZE_PROPS[7]), Value("QName", Q(Psf, "ISOA4")))));

            PerPageData perPage = new PerPageData();
            // RetrieveFrom takes the index only when its margin lies within range: per the rows, 5
            // is taken and 60 is not.
            perPage.RetrieveFrom(ticket);

            Assert.Equal(indexCount, perPage.IndexData.Count);
            // The stored margin is the ticket value times 100, so 5 reads back as 500.
            Assert.All(perPage.IndexData, data => Assert.Equal(upperMargin * 100, data.UpperMargin));
        }

        // The base query builder's namespace queries, over a capabilities document; the keyword
        // is given as an XPath string.
        [Fact]
        public void NamespaceQueriesSelectTheNodesWhoseNamesStartWithTheKeyword()
        {
            XmlDocument capabilities = new XmlDocument();
            // Two features, two ParameterInits and two properties split between p and q; those
            // prefixes appear only inside attribute values, so they need no declaration.
            capabilities.LoadXml("<scp:PrintDeviceCapabilities xmlns:scp='" + S.FRAMEWORK_URI + "'><scp:Feature name='p:A'><scp:Property name='p:B'/></scp:Feature>"
                + "<scp:Feature name='q:C'><scp:Property name='q:D'/></scp:Feature><scp:ParameterInit name='p:E'/><scp:ParameterInit name='q:F'/></scp:PrintDeviceCapabilities>");
            // SelectNodes resolves every prefix in the built query through this manager, which
            // binds scp to the framework URI the document uses.
            XmlNamespaceManager manager = new XmlNamespaceManager(capabilities.NameTable);
            manager.AddNamespace("scp", S.FRAMEWORK_URI);
            // One builder is reused for all three queries; select clears it before each so no
            // query carries over the previous one.
            PTQueryBuilder builder = new PTQueryBuilder(Psf);
            // Adds one namespace query with the keyword written as the XPath literal 'p:', builds
            // it and returns the matched names in document order, joined by spaces.
            Func<Action<string>, string> select = add =>
            {
                string query;
                builder.Clear();
                add("'p:'");
                builder.GetQuery(out query);
                return string.Join(" ", capabilities.SelectNodes(query, manager).Cast<XmlElement>().Select(node => node.GetAttribute("name")));
            };

            // Expected: feature p:A, ParameterInit p:E, and property p:B nested inside p:A; every
            // q node is left out.
            Assert.Equal(new[] { "p:A", "p:E", "p:B" }, new[] { select(builder.AddFeaturesOfNamespace), select(builder.AddParamInitsOfNamespace), select(builder.AddPropertiesOfNamespace) });
        }

        [Fact]
        public void CustomMediaSizeIsReadThroughItsParameterReferences()
        {
            // These names are used twice: as the ParameterRef targets inside the scored properties
            // and as the names of the ParameterInits that hold the values.
            string width = Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PARAMREF), height = Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZHEIGHT_PARAMREF);
            // Placeholders: element prefix, ParameterRef element name, referenced name.
            string paramRef = "<{0}:{1} name='{2}'/>";
            XmlDocument ticket = Ticket(
                Feature(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE), Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZE_CUSTOMMEDIASIZE),
                    Scored(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PROPERTY), string.Format(paramRef, Psf, S.PARAM_REF_ELEMENT_NAME, width)) +
                    Scored(Q(Psk, PageMediaSizeSchema.PAGEMEDIASIZEHEIGHT_PROPERTY), string.Format(paramRef, Psf, S.PARAM_REF_ELEMENT_NAME, height))),
                ParamInit(width, 100000), ParamInit(height, 150000));

            PageMediaSizeData size = new PageMediaSizeData();
            // RetrieveFrom follows each ParameterRef to the ParameterInit of the same name, giving
            // width 100000 and height 150000; the custom media size option is what sets
            // IsCustomSize.
            size.RetrieveFrom(ticket);

            Assert.Equal(new object[] { true, 100000, 150000 }, new object[] { size.IsCustomSize, size.PageMediaSizeWidth, size.PageMediaSizeHeight });
        }

        // The program merges each page's tickets before it reads them (PageWarningAnalyzer), and the
        // merge keeps two parts of a name, so a name written with a second prefix is lost there.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SettingsWrittenToATicketAreReadBackAfterTheMerge(bool customSize)
        {
            string tray = KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2];
            // A named A4 size under the keyword namespace; in the custom row GetCustomSize returns
            // a 100000 by 150000 size, which must read back as custom.
            PageMediaSizeData size = new PageMediaSizeData { Namespace = S.MS_KEYWORDS_URI, PageMediaSize = "ISOA4", PageMediaSizeWidth = 210000, PageMediaSizeHeight = 297000 };
            size = customSize ? size.GetCustomSize(100000, 150000) : size;
            SybeTecData paper = new SybeTecData();
            paper.inputPage = new SybeTecProp { bstrName = SybeTecSchema.TAB_PAGESIZE_OPTIONS[0], bstrDevName = "ISOA4", pageWidth = 2100 };
            // Output and half page get the input page's values, so halfPage.pageWidth is expected
            // to read back as 2100 as well.
            paper.outputPage = paper.halfPage = paper.inputPage;
            // Bind-shift mode, unit and same length come from the driver; the handler only reads them.
            XmlDocument ticket = Ticket(Feature(Q(Dm, KMBindShiftSchema.BIND_SHIFT_MODE), Q(Dm, KMBindShiftSchema.BIND_SHIFT_MODE_OPTIONS[1])),
                Feature(Q(Dm, KMBindShiftSchema.BIND_SHIFT_UNIT), Q(Dm, KMBindShiftSchema.BIND_SHIFT_UNIT_OPTIONS[1])),
                Feature(Q(Dm, KMBindShiftSchema.BIND_SHIFT_SAME_LENGTH), Q(Dm, KMBindShiftSchema.BIND_SHIFT_SAME_LENGTH_OPTIONS[1])));
            // All settings are applied to the same ticket in turn; the bind shift data sets only
            // its option and lengths, and its mode, unit and same-length are read from the three
            // Dm features already present.
            IPrintTicketData[] written =
            {
                size, new PageResolutionData { PageResolutionX = 600, PageResolutionY = 1200 }, new PageOutputBinData { Namespace = S.MS_KEYWORDS_URI, PageOutputBin = tray },
                new JobTonerSaveData { JobTonerSave = JobTonerSaveSchema.EJobTonerSaveOption.Type2 },
                new JobOHPData { OHPInterleave = JobOHPSchema.EJobOHPInterleaveOption.Print, OHPInterleaveTray = tray },
                new JobChapterData { ChapterMode = JobChapterSchema.EJobChapterOption.On, ChapterPageList = new List<int> { 3, 7 } },
                new KMPrintQualityResolutionData { qualityResolution = KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_1200 },
                new KMBindShiftData { Option = KMBindShiftSchema.EBindShiftOption.On, LengthFront = 5, LenghtBack = 7 }, paper
            };
            foreach (IPrintTicketData data in written)
            {
                // ApplyTo writes into the ticket passed; nothing is merged at this point.
                data.ApplyTo(ticket);
            }

            // Merging with an empty ticket at page scope, as the program does before reading;
            // every written value must survive it.
            XmlDocument merged = PTHandler.MergeAndValidatePrintTicket(ticket, Ticket(), EPrintTicketScope.PageScope);

            PageMediaSizeData s = new PageMediaSizeData(); PageResolutionData r = new PageResolutionData(); PageOutputBinData bin = new PageOutputBinData();
            JobTonerSaveData toner = new JobTonerSaveData(); JobOHPData ohp = new JobOHPData(); JobChapterData chapter = new JobChapterData();
            KMPrintQualityResolutionData quality = new KMPrintQualityResolutionData(); KMBindShiftData shift = new KMBindShiftData(); SybeTecData p = new SybeTecData();
            // Each value is read into a fresh instance, so nothing from the written objects can
            // leak into the results.
            foreach (IPrintTicketData data in new IPrintTicketData[] { s, r, bin, toner, ohp, chapter, quality, shift, p })
            {
                data.RetrieveFrom(merged);
            }
            // The bind shift string lists option, mode, unit, same-length and both lengths; the
            // chapter pages join to "3 7".
            Assert.Equal(new object[] { size.PageMediaSize, size.PageMediaSizeWidth, size.PageMediaSizeHeight, customSize, 600, 1200, tray,
                JobTonerSaveSchema.EJobTonerSaveOption.Type2, JobOHPSchema.EJobOHPInterleaveOption.Print, tray, JobChapterSchema.EJobChapterOption.On, "3 7",
                KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_1200, "On Parallel Inch On 5 7", paper.inputPage.bstrName, 2100, 2100 },
                new object[] { s.PageMediaSize, s.PageMediaSizeWidth, s.PageMediaSizeHeight, s.IsCustomSize, r.PageResolutionX, r.PageResolutionY, bin.PageOutputBin,
                toner.JobTonerSave, ohp.OHPInterleave, ohp.OHPInterleaveTray, chapter.ChapterMode, string.Join(" ", chapter.ChapterPageList),
                quality.qualityResolution, string.Join(" ", shift.Option, shift.Mode, shift.Unit, shift.SameLengthMode, shift.LengthFront, shift.LenghtBack), p.inputPage.bstrName, p.inputPage.pageWidth, p.halfPage.pageWidth });
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void MediaTypeWithoutPrePunchedIsWritten(string prePunched)
        {
            XmlDocument ticket = Ticket();

            // A null or empty PrePunched must not stop the tab media type from being written.
            new PageMediaTypeData { Namespace = S.MS_KEYWORDS_URI, PageMediaType = Globals.MT_STR_TAB, PrePunched = prePunched }.ApplyTo(ticket);

            PageMediaTypeData read = new PageMediaTypeData();
            read.RetrieveFrom(ticket);
            Assert.True(read.IsPageMediaTypeTab);
        }

        // A vendor-prefixed option is read back with the namespace its prefix declares.
        [Fact]
        public void VendorPrefixedOutputBinIsReadWithItsNamespace()
        {
            string tray = KMCoverPageSchema.COVER_PAGE_TRAY_OPTIONS[(int)KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2];
            // The option carries the Km prefix while the feature carries Psk.
            XmlDocument ticket = Ticket(Feature(Q(Psk, PageOutputBinSchema.PAGEOUPUTBIN_FEATURE), Q(Km, tray)));

            PageOutputBinData bin = new PageOutputBinData();
            bin.RetrieveFrom(ticket);
            // The namespace read is the vendor URI that Km is bound to in the ticket, not the
            // feature's Psk namespace.
            Assert.Equal(new[] { KMPrintTicketSchema.ADDED_KEYWORDS_URI, tray }, new[] { bin.Namespace, bin.PageOutputBin });
        }

        [Fact]
        public void ChapterPagesAreReadBack()
        {
            XmlDocument ticket = Ticket();
            // Written to an empty ticket, so ApplyTo must create the feature and its page list
            // itself.
            new ChapterData { ChapterOption = KMChapterSchema.EChapterOption.ON, ChapterPages = new List<int> { 2, 5 } }.ApplyTo(ticket);

            ChapterData read = new ChapterData();
            read.RetrieveFrom(ticket);
            // The page list is joined with spaces so list order and content compare as one string.
            Assert.Equal(new object[] { KMChapterSchema.EChapterOption.ON, "2 5" }, new object[] { read.ChapterOption, string.Join(" ", read.ChapterPages) });
        }

        [Theory]
        [InlineData(null)]
        [InlineData("unknown")]
        public void MissingFeatureOrUnknownOptionReadsAsNoFinishing(string option)
        {
            // null leaves the feature out entirely; "unknown" writes an option that is not among
            // the finishing options.
            XmlDocument ticket = option == null ? Ticket() : Ticket(Feature(Q(Km, JobFinishSchema.JOBFINISH_FEATURE), Q(Km, option)));
            JobFinishData finish;

            // Get still succeeds in both cases; the finishing falls back to None instead of
            // failing.
            Assert.True(new XpsPrintSettings(ticket).Get(out finish));
            Assert.Equal(JobFinishSchema.EJobFinishOption.None, finish.JobFinish);
        }

        [Fact]
        public void PrintingSwitchesThePreviewOffInTheTicket()
        {
            string feature = Q(Dm, PrintPreviewSchema.PRINT_PREVIEW_FEATURE);
            // The ticket starts with the preview switched on.
            XmlDocument ticket = Ticket(Feature(feature, Q(Dm, PrintPreviewSchema.PRINT_PREVIEW_OPTIONS[(int)PrintPreviewSchema.EPrintPreviewOption.ON])));

            new PrintPreviewData { Enabled = false }.ApplyTo(ticket);

            // Starting the reader at true shows that false was really read from the ticket.
            PrintPreviewData read = new PrintPreviewData { Enabled = true };
            read.RetrieveFrom(ticket);
            Assert.False(read.Enabled);
            // ApplyTo replaced the existing option instead of adding a second feature.
            Assert.Equal(1, Count(ticket, feature));
            read.RemoveFrom(ticket);
            Assert.Equal(0, Count(ticket, feature));
        }

        [Fact]
        public void WrittenSettingsReadBackAndRemovedOnesFallBackToTheirDefaults()
        {
            XmlDocument ticket = Ticket();
            KMCoverPageData cover = new KMCoverPageData();
            // Front cover set to blank on tray 2; the expected results read it back as blank with
            // that tray and the back cover not enabled.
            cover.SetFrontCoverBlank(KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2);
            KMPropertyData property = new KMBackCoverPropertyData { PropertyValue = Table.NotOverwritePropertyValuePmSetting() };
            IPrintTicketData[] written =
            {
                new JobFinishData { JobFinish = JobFinishSchema.EJobFinishOption.Any2Point },
                new PageDuplexData { PageDuplex = PageDuplexSchema.EPageDuplexOption.TwoSidedShortEdge },
                new DocumentBindingEdgeData { BindingEdge = DocumentBindingEdgeSchema.EDocumentBindingOption.Right },
                new JobFoldingData { JobFolding = JobFoldingSchema.EJobFoldingOption.ZFold, JobFoldingType = JobFoldingSchema.EJobFoldingTypeOption.OnePage, JobFoldingPages = 4 },
                new PageForceFrontSideData { PageForceFrontSide = PageForceFrontSideSchema.EPageForceFrontSideOption.ForceFrontSide },
                cover, property,
                // A booklet's binding and border are written with the N-up feature.
                new NIn1Data { Enabled = true, Type = NIn1DataSchema.ENIn1TypeOption.Booklet,
                    BookletBindingType = NIn1DataSchema.ENIn1BookletBindingTypeOption.NIn1BookletBindingTypeRight, BookletBorderEnabled = true }
            };
            // Every setting goes into one ticket in turn; the reads below must each find their own
            // nodes among the others.
            foreach (IPrintTicketData data in written)
            {
                data.ApplyTo(ticket);
            }

            JobFinishData finish = new JobFinishData(); PageDuplexData duplex = new PageDuplexData(); DocumentBindingEdgeData binding = new DocumentBindingEdgeData();
            PageForceFrontSideData frontSide = new PageForceFrontSideData(); KMCoverPageData coverRead = new KMCoverPageData(); KMPropertyData propertyRead = new KMBackCoverPropertyData();
            NIn1Data nUp = new NIn1Data(); JobFoldingData folding = new JobFoldingData();
            // Refills the same instances from the ticket on each call and returns the values in
            // the order of the expected array.
            Func<object[]> read = () =>
            {
                foreach (IPrintTicketData data in new IPrintTicketData[] { finish, duplex, binding, frontSide, coverRead, propertyRead, nUp, folding })
                {
                    data.RetrieveFrom(ticket);
                }
                return new object[] { finish.JobFinish, duplex.PageDuplex, binding.BindingEdge, frontSide.PageForceFrontSide,
                    coverRead.IsFrontCoverBlank(), coverRead.GetFrontCoverTray(), coverRead.IsBackCoverEnabled(), propertyRead.IsDriver(),
                    nUp.BookletBindingType, nUp.BookletBorderEnabled, folding.JobFolding, folding.JobFoldingType, folding.JobFoldingPages };
            };

            Assert.Equal(new object[] { JobFinishSchema.EJobFinishOption.Any2Point, PageDuplexSchema.EPageDuplexOption.TwoSidedShortEdge,
                DocumentBindingEdgeSchema.EDocumentBindingOption.Right, PageForceFrontSideSchema.EPageForceFrontSideOption.ForceFrontSide,
                true, KMCoverPageSchema.ECoverPageTrayOption.CoverPageTray2, false, false,
                NIn1DataSchema.ENIn1BookletBindingTypeOption.NIn1BookletBindingTypeRight, true,
                JobFoldingSchema.EJobFoldingOption.ZFold, JobFoldingSchema.EJobFoldingTypeOption.OnePage, 4UL }, read());

            // Each RemoveFrom must remove everything its ApplyTo added, including the N-up feature
            // carrying the booklet binding and border.
            foreach (IPrintTicketData data in written)
            {
                data.RemoveFrom(ticket);
            }
            // No child node left under the root proves nothing was written that RemoveFrom misses.
            Assert.Equal(0, ticket.DocumentElement.ChildNodes.Count);
        }
    }
}
