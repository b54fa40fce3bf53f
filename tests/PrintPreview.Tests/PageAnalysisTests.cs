/*
 * Runs the page-analysis pieces on small generated pages and checks their results. PdlAnalyzer and
 * AdviceWarn read a one-path XPS fixed page from PageXml, with an A4 DriverSetting as the paper,
 * for the small-text size and a copy of the page without clipping. ZoomCalculator is checked for
 * binding shift, and DRADANIX_WhitePaper for the blank rate of a grid of marked cells.
 * SampleRasterizer's page and band bitmaps are checked through their header sizes. Each
 * white-paper test calls CheckBlankPaper, GetWhiteArea and CheckBlanRate in that order before
 * reading the fields.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Xml;
using DorviVan;
using WELTAREL.PrintPreviewApp.Warnings;
using XpsRasterizer;
using Xunit;

namespace PrintPreview.Tests
{
    public class PageAnalysisTests
    {
        private const string XpsNamespace = "http://schemas.microsoft.com/xps/2005/06";
        private const string FixedPageContentType = "application/vnd.ms-package.xps-fixedpage+xml";

        // A 816 x 1056 page (8.5 x 11 inch). strokeThickness > 0 adds one glyph outline drawn
        // with that stroke inside a clipped path; the matrix attribute is the one PdlAnalyzer reads.
        private static string PageXml(double strokeThickness)
        {
            // A thickness of 0 or less adds no outline, so the page holds only the clipped path
            // and has no text. InvariantCulture keeps the attribute's decimal point the same on
            // any locale.
            return PageXml(strokeThickness > 0
                ? "<PathGeometry M=\"1,0,0,1,0,0\" StrokeThickness=\"" + strokeThickness.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" Data=\"M 10,10 L 20,20\" />"
                : "");
        }

        // " M=" in the glyphs stands for the matrix attribute.
        private static string PageXml(string glyphs)
        {
            // The Path carries the matrix attribute itself, and every " M=" in the glyph markup is
            // renamed to it. A page with one outline therefore has two matrix attributes.
            string matrix = StringTable.TextAt416() + "=\"1,0,0,1,0,0\"";
            return "<FixedPage xmlns=\"" + XpsNamespace + "\" Width=\"816\" Height=\"1056\" xml:lang=\"en-US\">"
                + "<Path " + matrix + " Clip=\"M 0,0 L 100,0 100,100 0,100 Z\">" + glyphs.Replace(" M=", " " + StringTable.TextAt416() + "=") + "</Path></FixedPage>";
        }

        private static Stream Page(double strokeThickness)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(PageXml(strokeThickness)));
        }

        // A4 at 600 dpi, no margins; nin1Type < 0 means no N-up.
        private static DriverSetting A4(int nin1Type = -1)
        {
            // 210 x 297 mm at 600 dpi is about 4961 x 7016 dots. szHalfPaper is the A5 half, 3508
            // x 4960. The four margins are zero.
            DriverSetting setting = new DriverSetting();
            setting.iResolution = 600;
            setting.szInputPaper = new Size(4960, 7016);
            setting.szOutputPaper = new Size(4960, 7016);
            setting.szHalfPaper = new Size(3508, 4960);
            setting.dbMargin = new double[4];
            // Any negative nin1Type turns N-up off and clamps the type to 0, so -1 gives bNin1
            // false and iNin1Type 0.
            setting.bNin1 = nin1Type >= 0;
            setting.iNin1Type = Math.Max(nin1Type, 0);
            return setting;
        }

        [Fact]
        public void PdlAnalyzeFindsSmallTextAndCopiesThePageWithoutClip()
        {
            PDLPrcSetting setting = new PDLPrcSetting();
            setting.fixedpagestream = Page(4);
            setting.uiCharSize = 3;
            setting.bSmallChar = true;
            setting.bOverflow = true;

            IPDLPrcResult result = new PdlAnalyzer(setting, A4()).PDLAnalyze();

            // A stroke of 4/96 inch is 3 points.
            Assert.True(result.bSmallChar);
            Assert.Equal(3, result.iFontSize);
            XmlDocument copy = new XmlDocument();
            // The clip-free copy must lose every Clip attribute while keeping both matrix
            // attributes, the path's and the outline's.
            copy.Load(result.fixedpagestreamNoClip);
            Assert.Equal(0, copy.SelectNodes("//@Clip").Count);
            Assert.Equal(2, copy.SelectNodes("//@" + StringTable.TextAt416()).Count);
        }

        // Each outline is sized by its own stroke and transform: a fill-only outline has no size,
        // and one without a transform is not scaled by the transform of the outline before it.
        [Theory]
        [InlineData("<PathGeometry Data=\"M 0,0 L 5,5\" />", "<PathGeometry M=\"1,0,0,1,0,0\" StrokeThickness=\"4\" Data=\"M 10,10 L 20,20\" />", 3)]
        [InlineData("<PathGeometry M=\"0.5,0,0,0.5,0,0\" StrokeThickness=\"8\" Data=\"M 0,0 L 5,5\" />", "<PathGeometry StrokeThickness=\"2\" Data=\"M 10,10 L 20,20\" />", 2)]
        public void SmallTextIsSizedByEachOutlinesOwnStrokeAndTransform(string first, string second, int size)
        {
            PDLPrcSetting setting = new PDLPrcSetting();
            setting.fixedpagestream = new MemoryStream(Encoding.UTF8.GetBytes(PageXml(first + second)));
            setting.uiCharSize = 3;
            setting.bSmallChar = true;

            IPDLPrcResult result = new PdlAnalyzer(setting, A4()).PDLAnalyze();

            // Second row: the 8-unit stroke under the 0.5 scale is 4/96 inch, 3 points. The 2-unit
            // stroke with no transform is 1.5 points, reported as 2. Scaled by the first outline's
            // 0.5 it would be 0.75 points.
            Assert.Equal(size, result.iFontSize);
        }

        [Theory]
        [InlineData(4.0, -1, 3u, 3, SmallResultEnum.DRADANIX_SMALLCHAR)]       // at the tolerance
        [InlineData(4.0, -1, 2u, 3, SmallResultEnum.DRADANIX_SMALLCHAR_NOT)]   // above it
        [InlineData(4.0, 1, 2u, 2, SmallResultEnum.DRADANIX_SMALLCHAR)]        // 4 in 1 halves it
        [InlineData(0.0, -1, 3u, -1, SmallResultEnum.DRADANIX_SMALLCHAR_NOT)]  // no text
        public void SmallTextAdviceComparesThePrintedSizeWithTheTolerance(double stroke, int nin1Type, uint tolerance, int size, SmallResultEnum expected)
        {
            // Only the page stream, the warning settings with the tolerance and the paper are
            // passed. Text counts as small when its printed size is at or below the tolerance: 3
            // against 3 is small, 3 against 2 is not, and 4-in-1's 2 against 2 is small. With no
            // text the size is -1.
            IWarningResult result = new AdviceWarn().DorviVan(null, null, Page(stroke), null, null,
                new WarningModuleSetting(false, 0, false, true, tolerance), A4(nin1Type), null, false);

            Assert.Equal(expected, result.SmallCharPrintAdviceResult.iSmallResult);
            Assert.Equal(size, result.SmallCharPrintAdviceResult.iFontSize);
        }

        /// <summary>
        /// A one-inch binding shift on an 800 x 1100 page narrows the side the binding is on,
        /// with the positions as PageWarningAnalyzer.GetDriverSetting writes them (3 is top).
        /// </summary>
        [Theory]
        [InlineData(2, 704.0 / 800)]    // right: the width
        [InlineData(3, 1004.0 / 1100)]  // top: the height
        public void BindingShiftScalesTheSideTheBindingIsOn(int bindPosition, double zoom)
        {
            DriverSetting setting = new DriverSetting();
            setting.iResolution = 96;
            setting.szInputPaper = new Size(800, 1100);
            setting.szOutputPaper = new Size(800, 1100);
            setting.dbMargin = new double[4];
            setting.bBindShift = true;
            setting.bFrontSide = true;
            setting.iFrontShiftValue = 1000;
            setting.iBindPosition = bindPosition;

            // At 96 dpi the 1000 shift is one inch, 96 dots. Right binding: (800 - 96) / 800 =
            // 0.88. Top binding: (1100 - 96) / 1100. The check uses 6 decimal places.
            Assert.Equal(zoom, new AdviceWarnInternal.ZoomCalculator(setting).ZoomCaluculation(), 6);
        }

        private static byte[,] Areas(int width, int height, int marked)
        {
            // The grid is indexed [row, column], and cells are marked row by row from the top
            // left. Width 10 with 13 marked fills row 0 and columns 0 to 2 of row 1.
            byte[,] areas = new byte[height, width];
            for (int i = 0; i < marked; i++)
            {
                areas[i / width, i % width] = 1;
            }
            return areas;
        }

        [Fact]
        public void WhitePaperFindsABlankPageWithinTheTolerance()
        {
            byte[,] areas = Areas(10, 10, 3);
            DRADANIX_WhitePaper whitePaper = new DRADANIX_WhitePaper(95, 10, 10);

            whitePaper.CheckBlankPaper(areas);
            whitePaper.GetWhiteArea(areas);
            whitePaper.CheckBlanRate();

            // 3 of 100 cells are marked, so the page is not empty. The 97 % white rate still meets
            // the 95 tolerance.
            Assert.False(whitePaper.m_bWhitePaper);
            Assert.Equal(97, whitePaper.m_dbWhite);
            Assert.True(whitePaper.m_bBrankRate);
        }

        [Theory]
        [InlineData(10, 10, 5, 95, 95, true)]     // exactly at the tolerance
        [InlineData(10, 10, 6, 95, 94, false)]    // just below it
        [InlineData(20, 10, 1, 100, 99, false)]   // 99.5 % is rounded down
        [InlineData(10, 10, 0, 100, 100, true)]   // empty page
        [InlineData(10, 10, 43, 57, 57, true)]    // 57 of 100 white: 0.57 * 100 is just below 57
        public void WhitePaperRateIsRoundedDownAndTheToleranceIncluded(int width, int height, int marked, int tolerance, double rate, bool blank)
        {
            byte[,] areas = Areas(width, height, marked);
            DRADANIX_WhitePaper whitePaper = new DRADANIX_WhitePaper(tolerance, width, height);

            whitePaper.CheckBlankPaper(areas);
            whitePaper.GetWhiteArea(areas);
            whitePaper.CheckBlanRate();

            // m_bWhitePaper holds only when no cell is marked. m_bBrankRate compares the
            // rounded-down rate with the tolerance: 199 of 200 white is 99.5 %, floored to 99,
            // below 100.
            Assert.Equal(marked == 0, whitePaper.m_bWhitePaper);
            Assert.Equal(rate, whitePaper.m_dbWhite);
            Assert.Equal(blank, whitePaper.m_bBrankRate);
        }

        // The engine input as SampleRasterizer.Rasterize hands it on: a package with the page and
        // the PJL text of the parameters.
        private static SampleRasterizer.GetPageFromXps StartRip(ushort outputRes, ushort bandLines)
        {
            // The package is closed before the stream is handed on, so the page part is written
            // into it. PageXml(0) gives a page with no outline.
            MemoryStream xps = new MemoryStream();
            using (Package package = Package.Open(xps, FileMode.Create))
            {
                PackagePart page = package.CreatePart(new Uri("/Documents/1/Pages/1.fpage", UriKind.Relative), FixedPageContentType);
                using (StreamWriter writer = new StreamWriter(page.GetStream()))
                {
                    writer.Write(PageXml(0));
                }
            }
            EmpRIPParam parameters = new EmpRIPParam();
            parameters.OutputRes = outputRes;
            parameters.ForceRes = 300;
            parameters.OutImageFormat = new OutImageFormat(ColorModel.Rgb, ImgFormat.Bmp);
            parameters.BandLines = bandLines;
            // createPjlString is private and static, so it is called through reflection to give
            // the engine the same parameter text the rasterizer builds.
            string pjl = (string)typeof(SampleRasterizer).GetMethod("createPjlString", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { parameters });
            return new SampleRasterizer.GetPageFromXps(xps, pjl);
        }

        private static int[] BitmapSizes(Stream bitmap)
        {
            // BMP header: a 2-byte signature, then the file size at offset 2. Width and height are
            // at offsets 18 and 22. The stream's own length is returned last to compare with the
            // header.
            BinaryReader reader = new BinaryReader(bitmap);
            reader.ReadUInt16();
            int fileSize = reader.ReadInt32();
            bitmap.Seek(18, SeekOrigin.Begin);
            return new[] { reader.ReadInt32(), reader.ReadInt32(), fileSize, (int)bitmap.Length };
        }

        [Fact]
        public void RasterizerReturnsThePageImageAtTheOutputResolution()
        {
            // 816 x 1056 at 150/96 gives 1275 x 1650. 1275 x 3 bytes is 3825, padded to 3828. The
            // file also carries a 54-byte header.
            using (SampleRasterizer.GetPageFromXps rip = StartRip(150, 0))
            {
                // 816 x 1056 at 150 / 96, 24-bit lines of 3828 bytes.
                Assert.Equal(new[] { 1275, 1650, 54 + 3828 * 1650, 54 + 3828 * 1650 }, BitmapSizes(rip.GetPageImage()));
            }
        }

        [Fact]
        public void BandedRasterizingEndsWithAShorterBandThenNull()
        {
            using (SampleRasterizer.GetPageFromXps rip = StartRip(150, 1024))
            {
                // The first band takes the full 1024 lines. The second takes the 1650 - 1024 = 626
                // left, and the next call returns null.
                Assert.Equal(new[] { 1275, 1024, 54 + 3828 * 1024, 54 + 3828 * 1024 }, BitmapSizes(rip.GetBandImage(1024)));
                Assert.Equal(new[] { 1275, 626, 54 + 3828 * 626, 54 + 3828 * 626 }, BitmapSizes(rip.GetBandImage(1024)));
                Assert.Null(rip.GetBandImage(1024));
            }
        }
    }
}
