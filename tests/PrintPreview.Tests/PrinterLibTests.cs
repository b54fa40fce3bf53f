/*
 * Tests the printer library against XML that is packed into temporary zip files and read back
 * through CustomizePackage readers. The capability, constraint and version factories are
 * initialized from such packages and then queried, and the test also checks which bad packages
 * leave earlier data in place. A fixed device options document describes a staple unit, a punch
 * kit and a folding unit; PrinterDeviceUtility picks a section by driver ID and unit type, and the
 * staple, punch and fold info objects built on it evaluate the formula quantities against paper
 * sizes. The last tests cover the media size table and ExpressionEvaluatorLite directly, including
 * its precedence and its handling of failing input.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.PrinterLib.DeviceOptions.Punch;
using WELTAREL.PrinterLib.DeviceOptions.Staple;
using WELTAREL.PrinterLib.Utilities;
using Xunit;
using MediaSizeTable = WELTAREL.PrinterLib.MediaSizeTable;
using Names = DevModeStructs.ElementNames;
using Fold3 = WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions;
using Props = WELTAREL.PrinterLib.DeviceOptions.Staple.IStapleFormulaProps;

namespace PrintPreview.Tests
{
    public class PrinterLibTests
    {
        /// <summary>
        /// Namespace bound to the psk prefix in the XML; paper size and media type data use it as
        /// their Namespace so that lookups against the loaded definitions match.
        /// </summary>
        private const string Psk = "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";

        // A device options file: one output unit that staples (one staple on A4, two staples
        // through formulas), one punch kit (two holes, a formula and a prohibited paper type) and
        // one folding unit (letter fold on A4 with its limitations).
        private static readonly string DeviceOptionsXml =
            "<PrvOption Version='V7' xmlns:psk='" + Psk + "'>" +
            "<PaperDefinitions>" +
            "<PaperSizes><PaperSize id='A4' value='psk:ISOA4' marginDotsLeft='0' marginDotsTop='0' marginDotsRight='0' marginDotsBottom='0'/></PaperSizes>" +
            "<PaperSizeRanges><PaperSizeRange id='Any' minWidth='100000' minHeight='100000' maxWidth='320000' maxHeight='460000'/></PaperSizeRanges>" +
            "<PaperTypes><PaperType id='Plain' value='psk:Plain'/><PaperType id='Label' value='psk:Label'/></PaperTypes>" +
            "</PaperDefinitions>" +
            "<FinisherOption id='FS' DriverID='5' UnitType='OutputUnit'><Staple>" +
            "<OneStaple WireLength='12'><OneStapleDefinition PaperSize='A4' FeedDirection='SEF' Side='FarSide' Type='Diagonal' Angle='45'>" +
            Quantity(Props.PropertyNameStaplePositionXBaseOffsetSide, "5000", 1) +
            Quantity(Props.PropertyNameStaplePositionYOffset, "6000", 0) +
            Quantity(Props.PropertyNameStapleOffsetWireSaddleNoOffset, "0", 0) +
            "</OneStapleDefinition></OneStaple>" +
            "<TwoStaple WireLength='10'><TwoStapleDefinition PaperSize='A4' FeedDirection='Both'>" +
            Quantity(Props.PropertyNameStaplePositionX1Base, "F1", 2) +
            Quantity(Props.PropertyNameStaplePositionX2Base, "$(bindingedgelength)-$(" + Names.PositionA() + ")", 0) +
            Quantity(Props.PropertyNameStaplePositionYBase, "3000", 0) +
            "</TwoStapleDefinition><Formulas><Formula id='F1' value='$(bindingedgelength)/4'/></Formulas></TwoStaple>" +
            "<StapleLimitations><StapleLimitation MinStapleEdgeLength='0' MaxStapleEdgeLength='500000' ZFold='false'>" +
            "<SheetLimit PaperType='Plain'>50</SheetLimit></StapleLimitation></StapleLimitations>" +
            "</Staple></FinisherOption>" +
            "<FinisherOption id='PK' DriverID='7' UnitType='PunchKit'><Punch>" +
            "<TwoHolePunch><TwoHolePunchDefinition>" +
            Quantity(ConstNames.A, "H", 0) + Quantity(ConstNames.B, "80000", 1) +
            Quantity(ConstNames.C, "12000", 0) + Quantity(ConstNames.Diameter, "6500", 0) +
            "</TwoHolePunchDefinition><TwoHoleAllowedPaperSizes><AllowedPaperSize PaperSize='A4' FeedDirection='LEF'/></TwoHoleAllowedPaperSizes></TwoHolePunch>" +
            "<Formulas><Formula id='H' value='$(bindingedgelength)/2'/></Formulas>" +
            "<PunchLimitations><PaperTypeLimitations><PaperType>Label</PaperType></PaperTypeLimitations></PunchLimitations>" +
            "</Punch></FinisherOption>" +
            "<FinisherOption id='FD' DriverID='3' UnitType='ZFoldUnit'><Fold><ThreeFold>" +
            "<ThreeFoldDefinition PaperSize='A4' FeedDirection='SEF'>" +
            Quantity(Fold3.XSize_0_Fold, "$(longedgelength)/3", 2) + Quantity(Fold3.XSize_1_Fold, "$(longedgelength)*2/3", 0) +
            Quantity(Fold3.XSize_2_Fold, "$(longedgelength)", 0) + Quantity(Fold3.XAlignment, "3", 0) +
            "</ThreeFoldDefinition><FoldLimitations><SheetLimitations><SheetLimit PaperType='Plain'>5</SheetLimit></SheetLimitations>" +
            "<PaperTypeLimitations><PaperType>Label</PaperType></PaperTypeLimitations></FoldLimitations>" +
            "</ThreeFold></Fold></FinisherOption>" +
            "<PaperFeedDirections><PaperFeedDirection PaperSize='A4' FeedDirection='LEF'/></PaperFeedDirections>" +
            "</PrvOption>";

        /// <summary>
        /// Writes one Quantity element with the value as its text; a tolerance of zero or less
        /// drops the Tolerance attribute, so Quantity("N", "80000", 1) gives &lt;Quantity name='N'
        /// Tolerance='1'&gt;80000&lt;/Quantity&gt;, and a tolerance of 0 gives the same element
        /// without the attribute.
        /// </summary>
        private static string Quantity(string name, string value, int tolerance)
        {
            return "<Quantity name='" + name + "'" + (tolerance > 0 ? " Tolerance='" + tolerance + "'" : "") + ">" + value + "</Quantity>";
        }

        /// <summary>
        /// Each call writes a new zip, named by a GUID in "N" form, under the temp folder, with one
        /// UTF-8 entry, and returns its path; because every name is new, packages built by
        /// different tests never overwrite each other.
        /// </summary>
        private static string Package(string entryName, string xml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry(entryName, xml, Encoding.UTF8);
                zip.Save(path);
            }
            return path;
        }

        /// <summary>
        /// A null argument loads the shared document. The entry is named ConstNames.XmlSource
        /// because only that entry is exposed as the reader's Stream, and Load runs inside the
        /// using block, so the whole stream is read before the reader is disposed.
        /// </summary>
        private static PrvOption LoadDeviceOptions(string xml = null)
        {
            using (ICustomizeReader reader = CustomizePackage.GetReader(Package(ConstNames.XmlSource, xml ?? DeviceOptionsXml)))
            {
                return PrvOptionFactory.Load(reader.Stream);
            }
        }

        /// <summary>
        /// A4 in microns, 210 mm by 297 mm, named in the same namespace as the psk values in the
        /// device options.
        /// </summary>
        private static PageMediaSizeData A4()
        {
            return new PageMediaSizeData { Namespace = Psk, PageMediaSize = "ISOA4", PageMediaSizeWidth = 210000, PageMediaSizeHeight = 297000 };
        }

        /// <summary>
        /// The factories keep what they load, and their Get methods return it afterwards, so each
        /// successful Initialize call decides what later Get calls see.
        /// </summary>
        [Fact]
        public void StartLoadsCapabilityConstraintAndVersionPackages()
        {
            PrvCapFactory.InitializePrvCapData(Package(ConstNames.XmlSource,
                "<PrvCap Version='C1'><Functions><DeviceRotateType name='Type2'/></Functions><Settings>" +
                "<PrinterModel name='POD'/><Rasterizer name='OSRasterizer'/><Version ShowDialog='ON'/>" +
                "<Documents maximumDocumentCount='3'><Document maximumPageCount='9'/></Documents>" +
                "<RegistryPath name='Reg'><RegKeyWindowPlacement name='Win'/><RegKeyWarningSetting name='Warn'/></RegistryPath>" +
                "</Settings></PrvCap>"));
            PrvCstFactory.InitializePrvCstData(Package(ConstNames.XmlSource,
                "<PrvCst Version='S1'><Conditions><Condition value='A = B'>" +
                "<Caution setting='s' detail='d' condition='c' result='r'/><Action function='psk:JobStapleAllDocuments' value='psk:None' target='t'/>" +
                "</Condition></Conditions><Settings/></PrvCst>"));
            PrvVersionFactory.InitializePrvVersionData(Package(ConstNames.XmlSource, "<PrintPreview Version='2008Sep30'/>"));

            PrvCap cap = PrvCapFactory.GetPrvCapData();
            Assert.Equal("C1", cap.Version);
            Assert.Equal(deviceRotateType.Type2, cap.Functions.DeviceRotateType.name);
            Assert.Equal(printerModelType.POD, cap.Settings.PrinterModel.name);
            Assert.Equal("Warn", cap.Settings.RegistryPath.RegKeyWarningSetting.name);
            // maximumPageCount is read as an unsigned 64-bit value, hence 9UL.
            Assert.Equal(9UL, cap.Settings.Documents.Document.maximumPageCount);
            PrvCst cst = PrvCstFactory.GetPrvCstData();
            Assert.Equal("S1", cst.Version);
            Assert.Equal("A = B", cst.Conditions[0].value);
            Assert.Equal("r", cst.Conditions[0].Caution.result);
            Assert.Equal("psk:JobStapleAllDocuments", cst.Conditions[0].Action.function);
            // The version text is kept exactly as written and compared as a string.
            Assert.Equal("2008Sep30", PrvVersionFactory.GetPrvVersionData().Version);

            // A package that is not there, or one without the XML entry (no stream to read),
            // leaves the data loaded before.
            PrvCapFactory.InitializePrvCapData(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N")));
            // Assert.Same checks that a missing file leaves the very same instance loaded, not an
            // equal copy.
            Assert.Same(cap, PrvCapFactory.GetPrvCapData());
            PrvCapFactory.InitializePrvCapData(Package("other.xml", "<PrvCap/>"));
            Assert.Same(cap, PrvCapFactory.GetPrvCapData());
            // The reader opens a package without the expected entry and yields a null Stream
            // instead of failing.
            using (ICustomizeReader reader = CustomizePackage.GetReader(Package("other.xml", "<PrvCap/>")))
            {
                Assert.Null(reader.Stream);
            }
            // Given the same kind of package, PrvCstFactory is expected to throw, while
            // PrvCapFactory kept its earlier data.
            Assert.ThrowsAny<Exception>(() => PrvCstFactory.InitializePrvCstData(Package("other.xml", "<PrvCst/>")));
        }

        [Fact]
        public void DeviceOptionsLoadAndSaveRoundTrip()
        {
            PrvOption options = LoadDeviceOptions();

            // Load resolves the prefix of each paper size and type against the document.
            PaperSize a4 = options.PaperDefinitions.GetPaperSize("A4");
            Assert.Equal(Psk, a4.Namespace);
            Assert.Equal("ISOA4", a4.PaperSizeName);
            Assert.Equal("Label", options.PaperDefinitions.GetPaperType("Label").PaperTypeName);
            // GetPaperSizeID runs the lookup in reverse, from namespace and name back to the id
            // A4.
            Assert.Equal("A4", options.PaperDefinitions.GetPaperSizeID(Psk, "ISOA4"));

            MemoryStream saved = new MemoryStream();
            // Save writes to the memory stream, which is then read again from the start; without
            // the reset to position 0, Load would start reading at the end.
            PrvOptionFactory.Save(options, saved);
            saved.Position = 0;
            PrvOption again = PrvOptionFactory.Load(saved);

            Assert.Equal("V7", again.Version);
            // The finisher options keep document order, so index 1 is the punch kit PK.
            Assert.Equal(3, again.FinisherOptions.Length);
            Assert.Equal(UnitType.PunchKit, again.FinisherOptions[1].UnitType);
            Assert.Equal(320000UL, again.PaperDefinitions.GetPaperSizeRange("Any").MaxWidth);
            Staple staple = again.FinisherOptions[0].Staple;
            // The Specified flags are true only for sections present in the XML; CenterStaple
            // never appears, so its flag stays false.
            Assert.True(staple.OneStapleSpecified && staple.TwoStapleSpecified);
            Assert.False(staple.CenterStapleSpecified);
            Assert.Equal(StapleOrientation.Diagonal, staple.OneStaple.OneStapleDefinition[0].Type);
            Assert.Equal("F1", staple.TwoStaple.Formulas.Formula[0].id);
            Assert.Equal(50UL, staple.StapleLimitations[0].StapleLimitation[0].SheetLimit[0].Value);
            PunchDefinition punch = again.FinisherOptions[1].Punch[0];
            Assert.True(punch.TwoHolePunchSpecified && punch.PunchLimitationsSpecified);
            Assert.False(punch.ThreeHolePunchSpecified);
            // The four quantities are A, B, C and Diameter, in the order they were written.
            Assert.Equal(4, punch.TwoHolePunch.TwoHolePunchDefinition.Length);
            Assert.Equal(FeedDirection.LEF, again.PaperFeedDirections[0].FeedDirection);
        }

        [Fact]
        public void StapleCapabilitiesComeFromDeviceOptions()
        {
            // The test expects driver ID 5 with UnitType.OutputUnit to select the FinisherOption
            // FS; 12 is the WireLength of its OneStaple section.
            PrinterDeviceUtility utility = new PrinterDeviceUtility(LoadDeviceOptions(), 5, UnitType.OutputUnit, false, "Driver");

            IPrinterDeviceStapleInfo info = PrinterDeviceStapleInfoFactory.GetStapleInfo(utility, JobFinishSchema.EJobFinishOption.None);

            Assert.Equal(12, info.GetStapleLength(EStapleMode.OneStapleMode));
            EStaplePaperErrorType error;
            // One staple on landscape A4 bound on the short edge matches the SEF definition; the
            // first point keeps its text "5000" as RawValue and takes the quantity's Tolerance of
            // 1 as its error margin.
            RawStaplePosition one = info.GetRawStaplePosition(EStapleMode.OneStapleMode, EPrintMode.Normal, EStaplePositionSide.BackSide,
                OrientationEnum.Landscape, EStapleBindingEdge.ShortEdge, EStapleBindingEdge.ShortEdge, A4(), false, out error);
            Assert.Equal(EStaplePaperErrorType.StapleNoError, error);
            Assert.Equal(EStapleOrientationType.Diagonal, one.OrientationType);
            Assert.Equal("5000", one.FirstPoint.RawValue);
            Assert.Equal(1.0, one.FirstPoint.ErrorMargin);

            // Two staples: X1 is the formula F1, X2 refers to point A; the long edge binds on the
            // width.
            StaplePosition two = info.GetStaplePosition(EStapleMode.TwoStapleMode, EPrintMode.Normal, EStaplePositionSide.NearSide,
                OrientationEnum.Landscape, EStapleBindingEdge.LongEdge, EStapleBindingEdge.LongEdge, A4(),
                new JobMediaWeightData(), new PageMediaTypeData { Namespace = Psk, PageMediaType = "Plain" }, 210000, false, false, out error);
            Assert.Equal(EStaplePaperErrorType.StapleNoError, error);
            // bindingedgelength evaluates to 210000 here, so F1 gives 210000 / 4 = 52500 with
            // Tolerance 2 as the margin, and X2 gives 210000 - 52500 = 157500.
            Assert.Equal(52500.0, two.PointA.Value);
            Assert.Equal(2.0, two.PointA.ErrorMargin);
            Assert.Equal(157500.0, two.PointB.Value);
            // Y is the plain constant 3000; the two-staple definition lists FeedDirection Both, so
            // no feed edge check applies to it.
            Assert.Equal(3000.0, two.PointC.Value);

            // The sheet limit is registered per paper type.
            bool limitError;
            // The limit of 50 is the SheetLimit written for Plain in the staple limitations, and
            // limitError stays false.
            Assert.Equal(50, info.GetSheetCountLimit(EStapleMode.TwoStapleMode,
                new SheetLimitSpecifier(null, null, new PageMediaTypeData { PageMediaType = "Plain" }), EPrintMode.Normal, 1000, false, out limitError));
            Assert.False(limitError);
        }

        [Fact]
        public void StapleRulesForUnknownPaperAndMissingFinisher()
        {
            PrvOption options = LoadDeviceOptions();
            PrinterDeviceUtility utility = new PrinterDeviceUtility(options, 5, UnitType.OutputUnit, false, "Driver");
            IPrinterDeviceStapleInfo info = PrinterDeviceStapleInfoFactory.GetStapleInfo(utility, JobFinishSchema.EJobFinishOption.None);

            EStaplePaperErrorType error;
            PageMediaSizeData letter = new PageMediaSizeData { Namespace = Psk, PageMediaSize = "NorthAmericaLetter", PageMediaSizeWidth = 215900, PageMediaSizeHeight = 279400 };
            info.GetRawStaplePosition(EStapleMode.OneStapleMode, EPrintMode.Normal, EStaplePositionSide.BackSide,
                OrientationEnum.Landscape, EStapleBindingEdge.ShortEdge, EStapleBindingEdge.ShortEdge, letter, false, out error);
            // Letter has no entry in PaperSizes, so the position lookup reports
            // UnsupportedPaperSize.
            Assert.Equal(EStaplePaperErrorType.UnsupportedPaperSize, error);
            info.GetRawStaplePosition(EStapleMode.OneStapleMode, EPrintMode.Normal, EStaplePositionSide.BackSide,
                OrientationEnum.Landscape, EStapleBindingEdge.LongEdge, EStapleBindingEdge.LongEdge, A4(), false, out error);
            // The only one-staple definition for A4 is SEF, and the test expects long edge binding
            // on it to give UnsupportedFeedEdge.
            Assert.Equal(EStaplePaperErrorType.UnsupportedFeedEdge, error);
            // Label has no sheet limit in the staple limitations, and the test expects one staple
            // on it to be invalid.
            Assert.False(info.IsValid(EStapleMode.OneStapleMode, new PageMediaTypeData { PageMediaType = "Label" }, 1000, false, EPrintMode.Normal));
            // An id that is not in PaperSizes throws ArgumentException instead of returning null.
            Assert.Throws<ArgumentException>(() => utility.GetPaperSize("Unknown"));

            // No entry for this driver ID: an empty staple section, no punch and no finisher name.
            PrinterDeviceUtility none = new PrinterDeviceUtility(options, 9, UnitType.OutputUnit, false, "Driver");
            // No FinisherOption has driver ID 9, so the utility reports no finisher.
            Assert.False(none.FinisherExist());
            Assert.False(none.GetStapleSettings().OneStapleSpecified);
            Assert.Null(none.GetPunchSettings());
            Assert.Null(none.GetFinisherName());
        }

        [Fact]
        public void PunchCapabilitiesComeFromDeviceOptions()
        {
            PrinterDeviceUtility utility = new PrinterDeviceUtility(LoadDeviceOptions(), 7, UnitType.PunchKit, false, "Driver");

            IPrinterDevicePunchInfo info = new PrinterDevicePunchInfoFactory(utility).GetPunchInfo();

            // DeviceName is the id attribute of the chosen FinisherOption, PK for driver ID 7.
            Assert.Equal("PK", info.DeviceName);
            MediaSizeSetting a4 = new MediaSizeSetting(A4(), OrientationEnum.Portrait);
            // The allowed list is keyed first by punch mode and then by media size; the LEF entry
            // for A4 comes back as LongEdgeFeed.
            Assert.Equal(EPaperFeedDirection.LongEdgeFeed, info.GetPunchAllowedPaperSizeList()[EPunchMode.TwoPunchHoles][a4][0]);
            // Only two-hole punching is defined, so asking for three holes returns null.
            Assert.Null(info.GetPunchSettings(EPunchMode.ThreePunchHoles, a4, BindingPositionEnum.Left));
            PunchDeviceSettings settings = info.GetPunchSettings(EPunchMode.TwoPunchHoles, a4, BindingPositionEnum.Left);
            // A is the formula H: half the binding side, the height of a portrait A4 sheet here.
            Assert.Equal(148500.0, settings.PunchHolePositionA.Position);
            Assert.Equal(80000.0, settings.PunchHolePointBList[0].Position);
            // B keeps its written Tolerance of 1 as PositionErrorMargin; the B value 80000 is
            // taken as written.
            Assert.Equal(1UL, settings.PunchHolePointBList[0].PositionErrorMargin);
            Assert.Equal(6500.0, settings.PunchHoleSize.Diameter);
            // Label is listed under the punch paper type limitations and is rejected; Plain is not
            // listed, so it passes.
            Assert.False(info.GetPunchLimitation().IsValidMediaType(new PageMediaTypeData { Namespace = Psk, PageMediaType = "Label" }));
            Assert.True(info.GetPunchLimitation().IsValidMediaType(new PageMediaTypeData { Namespace = Psk, PageMediaType = "Plain" }));

            // B2 listed before B1: both are read and B1 still comes first.
            string b2First = DeviceOptionsXml.Replace(Quantity(ConstNames.B, "80000", 1), Quantity(ConstNames.B2, "90000", 0) + Quantity(ConstNames.B1, "80000", 1));
            info = new PrinterDevicePunchInfoFactory(new PrinterDeviceUtility(LoadDeviceOptions(b2First), 7, UnitType.PunchKit, false, "Driver")).GetPunchInfo();
            settings = info.GetPunchSettings(EPunchMode.TwoPunchHoles, a4, BindingPositionEnum.Left);
            Assert.Equal(new[] { 80000.0, 90000.0 }, settings.PunchHolePointBList.ConvertAll(p => p.Position));
        }

        [Fact]
        public void FoldCapabilitiesComeFromDeviceOptions()
        {
            // Driver ID 3 with UnitType.ZFoldUnit selects the folding unit FD.
            PrinterDeviceUtility utility = new PrinterDeviceUtility(LoadDeviceOptions(), 3, UnitType.ZFoldUnit, false, "Driver");

            IPrinterDeviceFoldInfo info = new PrinterDeviceFoldInfoFactory(utility).GetFoldInfo();

            Assert.Equal("FD", info.DeviceName);
            // Only ThreeFold is defined, so the two-fold mode is reported as invalid.
            Assert.True(info.IsValidFoldMode(EFoldMode.ThreeFoldIn));
            Assert.False(info.IsValidFoldMode(EFoldMode.TwoFoldIn));
            MediaSizeSetting a4 = new MediaSizeSetting(A4(), OrientationEnum.Portrait);
            // The positions are formulas over the fold length, the height of a portrait sheet.
            System.Collections.Generic.List<FoldPosition> folds = info.GetFoldSettings(EFoldMode.ZigZagOut, a4, EPaperFeedDirection.ShortEdgeFeed, false);
            // With longedgelength at 297000, the three formulas give 297000 / 3 = 99000, 297000 *
            // 2 / 3 = 198000 and 297000.
            Assert.Equal(new[] { 99000.0, 198000.0, 297000.0 }, folds.ConvertAll(p => p.FoldSize));
            // The first size quantity carries Tolerance 2, which comes back as its
            // SizeErrorMargin.
            Assert.Equal(2UL, folds[0].SizeErrorMargin);
            // The test expects the XAlignment value 3 to appear as the AlignmentErrorMargin of the
            // fold positions.
            Assert.Equal(3UL, folds[1].AlignmentErrorMargin);
            // A long edge feed without its own entry falls back to the short edge one.
            Assert.Equal(3, info.GetFoldSettings(EFoldMode.ThreeFoldIn, a4, EPaperFeedDirection.LongEdgeFeed, false).Count);
            // A3 has no entry in the folding definitions, so the size is rejected for three folds.
            Assert.False(info.IsValidMediaSize(EFoldMode.ThreeFoldIn, EPrintMode.Normal,
                new MediaSizeSetting(new PageMediaSizeData { PageMediaSize = "ISOA3", PageMediaSizeWidth = 297000, PageMediaSizeHeight = 420000 }, OrientationEnum.Portrait),
                EPaperFeedDirection.ShortEdgeFeed, false));
            IFoldDeviceLimitation limitation = info.GetFoldLimitation(EFoldMode.ThreeFoldIn);
            // Plain is limited to 5 sheets by the fold SheetLimitations; Label is listed as a
            // prohibited type and is rejected.
            Assert.Equal(5UL, limitation.GetSheetCountLimit(new PageMediaTypeData { PageMediaType = "Plain" }, EPrintMode.Normal));
            Assert.False(limitation.IsValidMediaType(new PageMediaTypeData { PageMediaType = "Label" }, EPrintMode.Normal));

            // The limits are keyed by paper type: adding the same type again replaces its limit.
            FoldDeviceSheetCountLimitation limits = new FoldDeviceSheetCountLimitation();
            limits.AddSheetCountLimit(new PageMediaTypeData { Namespace = Psk, PageMediaType = "Plain" }, 5);
            limits.AddSheetCountLimit(new PageMediaTypeData { Namespace = Psk, PageMediaType = "Plain" }, 4);
            // The second add for the same namespace and type replaces the first, so the limit read
            // back is 4, not 5.
            Assert.Equal(4UL, limits.GetSheetCountLimit(new PageMediaTypeData { Namespace = Psk, PageMediaType = "Plain" }));
        }

        /// <summary>
        /// Tabloid and Ledger share 11 by 17 inches, 279400 by 431800 microns; an unknown name
        /// gives 0 for both sides.
        /// </summary>
        [Theory]
        [InlineData(Strings.A4MediaValue, 210000, 297000)]
        [InlineData(Strings.TabloidMediaValue, 279400, 431800)]
        [InlineData(Strings.LedgerMediaValue, 279400, 431800)]
        [InlineData("Unknown", 0, 0)]
        public void MediaSizeTableGivesSizesInMicrons(string media, int width, int height)
        {
            Assert.Equal(width, MediaSizeTable.GetMediaSizeWidth(media));
            Assert.Equal(height, MediaSizeTable.GetMediaSizeHeight(media));
        }

        /// <summary>
        /// Worked cases: multiplication binds before addition (2+3*4 = 14), $(w)/4 - 500 is 210000
        /// / 4 - 500 = 52000, 1000-$(n) is 1000 - (-500) = 1500, and $(e)*100000 is 0.00001 *
        /// 100000 = 1; empty or unbalanced input gives 0.
        /// </summary>
        [Theory]
        [InlineData("2+3*4", 14.0)]
        [InlineData("(2+3)*4", 20.0)]
        [InlineData("$(w)/4 - 500", 52000.0)]
        [InlineData("$(n)+1000", 500.0)]
        [InlineData("1000-$(n)", 1500.0)]
        [InlineData("$(e)*100000", 1.0)]
        [InlineData("", 0.0)]
        [InlineData("(2+3", 0.0)]
        public void FormulasEvaluate(string formula, double expected)
        {
            // Each case gets its own evaluator, so no variable table carries over from one case to
            // the next.
            ExpressionEvaluatorLite evaluator = new ExpressionEvaluatorLite();
            // n and e: a negative value and one written with an exponent each go in as one number.
            evaluator.VariableLookup = new System.Collections.Generic.Dictionary<object, GetValueDelegate>
                { { "w", p => 210000 }, { "n", p => -500 }, { "e", p => 0.00001 } };

            Assert.Equal(expected, evaluator.Execute(formula));
        }

        [Theory]
        [InlineData("$(unknown)*2")]
        [InlineData("2*x")]
        public void FormulaErrorsFailTryExecute(string formula)
        {
            ExpressionEvaluatorLite evaluator = new ExpressionEvaluatorLite();
            evaluator.VariableLookup = new System.Collections.Generic.Dictionary<object, GetValueDelegate>();
            double result;

            // An unknown variable or a bare identifier makes TryExecute return false and set the
            // result to -1.
            Assert.False(evaluator.TryExecute(formula, out result));
            Assert.Equal(-1.0, result);
        }
    }
}
