/*
 * Tests the finishing simulation end to end. Helpers build print tickets as XML, PrvCst
 * expressions from plain words, device-option zips and a spooled XPS job, all written under a
 * per-instance temporary directory. Simulate opens the job, builds the document models and fixed
 * page queue, then runs each operator from PrvCst's factory in turn, feeding each one the queues
 * the previous one filled. The tests check the resulting preview sheets, settings, warnings and
 * rewritten tickets. PrvCapFactory and LocalizationData are static, so what one test loads stays
 * visible to later ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Ionic.Zip;
using DeviceWarnings;
using FixedPageQueuing;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using WELTAREL.DeviceSimulation;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.PrvCstChecker;
using WELTAREL.PrinterDevice.Document;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreviewApp.Warnings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PrinterLib.DeviceOptions.CenterErase;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.PrinterLib.DeviceOptions.Punch;
using WELTAREL.PrinterLib.DeviceOptions.Staple;
using WELTAREL.PrintTicketLib.Settings;
using WELTAREL.XpsDocument;
using Xunit;
using Props = WELTAREL.PrinterLib.DeviceOptions.Staple.IStapleFormulaProps;
using R = WELTAREL.DeviceSimulation.Properties.Resources;
using S = PrintTicketLib.ElteVikTicketSchema;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The finishing simulation (009): the PrvCst rule engine, the localization data and the
    /// device pipeline, fed with tickets and an XPS job built here and a printer described by
    /// TestPrinter.
    /// </summary>
    public class DeviceSimulationTests : IDisposable
    {
        /// <summary>
        /// A Guid-named folder per instance, so files from separate tests never share a path; every
        /// Zip, WriteJob and localization file lands here and is removed with the whole tree in
        /// Dispose.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public DeviceSimulationTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        #region tickets

        /// <summary>
        /// These prefixes are declared on the ticket root in Ticket and used again in Expression
        /// and in the feature names handed to FeatureValueApplier, so both places must keep the
        /// same strings.
        /// </summary>
        private const string Psk = "psk", Km = "km";

        /// <summary>
        /// Ticket with no raw feature nodes; Ticket() gives the empty ticket WriteJob puts on the
        /// document and on every page.
        /// </summary>
        private static XmlDocument Ticket(params IPrintTicketData[] settings)
        {
            return Ticket("", settings);
        }

        /// <summary>
        /// A ticket with the given feature nodes, to which the settings are then applied.
        /// </summary>
        private static XmlDocument Ticket(string nodes, params IPrintTicketData[] settings)
        {
            // The format puts the print-ticket prefix and element name on the root, binds the psk
            // and km prefixes to their keyword URIs, and inserts nodes verbatim as children before
            // any setting is applied.
            XmlDocument ticket = new XmlDocument();
            ticket.LoadXml(string.Format("<{0}:{1} xmlns:{0}='{2}' xmlns:{3}='{4}' xmlns:{5}='{6}' xmlns:xsi='{7}' xmlns:xsd='{8}' version='1'>{9}</{0}:{1}>",
                S.PRINTTICKET_VALUE, S.PRINTTICKET_NAME, S.FRAMEWORK_URI, Psk, S.MS_KEYWORDS_URI, Km, KMPrintTicketSchema.ADDED_KEYWORDS_URI,
                S.SCHEMA_INST_URI, S.SCHEMA_DEF_URI, nodes));
            // Settings are applied in argument order onto the ticket that already holds nodes.
            foreach (IPrintTicketData data in settings)
            {
                data.ApplyTo(ticket);
            }
            return ticket;
        }

        /// <summary>
        /// Sizes are in microns: 210000 × 297000 is 210 mm × 297 mm, the figures
        /// MediaSizeWidthInMicrons reports in the booklet test.
        /// </summary>
        private static PageMediaSizeData Media(string name, int width, int height)
        {
            return new PageMediaSizeData { Namespace = S.MS_KEYWORDS_URI, PageMediaSize = name, PageMediaSizeWidth = width, PageMediaSizeHeight = height };
        }

        private static PageMediaSizeData A4() { return Media("ISOA4", 210000, 297000); }

        #endregion

        #region PrvCst expressions

        /// <summary>
        /// An expression written with words for its names and operators, each word replaced by
        /// the member that holds it.
        /// </summary>
        private static string Expression(string words)
        {
            // Maps each word to its token. "copies" and "finish" become prefixed feature names,
            // and the operator words become the resource strings the evaluator's patterns expect.
            Dictionary<string, string> names = new Dictionary<string, string>
            {
                { "copies", Psk + ":" + PageCopiesSchema.PAGECOPIES_FEATURE }, { "finish", Km + ":" + JobFinishSchema.JOBFINISH_FEATURE },
                { "(", R.Regex_OpenParenthesis }, { ")", R.Regex_CloseParenthesis }, { "AND", R.Regex_OP_And }, { "OR", R.Regex_OP_Or },
                { "EQ", R.Regex_OP_Equals }, { "NE", R.Regex_OP_NotEquals }, { "LT", R.Regex_OP_LessThan }, { "GT", R.Regex_OP_GreaterThan },
                { "LE", R.Regex_OP_LessThanOrEqual }, { "EL", R.Regex_OP_EqualOrLessThan }, { "GE", R.Regex_OP_GreaterThanOrEqual }, { "EG", R.Regex_OP_EqualOrGreaterThan }
            };
            // Splits on single spaces and passes unknown words through unchanged, so "copies EQ 3"
            // becomes the psk page-copies feature, the equals token and "3". An empty string
            // splits to one empty word and joins back to "".
            return string.Join(" ", words.Split(' ').Select(w => names.ContainsKey(w) ? names[w] : w));
        }

        /// <summary>
        /// A fresh evaluator for each case. The page has 3 copies, Center finish and A4. The second
        /// ticket is A3, so PageSizeEvaluator sees two sizes, and the data expects MixedPaperSize
        /// to be True.
        /// </summary>
        private static ExpressionEvaluator Evaluator()
        {
            // The page's A4 is why "PaperSize EQ ISOA4" holds, and TestPrinter maps ISOA4 to LEF,
            // which is what the FeedDirection cases expect.
            IXpsPrintSettings page = new XpsPrintSettings(Ticket(new PageCopiesData { PageCopies = 3 },
                new JobFinishData { JobFinish = JobFinishSchema.EJobFinishOption.Center }, A4()));
            IXpsPrintSettings other = new XpsPrintSettings(Ticket(Media("ISOA3", 297000, 420000)));
            return new ExpressionEvaluator(page, new PageSizeEvaluator(new Collection<IXpsPrintSettings> { page, other }, new TestPrinter()));
        }

        /// <summary>
        /// Every case compares against 3 copies and Center finish. For example, GT 2 and EG 3 are
        /// true, while EL 2 and GE 4 are false. A quoted value matches the unquoted one. "( false
        /// OR true ) AND true" gives true.
        /// </summary>
        [Theory]
        [InlineData("copies EQ 3", true)]
        [InlineData("copies NE 3", false)]
        [InlineData("copies GT 2", true)]
        [InlineData("copies LT 3", false)]
        [InlineData("copies LE 3", true)]
        [InlineData("copies EL 2", false)]
        [InlineData("copies GE 4", false)]
        [InlineData("copies EG 3", true)]
        [InlineData("finish EQ Center", true)]
        [InlineData("finish EQ \"Center\"", true)]
        [InlineData("finish NE Center", false)]
        [InlineData("finish GT Center", false)]
        [InlineData("copies GT 5 OR finish EQ Center", true)]
        [InlineData("copies GT 5 OR copies EQ 3 AND finish NE Center", false)]
        [InlineData("( copies GT 5 OR copies EQ 3 ) AND finish EQ Center", true)]
        [InlineData("MixedPaperSize EQ True AND PaperSize EQ ISOA4", true)]
        [InlineData("FeedDirection EQ LEF", true)]
        [InlineData("FeedDirection NE LEF", false)]
        public void ConditionsCompareTheTicketsValues(string words, bool expected)
        {
            Assert.Equal(expected, Evaluator().Evaluate(Expression(words)));
        }

        /// <summary>
        /// Unbalanced parentheses, an operator with a missing operand on either side, and an empty
        /// expression must each raise FormatException rather than yield false.
        /// </summary>
        [Theory]
        [InlineData("( copies EQ 3")]
        [InlineData("copies EQ 3 )")]
        [InlineData("AND copies EQ 3")]
        [InlineData("copies EQ 3 OR")]
        [InlineData("")]
        public void MalformedConditionsAreRefused(string words)
        {
            Assert.Throws<FormatException>(() => Evaluator().Evaluate(Expression(words)));
        }

        #endregion

        #region pipeline

        /// <summary>
        /// The XPS 2005/06 namespace, used on FixedPage, FixedDocument and FixedDocumentSequence
        /// markup.
        /// </summary>
        private const string Xps = "http://schemas.microsoft.com/xps/2005/06";
        /// <summary>
        /// The same tray name goes into the printer's Trays, the job ticket's input bin and the
        /// cover and per-page settings, so GetDeviceInputTray can find it.
        /// </summary>
        private const string Tray = "Tray1";

        // The device options of the printer's finishers: an output unit that staples A4 up to 50
        // sheets and a punch kit with two holes on A4 fed long edge first, which refuses labels.
        private static readonly string DeviceOptionsXml =
            "<PrvOption Version='V7' xmlns:psk='" + S.MS_KEYWORDS_URI + "'>" +
            "<PaperDefinitions>" +
            "<PaperSizes><PaperSize id='A4' value='psk:ISOA4' marginDotsLeft='0' marginDotsTop='0' marginDotsRight='0' marginDotsBottom='0'/></PaperSizes>" +
            "<PaperSizeRanges><PaperSizeRange id='Any' minWidth='100000' minHeight='100000' maxWidth='320000' maxHeight='460000'/></PaperSizeRanges>" +
            "<PaperTypes><PaperType id='Plain' value='psk:Plain'/><PaperType id='Label' value='psk:Label'/></PaperTypes>" +
            "</PaperDefinitions>" +
            "<FinisherOption id='FS' DriverID='5' UnitType='OutputUnit'><Staple>" +
            "<OneStaple WireLength='12000'><OneStapleDefinition PaperSize='A4' FeedDirection='Both' Side='FarSide' Type='Parallel' Angle='45'>" +
            Quantity(Props.PropertyNameStaplePositionXBaseOffsetSide, "5000") + Quantity(Props.PropertyNameStaplePositionYOffset, "6000") +
            Quantity(Props.PropertyNameStapleOffsetWireSaddleNoOffset, "4000") +
            "</OneStapleDefinition></OneStaple>" +
            "<StapleLimitations><StapleLimitation MinStapleEdgeLength='0' MaxStapleEdgeLength='500000' ZFold='false'>" +
            "<SheetLimit PaperType='Plain'>50</SheetLimit></StapleLimitation></StapleLimitations>" +
            "</Staple></FinisherOption>" +
            "<FinisherOption id='PK' DriverID='7' UnitType='PunchKit'><Punch>" +
            "<TwoHolePunch><TwoHolePunchDefinition>" +
            Quantity(ConstNames.A, "H") + Quantity(ConstNames.B, "80000") + Quantity(ConstNames.C, "12000") + Quantity(ConstNames.Diameter, "6500") +
            "</TwoHolePunchDefinition><TwoHoleAllowedPaperSizes><AllowedPaperSize PaperSize='A4' FeedDirection='LEF'/></TwoHoleAllowedPaperSizes></TwoHolePunch>" +
            "<Formulas><Formula id='H' value='$(bindingedgelength)/2'/></Formulas>" +
            "<PunchLimitations><PaperTypeLimitations><PaperType>Label</PaperType></PaperTypeLimitations></PunchLimitations>" +
            "</Punch></FinisherOption>" +
            "</PrvOption>";

        /// <summary>
        /// Builds one Quantity element; names come from the library's property constants, values
        /// are microns or a formula id such as H.
        /// </summary>
        private static string Quantity(string name, string value)
        {
            return "<Quantity name='" + name + "'>" + value + "</Quantity>";
        }

        /// <summary>
        /// Writes the XML as the single entry ConstNames.XmlSource in a new zip under dir. It
        /// serves both the device-option reader and PrvCapFactory.
        /// </summary>
        private string Zip(string xml)
        {
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry(ConstNames.XmlSource, xml, Encoding.UTF8);
                zip.Save(path);
            }
            return path;
        }

        /// <summary>
        /// The printer with one tray of plain A4 and the finishers its device options describe.
        /// </summary>
        private TestPrinter Printer(bool staple, bool punch)
        {
            // Options are loaded inside the using block because the reader and its stream are
            // disposed after it.
            PrvOption options;
            using (ICustomizeReader reader = CustomizePackage.GetReader(Zip(DeviceOptionsXml)))
            {
                options = PrvOptionFactory.Load(reader.Stream);
            }
            TestPrinter printer = new TestPrinter();
            // One plain A4 tray fed SEF; the other media fields are left at their defaults.
            printer.Trays[Tray] = new PrinterDeviceTrayInfo(Tray, A4(), new PageMediaTypeData { Namespace = S.MS_KEYWORDS_URI, PageMediaType = "Plain" },
                new JobMediaWeightData(), new JobMediaColorData(), new JobMediaPrePunchedData(),
                new JobFeedDirectionData { JobFeedDirectionMode = JobFeedDirectionSchema.EJobFeedDirectionOption.SEF });
            // Staple info comes from the finisher whose DriverID is 5 (OutputUnit). Without it
            // StapleInfo stays null, which TestPrinter reports as no stapler.
            if (staple)
            {
                printer.StapleInfo = PrinterDeviceStapleInfoFactory.GetStapleInfo(new PrinterDeviceUtility(options, 5, UnitType.OutputUnit, false, "Driver"), JobFinishSchema.EJobFinishOption.Left1Point);
            }
            if (punch)
            {
                // Punch info comes from DriverID 7 (PunchKit); left null otherwise.
                printer.PunchInfo = new PrinterDevicePunchInfoFactory(new PrinterDeviceUtility(options, 7, UnitType.PunchKit, false, "Driver")).GetPunchInfo();
            }
            return printer;
        }

        /// <summary>
        /// The settings every page of a driver's job carries: plain A4 portrait from the tray,
        /// bound on the left, and the job's own settings.
        /// </summary>
        internal static XmlDocument JobTicket(params IPrintTicketData[] settings)
        {
            // Plain matches the PaperType the device options allow for stapling and punching.
            return JobTicket("Plain", settings);
        }

        private static XmlDocument JobTicket(string mediaType, params IPrintTicketData[] settings)
        {
            // The media-type feature is written as raw XML (a psk:PageMediaType feature whose
            // option is the given type) and passed as nodes, not as a setting.
            string media = string.Format("<{0}:{1} name='{2}:{3}'><{0}:{4} name='{2}:{5}'/></{0}:{1}>",
                S.PRINTTICKET_VALUE, S.FEATURE_ELEMENT_NAME, Psk, PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE, S.OPTION_ELEMENT_NAME, mediaType);
            // The fixed A4, portrait, tray and left-binding settings come first and the caller's
            // settings are concatenated after them, so both sets reach the ticket in that order.
            return Ticket(media, new IPrintTicketData[]
            {
                A4(),
                new PageOrientationData { Orientation = PageOrientationDataSchema.EOrientationOption.Portrait },
                new PageInputBinData { PageInputBin = Tray },
                new DocumentBindingEdgeData { BindingEdge = DocumentBindingEdgeSchema.EDocumentBindingOption.Left }
            }.Concat(settings).ToArray());
        }

        /// <summary>
        /// Writes content with a StreamWriter into a new part at a relative path. When owner is
        /// given, a relationship of the given type goes from owner to the part, which is how
        /// tickets attach to pages, documents and the sequence.
        /// </summary>
        private static void AddPart(Package package, PackagePart owner, string path, string contentType, string relationshipType, string content)
        {
            PackagePart part = package.CreatePart(new Uri(path, UriKind.Relative), contentType);
            using (StreamWriter writer = new StreamWriter(part.GetStream()))
            {
                writer.Write(content);
            }
            if (owner != null)
            {
                owner.CreateRelationship(part.Uri, TargetMode.Internal, relationshipType);
            }
        }

        /// <summary>
        /// A spooled job of one document: the job ticket on the sequence, empty tickets on the
        /// document and its pages.
        /// </summary>
        private string WriteJob(int pages, XmlDocument jobTicket)
        {
            // Each job gets a unique file name in dir so earlier packages in the same test are not
            // overwritten.
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xps");
            string empty = Ticket().OuterXml;
            using (Package package = Package.Open(file, FileMode.Create))
            {
                string contents = "";
                // Pages are numbered from 1. Each page part is created before GetPart looks it up
                // to attach its ticket.
                for (int p = 1; p <= pages; p++)
                {
                    string page = "/Documents/1/Pages/" + p + ".fpage";
                    // 793 × 1122 in 1/96 inch is about 210 mm × 297 mm, the A4 size of the ticket.
                    AddPart(package, null, page, XpsContentType.FixedPage, null, "<FixedPage xmlns=\"" + Xps + "\" Width=\"793\" Height=\"1122\" xml:lang=\"en-US\"/>");
                    AddPart(package, package.GetPart(new Uri(page, UriKind.Relative)), "/Metadata/Page" + p + "_PT.xml", XpsContentType.PrintTicket, XpsRelationshipType.PrintTicket, empty);
                    // PageContent sources are relative to the fixed document, so "Pages/2.fpage"
                    // resolves to /Documents/1/Pages/2.fpage.
                    contents += "<PageContent Source=\"Pages/" + p + ".fpage\"/>";
                }
                AddPart(package, null, "/Documents/1/FixedDocument.fdoc", XpsContentType.FixedDocument, null, "<FixedDocument xmlns=\"" + Xps + "\">" + contents + "</FixedDocument>");
                AddPart(package, package.GetPart(new Uri("/Documents/1/FixedDocument.fdoc", UriKind.Relative)), "/Metadata/Document_PT.xml", XpsContentType.PrintTicket, XpsRelationshipType.PrintTicket, empty);
                AddPart(package, null, "/FixedDocumentSequence.fdseq", XpsContentType.FixedDocumentSequence, null,
                    "<FixedDocumentSequence xmlns=\"" + Xps + "\"><DocumentReference Source=\"Documents/1/FixedDocument.fdoc\"/></FixedDocumentSequence>");
                PackagePart sequence = package.GetPart(new Uri("/FixedDocumentSequence.fdseq", UriKind.Relative));
                package.CreateRelationship(sequence.Uri, TargetMode.Internal, XpsRelationshipType.FixedDocumentSequence);
                // Only the sequence carries the real job ticket; document and page tickets stay
                // empty.
                AddPart(package, sequence, "/Metadata/Job_PT.xml", XpsContentType.PrintTicket, XpsRelationshipType.PrintTicket, jobTicket.OuterXml);
            }
            return file;
        }

        /// <summary>
        /// What a simulated job leaves: the preview document, the warnings and the job's tickets.
        /// </summary>
        internal class Simulation
        {
            /// <summary>
            /// Filled at the end of Simulate from the read-only preview.
            /// </summary>
            public IPreviewDocument Preview;
            public DeviceWarningList Warnings = new DeviceWarningList();
            /// <summary>
            /// Stays UNSPECIFIED until either the Shutdown handler sets JOB_CANCELLED or Simulate
            /// ends and sets JOB_FINISHED.
            /// </summary>
            public PrinterDeviceShutdownReason Reason = PrinterDeviceShutdownReason.UNSPECIFIED;
            /// <summary>
            /// Read after every operator has run, so it holds any rewrites the operators made.
            /// </summary>
            public XmlDocument JobTicketAfter;

            /// <summary>
            /// Sheets are indexed from 0.
            /// </summary>
            public ISetting SheetSetting(int sheet, SettingNameEnum name) { return Preview.SheetCollection[sheet].Settings.GetSetting(name); }
            /// <summary>
            /// Page numbers on the side in ascending order; an empty array for a side without
            /// pages, as on the last back side of an odd-page duplex job.
            /// </summary>
            public int[] Pages(IPreviewDocumentSheetSide side) { return side.PageCollection.Keys.Select(p => p.PageEditorPageNum).OrderBy(n => n).ToArray(); }
        }

        /// <summary>
        /// Runs the job through the device pipeline as PrinterDeviceManager builds it: the XPS
        /// document models, the fixed page queue ending with its end marker, then the operators of
        /// PrinterDeviceOperatorFactory in its order, each reading the queues the one before wrote,
        /// and the last queues filled into the preview document. The operators run one after the
        /// other on this thread: run side by side (as PrinterDevicePipelineManager does) their
        /// ticket reads share one temporary file (XpsInternal StringTable.DecodedText14, a hidden
        /// format) and fail at random.
        /// </summary>
        internal Simulation Simulate(TestPrinter printer, int pages, XmlDocument jobTicket, string deviceRotateType = "Type2")
        {
            // Reinitialised on every run because the capability data is static; the default Type2
            // is replaced by Type1 only in the booklet test.
            PrvCapFactory.InitializePrvCapData(Zip("<PrvCap Version='1'><Functions><DeviceRotateType name='" + deviceRotateType + "'/></Functions></PrvCap>"));
            Simulation simulation = new Simulation();
            string file = WriteJob(pages, jobTicket);
            // The spool copy loops for ever while another copy is open (they share one temporary path,
            // XpsInternal StringTable.TempPathFormat), so a copy left open fails the test instead
            // of stopping the run.
            XpsData opened = null;
            // The assignment happens on the worker thread; opened is read only after Join returns
            // true.
            Thread open = new Thread(() => opened = new XpsData(file)) { IsBackground = true };
            open.Start();
            // Thirty seconds; if the open has not finished by then, this assertion fails.
            Assert.True(open.Join(30000));
            using (XpsData data = opened)
            {
                // One reader builds the models and reads the rewritten job ticket. The queue gets
                // the GetXpsPackageReader method itself so it can obtain readers as it needs them.
                IXpsPackageReader reader = data.GetXpsPackageReader();
                XpsFixedPageManager fixedPages = new XpsFixedPageManager(data.GetXpsPackageReader);
                // Started before any page is added.
                fixedPages.Start();
                Uri sequenceUri = reader.GetFixedDocumentSequenceUri();
                IXpsFixedDocumentSequenceModel sequence = new XpsFixedDocumentSequenceModel(reader, sequenceUri);
                IXpsDocumentModel document = new XpsDocumentModel(reader, sequence);
                // Numbers pages from 1 across all documents, the numbers the tests expect back
                // from Pages.
                int pageNum = 1;
                foreach (Uri documentUri in reader.GetFixedDocumentUriList())
                {
                    IXpsFixedDocumentModel documentModel = new XpsFixedDocumentModel(reader, documentUri);
                    sequence.AddFixedDocument(documentUri, documentModel);
                    foreach (Uri pageUri in reader.GetFixedPageUriList(documentUri))
                    {
                        IXpsFixedPageModel page = new XpsFixedPageModel(data.GetXpsPackageReader, sequenceUri, documentUri, pageUri, pageNum++);
                        documentModel.AddFixedPage(pageUri, page);
                        fixedPages.AddFixedPage(page);
                    }
                }
                // Added only after every page of every document.
                fixedPages.AddFixedPage(null);

                PipelineManagerControl control = new PipelineManagerControl();
                // Any operator's shutdown request marks the run cancelled; running then reports
                // CANCELLED to every queue built below.
                control.Shutdown += (sender, e) => simulation.Reason = PrinterDeviceShutdownReason.JOB_CANCELLED;
                // A shutdown request cancels the pipeline, as the manager does: the operators after
                // the one that failed find their queues closed.
                PipelineStatusDelegate running = () => simulation.Reason == PrinterDeviceShutdownReason.JOB_CANCELLED ? PipelineStatusEnum.CANCELLED : PipelineStatusEnum.ONGOING;
                PrinterDeviceOperatorFactory factory = new PrinterDeviceOperatorFactory();
                Queue<IWritableSettings> settings = null;
                Queue<IWritablePreviewDocumentSheet> sheets = null;
                foreach (IPrinterDeviceOperatorInfo info in factory.GetOperatorInfoList())
                {
                    // Fresh output queues for this operator; after StartOperation returns they
                    // become the input of the next one.
                    Queue<IWritableSettings> nextSettings = new Queue<IWritableSettings>();
                    Queue<IWritablePreviewDocumentSheet> nextSheets = new Queue<IWritablePreviewDocumentSheet>();
                    // Both events start unsignalled.
                    IDeviceDocumentConsumer consumer = new DocumentQueueConsumer(nextSettings, new AutoResetEvent(false), nextSheets, new AutoResetEvent(false), running);
                    // SimplexOperator reads the fixed page queue and gets the package writer.
                    // Every later operator reads the settings and sheets the previous one wrote.
                    IPrinterDeviceOperator op = info.OperatorName == PrinterDeviceOperatorEnum.SimplexOperator
                        ? factory.GetOperator(info, fixedPages.Provider, consumer, document, control, printer, simulation.Warnings, data.GetXpsPackageWriter)
                        : factory.GetOperator(info, new PipelineDocumentProvider(settings, new AutoResetEvent(false), sheets, new AutoResetEvent(false), running), consumer, document, control, printer, simulation.Warnings);
                    // Runs to completion before the loop moves on, so the next operator's input
                    // queues are already full when it starts.
                    op.StartOperation();
                    settings = nextSettings;
                    sheets = nextSheets;
                }

                PreviewDocumentModel preview = new PreviewDocumentModel();
                // After the loop these are the last operator's queues. Null entries are skipped,
                // and if several settings remain, the last one assigned is kept.
                foreach (IWritableSettings documentSettings in settings.Where(item => item != null))
                {
                    preview.WritableSettings = documentSettings;
                }
                foreach (IWritablePreviewDocumentSheet sheet in sheets.Where(item => item != null))
                {
                    preview.AddSheet(sheet);
                }
                // Marks the document complete; IsDocumentCompleted checks this.
                preview.NotifyDocumentEnd();
                if (simulation.Reason == PrinterDeviceShutdownReason.UNSPECIFIED)
                {
                    simulation.Reason = PrinterDeviceShutdownReason.JOB_FINISHED;
                }
                simulation.Preview = preview.GetReadOnly();
                simulation.JobTicketAfter = reader.GetFixedDocumentSequencePrintTicket();
                // Reader and page provider are closed before the using block disposes XpsData.
                reader.CloseReader();
                fixedPages.Provider.Dispose();
            }
            return simulation;
        }

        [Fact]
        public void PipelinePunchesTheSheetsOfADuplexJob()
        {
            // Stapler and punch kit are both present; five pages printed duplex with two-hole
            // punching.
            Simulation simulation = Simulate(Printer(true, true), 5, JobTicket(
                new PageDuplexData { PageDuplex = PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge },
                new JobPunchData { JobPunch = JobPunchSchema.EJobPunchOption.Num2 }));

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            Assert.True(simulation.Preview.IsDocumentCompleted);
            // Five pages on both sides of three sheets, one page on each side.
            Assert.Equal(3, simulation.Preview.SheetCollection.Count);
            // The sixth side, the back of the third sheet, holds no page, so it yields an empty
            // array.
            Assert.Equal(new[] { new[] { 1 }, new[] { 2 }, new[] { 3 }, new[] { 4 }, new[] { 5 }, new int[0] },
                simulation.Preview.SheetCollection.SelectMany(sheet => new[] { simulation.Pages(sheet.FrontSide), simulation.Pages(sheet.BackSide) }).ToArray());
            // Two holes on both faces of every sheet, half the binding edge apart.
            Assert.All(simulation.Preview.SheetCollection, sheet =>
            {
                // The front must report an enabled setting with exactly two holes; the back only
                // needs to carry a hole setting.
                PunchedHoleSetting front = (PunchedHoleSetting)sheet.FrontSide.Settings.GetSetting(SettingNameEnum.PunchedHoleSetting);
                Assert.True(front.Enabled);
                Assert.Equal(2, front.PunchedHoleInfoList.Count);
                Assert.NotNull(sheet.BackSide.Settings.GetSetting(SettingNameEnum.PunchedHoleSetting));
            });
            // No warning is expected: the punch kit allows A4 fed LEF, TestPrinter reports LEF for
            // ISOA4, and the media is Plain.
            Assert.Empty(simulation.Warnings.DeviceWarningsCollection);
        }

        [Fact]
        public void PerPageSetPunchesTheSheetsOfItsPages()
        {
            // Per-page set 1 applies two-hole punching to page 2 only; its other fields are empty
            // defaults.
            JobPerPageSetCollectionData perPage = new JobPerPageSetCollectionData();
            perPage.AddToCollection(1, new JobPerPageSetData
            {
                PrintMode = JobPerPageSetSchema.EPrintModeOption.Print, Binding = new DocumentBindingEdgeData(), Tray = new PageInputBinData { PageInputBin = Tray },
                MediaType = new PageMediaTypeData { PageMediaType = "Plain" }, MediaWeight = new JobMediaWeightData(), MediaColor = new JobMediaColorData(),
                MediaPrePunched = new JobMediaPrePunchedData(), MediaTabType = "", Staple = new JobFinishData(),
                Punch = new JobPunchData { JobPunch = JobPunchSchema.EJobPunchOption.Num2 }, PageList = new List<int> { 2 }
            });
            // A printer with a punch kit but no stapler, three pages printed simplex.
            Simulation simulation = Simulate(Printer(false, true), 3, JobTicket(perPage));

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            // A sheet with no hole setting, or a disabled one, maps to false, so only the second
            // sheet may be true.
            Assert.Equal(new[] { false, true, false }, simulation.Preview.SheetCollection.Select(sheet =>
                sheet.FrontSide.Settings.GetSetting(SettingNameEnum.PunchedHoleSetting) is PunchedHoleSetting holes && holes.Enabled).ToArray());
        }

        [Fact]
        public void BlankFrontCoverMarksOnlyTheFirstSheet()
        {
            // A blank front cover from the test tray, three pages printed simplex and no
            // finishers.
            Simulation simulation = Simulate(Printer(false, false), 3, JobTicket(
                new JobFrontCoverData { JobFrontCoverMode = JobCoverSchema.EJobCoverModeOption.Blank, JobFrontCoverTray = Tray }));

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            // The expected array also fixes the sheet count at three, with only the first sheet
            // carrying the blank front cover setting.
            Assert.Equal(new[] { true, false, false }, simulation.Preview.SheetCollection.Select(sheet =>
                sheet.Settings.GetSetting(SettingNameEnum.CoverSetting) is CoverSetting cover && cover.CoverType == CoverTypeEnum.FrontCoverBlank).ToArray());
        }

        [Fact]
        public void BookletJobImposesThePagesInBookletOrderOnFoldedSheets()
        {
            // The only test run with DeviceRotateType Type1.
            Simulation simulation = Simulate(Printer(false, false), 6, JobTicket(
                new PageDuplexData { PageDuplex = PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge },
                new JobLayoutData { JobLayout = JobLayoutSchema.EJobLayoutOption.Booklet4in1 }), "Type1");

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            // Six pages padded to eight make two sheets of A3, each face two pages side by side,
            // the outer sheet first: 8|1, 2|7, then 6|3, 4|5 (8 and 7 are blank padding).
            Assert.Equal(2, simulation.Preview.SheetCollection.Count);
            Assert.Equal(new[] { new[] { 1 }, new[] { 2 }, new[] { 3, 6 }, new[] { 4, 5 } },
                simulation.Preview.SheetCollection.SelectMany(sheet => new[] { simulation.Pages(sheet.FrontSide), simulation.Pages(sheet.BackSide) }).ToArray());
            // The first sheet must be A3 portrait: 297000 × 420000 microns.
            MediaSizeSetting size = (MediaSizeSetting)simulation.SheetSetting(0, SettingNameEnum.MediaSizeSetting);
            Assert.Equal(new[] { 297000, 420000 }, new[] { size.MediaSizeWidthInMicrons, size.MediaSizeHeightInMicrons });
            // The booklet setting sits on the document's settings, not on a sheet.
            Assert.IsType<BookletSetting>(simulation.Preview.Settings.GetSetting(SettingNameEnum.BookletSetting));
        }

        [Fact]
        public void FinishingTheDeviceCantDoIsWarnedAndTheJobStillSimulated()
        {
            // Stapling asked of a printer without a stapler. The warning's texts come from the
            // localization data.
            LocalizationData.Load(R.FieldReferenceNameInfeasibleStapleParametersOneLocationReasonDefault, "no stapler");
            // This printer has only the punch kit, so Left1Point stapling has no stapler behind
            // it.
            Simulation simulation = Simulate(Printer(false, true), 2, JobTicket(
                new JobFinishData { JobFinish = JobFinishSchema.EJobFinishOption.Left1Point }));

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            Assert.Equal(2, simulation.Preview.SheetCollection.Count);
            // Exactly one warning, for staple, with the text registered above.
            IDeviceWarning warning = Assert.Single(simulation.Warnings.DeviceWarningsCollection);
            Assert.Equal(new object[] { EDeviceSimulation.Staple, "no stapler" }, new object[] { warning.Setting, warning.Reason });
            // Passes for a sheet with no staple setting and for one with a disabled setting.
            Assert.All(simulation.Preview.SheetCollection, sheet => Assert.False(
                sheet.FrontSide.Settings.GetSetting(SettingNameEnum.StapleSetting) is StapleSetting staple && staple.Enabled));
        }

        /// <summary>
        /// Folding per page unit asked of a printer without a fold unit (CenterFoldIn goes through
        /// BufferedLimitFoldProcessor, ZigzagIn through FoldingDocumentPipeline): the job still
        /// comes out whole, with a fold warning.
        /// </summary>
        [Theory]
        [InlineData(JobFoldingSchema.EJobFoldingOption.CenterFoldIn)]
        [InlineData(JobFoldingSchema.EJobFoldingOption.ZigzagIn)]
        public void PerPageFoldingWithoutAFoldUnitIsWarnedAndTheJobStillSimulated(JobFoldingSchema.EJobFoldingOption folding)
        {
            // Folding per page unit with SEF feed; Printer(false, false) and TestPrinter's
            // GetDeviceFoldInfo leave the job with no fold unit.
            XmlDocument ticket = JobTicket(new JobFoldingData { JobFolding = folding, JobFoldingType = JobFoldingSchema.EJobFoldingTypeOption.PageUnit },
                new JobFeedDirectionData { JobFeedDirectionMode = JobFeedDirectionSchema.EJobFeedDirectionOption.SEF });

            Simulation simulation = Simulate(Printer(false, false), 2, ticket);

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            Assert.Equal(2, simulation.Preview.SheetCollection.Count);
            // Exactly one warning, and it concerns folding.
            Assert.Equal(EDeviceSimulation.Fold, Assert.Single(simulation.Warnings.DeviceWarningsCollection).Setting);
        }

        [Fact]
        public void PipelineStaplesTheCornerOfTheSet()
        {
            // Stapler only; Left1Point asks for one staple in the corner on the left edge.
            Simulation simulation = Simulate(Printer(true, false), 2, JobTicket(
                new JobFinishData { JobFinish = JobFinishSchema.EJobFinishOption.Left1Point }));

            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            Assert.Empty(simulation.Warnings.DeviceWarningsCollection);
            Assert.Equal(2, simulation.Preview.SheetCollection.Count);
            // One staple on every sheet, parallel to the left binding edge: the wire-saddle offset
            // (4 mm) in from it and ending the Y offset (6 mm) plus the wire (12 mm) down, the back
            // mirroring the front. In pixels at 96 dpi.
            Func<double, double> px = microns => Math.Round(microns * 96 / 25400, 6);
            Assert.All(simulation.Preview.SheetCollection, sheet => Assert.All(new[] { sheet.FrontSide, sheet.BackSide }, side =>
            {
                StapleSetting staple = (StapleSetting)side.Settings.GetSetting(SettingNameEnum.StapleSetting);
                Assert.True(staple.Enabled);
                StapleAreaInfo area = Assert.Single(staple.StapleAreas);
                // The front X is measured from the left edge; the back X is measured from the far
                // edge of the 210000-micron width. Position, width and angle must match on both
                // sides.
                Assert.Equal(new[] { side == sheet.FrontSide ? px(4000) : px(210000 - 4000), px(18000), px(12000), 90 },
                    new[] { Math.Round(area.Position.X, 6), Math.Round(area.Position.Y, 6), Math.Round(area.Width, 6), area.OrientationAngle });
            }));
        }

        [Fact]
        public void PunchingStopsOnMediaThePunchKitRefuses()
        {
            // The text for the invalid-media-type punch reason, compared against the warning
            // below.
            LocalizationData.Load(LocalizationKeyStrings.KeyReasonPunchInvalidMediaType(), "labels can't be punched");
            // Label is the paper type the punch kit's limitations list.
            Simulation simulation = Simulate(Printer(false, true), 3, JobTicket("Label",
                new JobPunchData { JobPunch = JobPunchSchema.EJobPunchOption.Num2 }));

            // No sheet is punched, the job still comes out whole and carries one warning.
            Assert.Equal(PrinterDeviceShutdownReason.JOB_FINISHED, simulation.Reason);
            Assert.Equal(3, simulation.Preview.SheetCollection.Count);
            // Asserts that no hole setting exists at all, which is stricter than checking for a
            // disabled one.
            Assert.All(simulation.Preview.SheetCollection, sheet => Assert.Null(sheet.FrontSide.Settings.GetSetting(SettingNameEnum.PunchedHoleSetting)));
            IDeviceWarning warning = Assert.Single(simulation.Warnings.DeviceWarningsCollection);
            Assert.Equal(new object[] { EDeviceSimulation.Punch, "labels can't be punched" }, new object[] { warning.Setting, warning.Reason });
        }

        /// <summary>
        /// A PrvCst condition as SimplexOperator applies it to a job: evaluated on each page's
        /// settings; when it holds, its action rewrites the job ticket, and a page that already
        /// holds the action's value is left as it is.
        /// </summary>
        [Fact]
        public void MatchingConstraintRewritesTheTicketAndOneThatDoesntChangesNothing()
        {
            // Both names carry the km prefix that Ticket binds.
            string finish = Km + ":" + JobFinishSchema.JOBFINISH_FEATURE, punch = Km + ":" + JobPunchSchema.JOBPUNCH_FEATURE;
            XmlDocument job = Ticket(new JobFinishData { JobFinish = JobFinishSchema.EJobFinishOption.Left1Point });
            // The settings object wraps the same XmlDocument the appliers change, so its Get calls
            // see the rewrites.
            IXpsPrintSettings page = new XpsPrintSettings(job);
            ExpressionEvaluator evaluator = new ExpressionEvaluator(page, new PageSizeEvaluator(new Collection<IXpsPrintSettings> { page }, new TestPrinter()));
            string before = job.OuterXml;

            Assert.False(evaluator.Evaluate(Expression("finish EQ Center")));
            // Evaluating an expression leaves the ticket's XML untouched.
            Assert.Equal(before, job.OuterXml);
            Assert.True(evaluator.Evaluate(Expression("finish EQ Left1Point")));
            // The action's value is not yet present, so the check reports false.
            Assert.False(new PrintTicketValueChecker(finish, Km + ":None", TokenTypes.Operator_Equals, page).CheckPTValue());
            // Sets finish to km:None.
            new FeatureValueApplier(finish, Km + ":None", job).SetPTValue();
            // Adds the punch feature, absent before; page.Get below finds it with the unprefixed
            // value Num2.
            new FeatureValueApplier(punch, "Num2", job).SetPTValue();

            JobFinishData finishAfter;
            JobPunchData punchAfter;
            Assert.True(page.Get(out finishAfter));
            Assert.True(page.Get(out punchAfter));
            Assert.Equal(JobFinishSchema.EJobFinishOption.None, finishAfter.JobFinish);
            Assert.Equal(JobPunchSchema.EJobPunchOption.Num2, punchAfter.JobPunch);
            // After the finish rewrite, the same check reports true.
            Assert.True(new PrintTicketValueChecker(finish, Km + ":None", TokenTypes.Operator_Equals, page).CheckPTValue());
            // A value that names no option leaves the ticket as it is.
            string applied = job.OuterXml;
            new FeatureValueApplier(finish, "Unknown", job).SetPTValue();
            Assert.Equal(applied, job.OuterXml);
        }

        #endregion

        #region localization

        [Fact]
        public void LocalizationIsReadFromItsProtobufFile()
        {
            // Builds the protobuf Ini in memory: two sections, both with a Title key, plus two
            // access-key items in the first section.
            global::PrintPreview.Ini ini = new global::PrintPreview.Ini();
            global::PrintPreview.Section first = new global::PrintPreview.Section { name = "First" };
            // A doubled '&' at the end of an access-key text stays as it is, and the items after
            // it load.
            first.item.Add(new global::PrintPreview.Item { key = LocalizationKeyStrings.AccessKeyPrefix() + "Fold", value = "Fold &&" });
            first.item.Add(new global::PrintPreview.Item { key = "Title", value = "Preview" });
            first.item.Add(new global::PrintPreview.Item { key = LocalizationKeyStrings.AccessKeyPrefix() + "Open", value = "&Open" });
            global::PrintPreview.Section second = new global::PrintPreview.Section { name = "Second" };
            second.item.Add(new global::PrintPreview.Item { key = "Title", value = "Print preview" });
            ini.section.Add(first);
            ini.section.Add(second);
            string file = Path.Combine(dir, "localization.bin");
            using (FileStream stream = File.Create(file))
            {
                // Serialized with protobuf-net in the layout InitializeLocalizationData reads.
                ProtoBuf.Serializer.Serialize(stream, ini);
            }

            LocalizationData.InitializeLocalizationData(file);
            // This file was never created in the fresh directory; the assertions below expect the
            // data already loaded to survive this call.
            LocalizationData.InitializeLocalizationData(Path.Combine(dir, "missing.bin"));

            // Sections are merged, a later key replacing an earlier one; access keys get the
            // target marker.
            Assert.Equal("Print preview", LocalizationData.Query("Title"));
            Assert.Equal(FoldProcessing.StringTable.ό() + "Open", LocalizationData.Query(LocalizationKeyStrings.AccessKeyPrefix() + "Open"));
            Assert.Equal("Fold &&", LocalizationData.Query(LocalizationKeyStrings.AccessKeyPrefix() + "Fold"));
            // An unknown key yields an empty string, not null.
            Assert.Equal("", LocalizationData.Query("Unknown"));
        }

        #endregion
    }

    /// <summary>
    /// The printer the tests simulate: A4 fed long edge first, other sizes short edge first; finishers
    /// are added by the pipeline tests.
    /// </summary>
    internal class TestPrinter : IPrinterDeviceInfo
    {
        /// <summary>
        /// Null fields mean the printer lacks that unit; Printer fills them when asked.
        /// </summary>
        public IPrinterDeviceStapleInfo StapleInfo;
        public IPrinterDevicePunchInfo PunchInfo;
        public Dictionary<string, IPrinterDeviceTrayInfo> Trays = new Dictionary<string, IPrinterDeviceTrayInfo>();

        /// <summary>
        /// No half-to-full paper size mapping is known.
        /// </summary>
        public PrinterDevicePaperSizeInfo GetEquivalentFullPaperSize(string halfPaperSizeNamespaceUri, string halfPaperSizeName) { return null; }
        /// <summary>
        /// A null name is looked up as "" because Dictionary rejects null keys; unknown names yield
        /// null.
        /// </summary>
        public IPrinterDeviceTrayInfo GetDeviceInputTray(string deviceTrayName) { IPrinterDeviceTrayInfo tray; Trays.TryGetValue(deviceTrayName ?? "", out tray); return tray; }
        /// <summary>
        /// Paper-insertion trays share the input tray table.
        /// </summary>
        public IPrinterDeviceTrayInfo GetDevicePITray(string devicePITrayName) { return GetDeviceInputTray(devicePITrayName); }
        /// <summary>
        /// Ignores mode and finish option, returning whatever StapleInfo holds and never reporting
        /// a default.
        /// </summary>
        public IPrinterDeviceStapleInfo GetDeviceStapleInfo(EStapleMode stapleMode, JobFinishSchema.EJobFinishOption jobFinish, out bool isDefault) { isDefault = false; return StapleInfo; }
        /// <summary>
        /// Never has a fold unit; the per-page folding test relies on this.
        /// </summary>
        public IPrinterDeviceFoldInfo GetDeviceFoldInfo(EFoldMode foldMode, out bool isDefault) { isDefault = false; return null; }
        public IPrinterDeviceCenterEraseInfo GetDeviceCenterEraseInfo() { return null; }
        /// <summary>
        /// Ignores fold mode and returns PunchInfo as set.
        /// </summary>
        public IPrinterDevicePunchInfo GetDevicePunchInfo(EFoldMode foldMode, out bool isDefault) { isDefault = false; return PunchInfo; }

        public JobFeedDirectionSchema.EJobFeedDirectionOption GetFeedDirectionFromMediaSize(string mediaSizeNamespace, string mediaSizeName)
        {
            return mediaSizeName == "ISOA4" ? JobFeedDirectionSchema.EJobFeedDirectionOption.LEF : JobFeedDirectionSchema.EJobFeedDirectionOption.SEF;
        }

        /// <summary>
        /// No paper sizes are advertised.
        /// </summary>
        public PaperSize[] GetSupportedPaperSizes() { return new PaperSize[0]; }
        /// <summary>
        /// A default PaperSize for any name.
        /// </summary>
        public PaperSize GetPaperSizeInfo(string paperSizeNamespace, string paperSizeName) { return new PaperSize(); }
    }
}
