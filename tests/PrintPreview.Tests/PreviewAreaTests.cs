using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using ChildSheetOffset;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PreviewAreaControlLib.ViewModel;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using Xunit;

namespace PrintPreview.Tests
{
    /// <summary>
    /// The preview area's plain logic: zoom, display mode and page navigation. The views
    /// (PreviewArea, SinglePageView, SpreadView) are WPF controls and are checked by reading only.
    /// </summary>
    public class PreviewAreaTests
    {
        // A 1000 x 2000 page in a 500 x 500 view, no margin and no scrollbar room: fit page and fit
        // height give 0.25, fit width 0.5.
        private static OnePagePreviewDisplayStateModel NewZoomState()
        {
            return new OnePagePreviewDisplayStateModel(new OnePageViewContentManager(new Size(1000, 2000), new Size(500, 500), 0, 0, 0));
        }

        private static List<string> Raised(INotifyPropertyChanged source)
        {
            List<string> names = new List<string>();
            source.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        // A preview document as the device simulation hands it over: sheet i has the given duplex
        // type and carries the logical pages listed for its front and back.
        private static PreviewDocumentModel NewDocument(DuplexTypeEnum[] duplex, int[][] front, int[][] back, DocumentBindingEdgeSchema.EDocumentBindingOption binding)
        {
            PreviewDocumentModel document = new PreviewDocumentModel(new PreviewDocumentSetting(null));
            for (int i = 0; i < duplex.Length; i++)
            {
                PreviewDocumentSheetSetting settings = new PreviewDocumentSheetSetting(null);
                settings.AddSetting(SettingNameEnum.DuplexTypeSetting, new DuplexTypeSetting(duplex[i]));
                settings.AddSetting(SettingNameEnum.BindingPositionSetting, new BindingPositionSetting(new DocumentBindingEdgeData { BindingEdge = binding }));
                PreviewDocumentSheetModel sheet = new PreviewDocumentSheetModel(Side(front[i], settings), Side(back[i], settings), settings);
                sheet.SetSheetNum(i + 1);
                document.AddSheet(sheet);
            }
            document.NotifyDocumentEnd();
            return document;
        }

        private static PreviewDocumentSheetSideModel Side(int[] pageNumbers, ISettingHandler sheetSettings)
        {
            Dictionary<IWritablePreviewPage, Point> pages = new Dictionary<IWritablePreviewPage, Point>();
            for (int i = 0; i < pageNumbers.Length; i++)
            {
                pages.Add(new PreviewPageModel(null, null, null, new Uri("/p" + pageNumbers[i], UriKind.Relative), pageNumbers[i], pageNumbers[i]), new Point(i * 100, 0));
            }
            return new PreviewDocumentSheetSideModel(pages, new PreviewDocumentSheetSideSetting(sheetSettings));
        }

        // Two folded sheets of a left-bound booklet: pages 1 and 8 on the front of sheet 0, 2 and
        // 7 on its back, 3 and 6 on the front of sheet 1, 4 and 5 on its back.
        private static PreviewDocumentModel NewBooklet(DocumentBindingEdgeSchema.EDocumentBindingOption binding)
        {
            DuplexTypeEnum two = DuplexTypeEnum.TwoSidedShortEdge;
            return NewDocument(new[] { two, two }, new[] { new[] { 1, 8 }, new[] { 3, 6 } }, new[] { new[] { 2, 7 }, new[] { 4, 5 } }, binding);
        }

        private static string Shown(INavigable navigation)
        {
            return string.Join(" ", ((DisplayedPage[])navigation.Current).Select(p => p == null || p.PreviewDocumentSheet == null ? "-" : p.SheetIndex + (p.SheetSide == ESheetSide.Front ? "F" : "B")));
        }

        [Fact]
        public void OnePageOrSpreadShowsSimplexSheetsAloneAndDuplexSidesAsSpreads()
        {
            DuplexTypeEnum one = DuplexTypeEnum.OneSided, two = DuplexTypeEnum.TwoSidedLongEdge;
            PreviewDocumentModel document = NewDocument(new[] { one, two, two },
                new[] { new[] { 1 }, new[] { 2 }, new[] { 4 } }, new[] { new int[0], new[] { 3 }, new[] { 5 } },
                DocumentBindingEdgeSchema.EDocumentBindingOption.Left);
            OnePageOrSpreadNavigationModel navigation = new OnePageOrSpreadNavigationModel(document.SheetCollection, document.LogicalSidePreviewDocSheetMap);
            List<string> names = Raised(navigation);

            Assert.Equal(5, navigation.TotalCount);
            Assert.Equal("0F", Shown(navigation));
            Assert.False(navigation.CanGoToPrev());

            navigation.GoToNext();
            Assert.Equal("- 1F", Shown(navigation));
            navigation.GoToNext();
            Assert.Equal("1B 2F", Shown(navigation));
            Assert.Equal(2, navigation.SelectedIndex);

            // The front of sheet 2 is on the same spread: the location moves, the view stays.
            names.Clear();
            navigation.GoToNext();
            Assert.Equal(new[] { SheetNavigationModel.LocationIndexPropertyName }, names);

            navigation.GoToLast();
            Assert.Equal("2B -", Shown(navigation));
            Assert.False(navigation.CanGoToNext());

            navigation.GoToFirst();
            navigation.SelectedIndex = 10;
            Assert.Equal(4, navigation.SelectedIndex);
            navigation.GoTo(1);
            Assert.Equal("- 1F", Shown(navigation));

            // The go-to-page dialog's page 4 (index 3) is on the front of sheet 2.
            Assert.True(navigation.GoToLogicalPage(3));
            Assert.Equal(4, navigation.LogicalPageNumber);
            Assert.False(navigation.GoToLogicalPage(9));

            // Clearing the document counts the sides again: none are left.
            document.RemoveAllSheets();
            Assert.Equal(0, navigation.TotalCount);
        }

        [Fact]
        public void BookletViewReadsTheFoldedSheetsAsSpreads()
        {
            PreviewDocumentModel document = NewBooklet(DocumentBindingEdgeSchema.EDocumentBindingOption.Left);
            BookletViewNavigationModel navigation = new BookletViewNavigationModel(document, document.LogicalSidePreviewDocSheetMap);
            List<string> names = Raised(navigation);
            navigation.GoTo(0);

            // The cover alone on the right, three spreads, the back cover alone on the left.
            Assert.Equal(5, navigation.TotalCount);
            Assert.Equal("- 0F", Shown(navigation));
            Assert.Contains(SheetNavigationModel.CurrentPropertyName, names);
            Assert.False(navigation.CanGoToPrev());

            navigation.GoToNext();
            Assert.Equal("0B 1F", Shown(navigation));
            Assert.Equal(2, navigation.LogicalPageNumber);
            navigation.GoToNext();
            Assert.Equal("1B 1B", Shown(navigation));

            navigation.GoToLast();
            Assert.Equal("0F -", Shown(navigation));
            Assert.False(navigation.CanGoToNext());
            Assert.Equal(4, navigation.SelectedIndex);

            // A saved location brings back its spread; page 5 (index 4) is on the middle spread.
            navigation.GoTo(navigation.LocationIndex);
            Assert.Equal(4, navigation.SelectedIndex);
            Assert.True(navigation.GoToLogicalPage(4));
            Assert.Equal("1B 1B", Shown(navigation));
            Assert.False(navigation.GoToLogicalPage(8));

            navigation.SelectedIndex = 1;
            Assert.Equal("0B 1F", Shown(navigation));
            navigation.GoToFirst();
            Assert.Equal(0, navigation.SelectedIndex);
        }

        [Fact]
        public void RightBoundBookletPutsTheEarlierPageOnTheRight()
        {
            PreviewDocumentModel document = NewBooklet(DocumentBindingEdgeSchema.EDocumentBindingOption.Right);
            BookletViewNavigationModel navigation = new BookletViewNavigationModel(document, document.LogicalSidePreviewDocSheetMap);
            navigation.GoTo(0);
            Assert.Equal("0F -", Shown(navigation));
            navigation.GoToNext();
            Assert.Equal("1F 0B", Shown(navigation));
        }

        [Fact]
        public void SwitchingViewsKeepsTheShownSheetSide()
        {
            DuplexTypeEnum two = DuplexTypeEnum.TwoSidedLongEdge;
            PreviewDocumentModel document = NewDocument(new[] { two, two }, new[] { new[] { 1 }, new[] { 3 } }, new[] { new[] { 2 }, new[] { 4 } }, DocumentBindingEdgeSchema.EDocumentBindingOption.Left);
            OnePageViewNavigationModel onePage = new OnePageViewNavigationModel(document.SheetCollection, document.LogicalSidePreviewDocSheetMap, 1);
            SpreadViewNavigationModel spread = new SpreadViewNavigationModel(document.SheetCollection, document.LogicalSidePreviewDocSheetMap);

            // Sheet 0 back in the one page view is spread 1 (back of 0 facing front of 1).
            Assert.Equal(1, NavigationConverterFactory.GetConverter(onePage, spread).Convert(onePage.LocationIndex));
            Assert.Equal("0B 1F", Shown(spread));

            // Leaving the booklet view for the one page or spread view keeps its left page's side.
            PreviewDocumentModel booklet = NewBooklet(DocumentBindingEdgeSchema.EDocumentBindingOption.Left);
            BookletViewNavigationModel from = new BookletViewNavigationModel(booklet, booklet.LogicalSidePreviewDocSheetMap);
            from.GoTo(3);
            OnePageOrSpreadNavigationModel to = new OnePageOrSpreadNavigationModel(booklet.SheetCollection, booklet.LogicalSidePreviewDocSheetMap);
            Assert.Equal(3, NavigationConverterFactory.GetConverter(from, to).Convert(from.LocationIndex));
            Assert.Equal("1B -", Shown(to));
        }

        [Fact]
        public void ZoomStepsThroughTheZoomListFromFitPage()
        {
            OnePagePreviewDisplayStateModel state = NewZoomState();
            Assert.Equal(0.25, state.ZoomValue, 3);

            // Up to the next list entry; down again through fit page (a step of its own), then on
            // to the list entry below it.
            state.ZoomIn();
            Assert.Equal(ZoomModel.ZoomList[5] / ZoomModel.ZOOM_FACTOR, state.ZoomValue, 3);
            state.ZoomOut();
            Assert.Equal(0.25, state.ZoomValue, 3);
            state.ZoomOut();
            Assert.Equal(ZoomModel.ZoomList[3] / ZoomModel.ZOOM_FACTOR, state.ZoomValue, 3);
        }

        [Fact]
        public void ZoomInTakesTheFitScaleWhenTheOnlyListStepAboveIsSkipped()
        {
            // A 100 x 100 page in a 597 x 597 view fits at 5.97; the list's 6.0 lies within 0.05
            // of it and is skipped, so zooming in from 5.5 goes to the fit scale, not to 0.
            OnePagePreviewDisplayStateModel state = new OnePagePreviewDisplayStateModel(new OnePageViewContentManager(new Size(100, 100), new Size(597, 597), 0, 0, 0));
            state.ZoomTo(5.5m);
            state.ZoomIn();
            Assert.Equal(5.97, state.ZoomValue, 3);
        }

        [Fact]
        public void OnePageSpreadLeavesTheCentreMarginOutOfTheScrollRange()
        {
            // A 1000 x 1000 page alone in the left region of a left-bound spread, margin 20, in a
            // 500 x 500 view at 100 %: the content is 1020 wide, the page scrolls 1000 - 500.
            TwoPageViewContentManager content = new TwoPageViewContentManager(new[] { new Size(1000, 1000), new Size(0, 0) }, new Size(500, 500), 20, EDisplayContentOrientation.Horizontal, 0, 0, 0);
            OnePageSpreadViewDisplayStateModel state = new OnePageSpreadViewDisplayStateModel(content, new[] { new DisplayedPage(null, 0, ESheetSide.Front), null }, 20, BindingPositionEnum.Left);
            state.ZoomTo(1m);
            Assert.Equal(500.0, state.OffsetMax.X, 3);
        }

        [Theory]
        [InlineData(EZoomType.FitWidth, 0.5)]
        [InlineData(EZoomType.FitHeight, 0.25)]
        [InlineData(EZoomType.FitPage, 0.25)]
        public void FitModesScaleThePageToTheView(EZoomType mode, double expected)
        {
            OnePagePreviewDisplayStateModel state = NewZoomState();
            state.ZoomTo(2m);
            state.ZoomMode = mode;
            Assert.Equal(expected, state.ZoomValue, 3);
        }

        [Fact]
        public void ManualZoomOf100PercentAndTheListEnds()
        {
            ZoomValueConverter converter = new ZoomValueConverter();
            OnePagePreviewDisplayStateModel state = NewZoomState();

            // The controller's 100 % and the zoom dialog go through the converter's uint value,
            // which the view divides by 1000.
            uint hundred = converter.PercentToUint(100);
            state.ZoomTo((decimal)hundred / 1000);
            Assert.Equal(1.0, state.ZoomValue, 3);
            Assert.Equal(100.0, converter.UintToPercent((uint)(state.ZoomValue * ZoomModel.ZOOM_FACTOR)), 3);

            // Beyond either end of the list the zoom stops at that end.
            state.ZoomTo(100m);
            Assert.Equal(ZoomModel.ZoomList[ZoomModel.ZoomList.Length - 1] / ZoomModel.ZOOM_FACTOR, state.ZoomValue, 3);
            Assert.False(state.CanZoomIn());
            state.ZoomTo(0m);
            Assert.Equal(ZoomModel.ZoomList[0] / ZoomModel.ZOOM_FACTOR, state.ZoomValue, 3);
            Assert.False(state.CanZoomOut());
        }

        [Fact]
        public void ANewPreviewScaleRescalesTheSimulatedFold()
        {
            // The view hands its zoom to the device simulation through PreviewScale.
            PreviewScale scale = new PreviewScale(1.0);
            ValleyFoldViewModel fold = new ValleyFoldViewModel(new Point(0, 100), new Point(200, 100), scale);
            List<string> names = Raised(fold);

            scale.Scale = 0.5;

            Assert.Equal(new Point(100, 50), fold.EndPoint);
            Assert.Contains(ValleyFoldViewModel.EndPointPropertyName, names);
            Assert.Equal("EndPoint", ValleyFoldViewModel.EndPointPropertyName);
            fold.Dispose();
            names.Clear();
            scale.Scale = 2.0;
            Assert.Empty(names);
        }

        [Fact]
        public void PunchedHoleIsTwiceTheScaledRadiusWide()
        {
            // Radius 2 at scale 1.5: the hole is 6 wide.
            PunchedHoleViewModel hole = new PunchedHoleViewModel(new PunchedHoleInfo(new Point(10, 20), 2, 3, 3), new PreviewScale(1.5));
            Assert.Equal(6.0, hole.HoleDiameter, 6);
            hole.Dispose();
        }

        [Fact]
        public void DisplayModeChangeIsRaisedUnderTheNameThePreviewAreaReads()
        {
            DisplayModeModel model = new DisplayModeModel();
            Assert.Equal(EPreviewType.OnePageOrSpreadView, model.DisplayMode);
            List<string> names = Raised(model);

            model.DisplayMode = EPreviewType.OnePageOrSpreadView;
            Assert.Empty(names);
            model.DisplayMode = EPreviewType.BookletView;
            Assert.Equal(new[] { DisplayModeModel.DisplayModePropertyName }, names);
        }
    }
}
