using System;
using System.Linq;
using System.Text;
using System.Xml;
using Ionic.Zip;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.PrintPreviewApp.Warnings;
using Xunit;
using Fold3 = WELTAREL.PrinterLib.DeviceDataAccess.ThreeFoldExpressions;
using S = PrintTicketLib.ElteVikTicketSchema;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The fold job: a ticket's fold option, converted to a fold mode, finds the mode the
    /// device's fold options register, and the fold operator folds the sheets.
    /// </summary>
    public class FoldTests
    {
        /// <summary>
        /// The test printer with the fold unit its device options describe.
        /// </summary>
        private class FoldPrinter : TestPrinter, IPrinterDeviceInfo
        {
            public IPrinterDeviceFoldInfo FoldInfo;

            public new IPrinterDeviceFoldInfo GetDeviceFoldInfo(EFoldMode foldMode, out bool isDefault) { isDefault = false; return FoldInfo; }
        }

        // A fold unit whose three fold definition folds A4 at a third, two thirds and the end of
        // the fold length, up to 10 sheets of plain paper.
        private static readonly string DeviceOptionsXml =
            "<PrvOption Version='V7' xmlns:psk='" + S.MS_KEYWORDS_URI + "'><PaperDefinitions>" +
            "<PaperSizes><PaperSize id='A4' value='psk:ISOA4' marginDotsLeft='0' marginDotsTop='0' marginDotsRight='0' marginDotsBottom='0'/></PaperSizes>" +
            "<PaperTypes><PaperType id='Plain' value='psk:Plain'/></PaperTypes></PaperDefinitions>" +
            "<FinisherOption id='FD' DriverID='3' UnitType='ZFoldUnit'><Fold><ThreeFold><ThreeFoldDefinition PaperSize='A4' FeedDirection='Both'>" +
            "<Quantity name='" + Fold3.XSize_0_Fold + "'>$(longedgelength)/3</Quantity><Quantity name='" + Fold3.XSize_1_Fold + "'>$(longedgelength)*2/3</Quantity>" +
            "<Quantity name='" + Fold3.XSize_2_Fold + "'>$(longedgelength)</Quantity></ThreeFoldDefinition>" +
            "<FoldLimitations><SheetLimitations><SheetLimit PaperType='Plain'>10</SheetLimit></SheetLimitations></FoldLimitations>" +
            "</ThreeFold></Fold></FinisherOption></PrvOption>";

        [Fact]
        public void ZigzagTicketFoldsTheSheetsWithTheDevicesFolds()
        {
            string zip = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            using (ZipFile file = new ZipFile())
            {
                file.AddEntry(ConstNames.XmlSource, DeviceOptionsXml, Encoding.UTF8);
                file.Save(zip);
            }
            PrvOption options;
            using (ICustomizeReader reader = CustomizePackage.GetReader(zip))
            {
                options = PrvOptionFactory.Load(reader.Stream);
            }
            System.IO.File.Delete(zip);
            FoldPrinter printer = new FoldPrinter();
            printer.FoldInfo = new PrinterDeviceFoldInfoFactory(new PrinterDeviceUtility(options, 3, UnitType.ZFoldUnit, false, "Driver")).GetFoldInfo();
            printer.Trays["Tray1"] = new PrinterDeviceTrayInfo("Tray1",
                new PageMediaSizeData { Namespace = S.MS_KEYWORDS_URI, PageMediaSize = "ISOA4", PageMediaSizeWidth = 210000, PageMediaSizeHeight = 297000 },
                new PageMediaTypeData { Namespace = S.MS_KEYWORDS_URI, PageMediaType = "Plain" }, new JobMediaWeightData(), new JobMediaColorData(),
                new JobMediaPrePunchedData(), new JobFeedDirectionData { JobFeedDirectionMode = JobFeedDirectionSchema.EJobFeedDirectionOption.SEF });

            // The job runs through the device pipeline as DeviceSimulationTests runs it.
            DeviceSimulationTests.Simulation simulation;
            using (DeviceSimulationTests pipeline = new DeviceSimulationTests())
            {
                XmlDocument ticket = DeviceSimulationTests.JobTicket(
                    new JobFoldingData { JobFolding = JobFoldingSchema.EJobFoldingOption.ZigzagIn },
                    new JobFeedDirectionData { JobFeedDirectionMode = JobFeedDirectionSchema.EJobFeedDirectionOption.SEF });
                simulation = pipeline.Simulate(printer, 2, ticket, "Type2");
            }
            IPreviewDocument preview = simulation.Preview;
            DeviceWarningList warnings = simulation.Warnings;

            // Every sheet carries the zigzag fold: the device's three fold lines, down the sheet,
            // two Z folds and the closing half fold.
            Assert.Empty(warnings.DeviceWarningsCollection);
            Assert.Equal(2, preview.SheetCollection.Count);
            Assert.All(preview.SheetCollection, sheet =>
            {
                FoldSetting fold = (FoldSetting)sheet.Settings.GetSetting(SettingNameEnum.FoldSetting);
                Assert.Equal(EFoldMode.ZigzagIn, fold.FoldMode);
                Assert.Equal(new[] { FoldTypeEnum.Z, FoldTypeEnum.Z, FoldTypeEnum.Half }, fold.FoldInfoList.Select(f => f.FoldType).ToArray());
                double[] lines = fold.FoldInfoList.Select(f => f.StartPoint.Y).ToArray();
                Assert.True(0 < lines[0] && lines[0] < lines[1] && lines[1] < lines[2], string.Join(",", lines));
            });
        }
    }
}
