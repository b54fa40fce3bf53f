/*
 * Builds a layered preview of one side of a sheet and of every sheet in its ChildSheet chain, plus
 * a list of job info entries. The constructor fills the info list from the chosen side first. It
 * then walks the chain and, for each sheet, builds a base layer of page images: either the side's
 * own placed pages, or one or two logical booklet pages. That base is wrapped in successive
 * finishing layers (center erase, staple, punch, tab, fold, post-insert cover), each new layer
 * taking the previous collection as its content. The per-sheet results and the largest width and
 * height seen are stored once and exposed read-only.
 */
using System.Collections.Generic;
using System.Globalization;
using ChildSheetOffset;
using Localization;
using WELTAREL.PreviewAreaControlLib;
using WELTAREL.PreviewAreaControlLib.Data;
using WELTAREL.PreviewAreaControlLib.Model;
using WELTAREL.PreviewAreaControlLib.View;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.Rasterizer;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation
{
    #region Class DeviceSimulationViewModel

    /// <summary>
    /// ViewModel to manage the device simulation display of the preview page.
    /// </summary>
    public class DeviceSimulationViewModel : BaseViewModel
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceSimulationViewModel(IPreviewDocumentSheet sheet, ESheetSide sheetSide, PreviewScale scale)
            : this(sheet, sheetSide, scale, null, ELogicalPageLayout.SideBySide)
        {
        }

        /// <summary>
        /// Job info entries for the preview. This one instance is handed to every SimulatedSheet
        /// built here, so all of them share the list that PopulatePageInfo fills in the
        /// constructor.
        /// </summary>
        private ObservableCollection<KeyValuePair<EDocumentInfoType, string>> _pageInfo = new ObservableCollection<KeyValuePair<EDocumentInfoType, string>>();

        /// <summary>
        /// Main constructor. A null splitLogicalPages means the side's own placed pages are drawn;
        /// otherwise entries 0 and 1 are the two logical pages of a booklet half, arranged by
        /// pageLayout. The shorter constructor passes null and SideBySide.
        /// </summary>
        public DeviceSimulationViewModel(IPreviewDocumentSheet sheet, ESheetSide sheetSide, PreviewScale scale, BookletPage[] splitLogicalPages, ELogicalPageLayout pageLayout)
        {
            _pereviewDocumentSheet = sheet;
            _sheetSide = sheetSide;
            _scale = scale;
            // Info is read only from the selected side of the top sheet, never from its child
            // sheets.
            PopulatePageInfo(_pageInfo, _sheetSide == ESheetSide.Front ? _pereviewDocumentSheet.FrontSide : _pereviewDocumentSheet.BackSide);

            Size simulatedSheetSideSize;
            // Layer building and size tracking happen in the same loop, so the common size comes
            // back through the out parameter.
            _viewableSheetSides = PreparedViewableSheets(splitLogicalPages, pageLayout, out simulatedSheetSideSize);
            _viewableSheetSideSize = simulatedSheetSideSize;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds one entry per sheet in the chain, innermost child first. Each entry is the
        /// outermost layer collection for that sheet, and it is assigned only in the constructor.
        /// </summary>
        public SimulationInfoCollection ViewableSheetSides
        {
            get
            {
                return _viewableSheetSides;
            }
        }

        /// <summary>
        /// Holds the largest width and the largest height over all sheets in the chain, taken
        /// independently, in the same units as EffectiveMediaSize.
        /// </summary>
        public System.Windows.Size ViewableSheetSideSize
        {
            get
            {
                return _viewableSheetSideSize;
            }
        }

        public ObservableCollection<KeyValuePair<EDocumentInfoType, string>> PageInfo
        {
            get
            {
                return _pageInfo;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks down the ChildSheet links, then builds each sheet starting from the deepest one.
        /// The Stack reverses the order: for sheet A with child B whose child is C, the pushes are
        /// A, B, C and the pops are C, B, A. The returned collection therefore lists C first and A
        /// last.
        /// </summary>
        private SimulationInfoCollection PreparedViewableSheets(BookletPage[] logicalPages, ELogicalPageLayout pageLayout, out Size viewableRealSheetSize)
        {
            SimulationInfoCollection sheets = new SimulationInfoCollection();

            IPreviewDocumentSheet currentSheet = _pereviewDocumentSheet;

            Stack<IPreviewDocumentSheet> sheetsInProcess = new Stack<IPreviewDocumentSheet>();

            // The walk stops at the first null ChildSheet. A sheet with no child yields a single
            // pass of the build loop.
            while (currentSheet != null)
            {
                sheetsInProcess.Push(currentSheet);
                currentSheet = currentSheet.ChildSheet;
            }

            Size simulatedSheetSideSize = new Size(0, 0);

            while (sheetsInProcess.Count > 0)
            {
                currentSheet = sheetsInProcess.Pop();

                IPreviewDocumentSheetSide sheetSide;

                // The side chosen in the constructor, front or back, is used for every sheet in
                // the chain.
                if (_sheetSide == ESheetSide.Front)
                {
                    sheetSide = currentSheet.FrontSide;
                }
                else
                {
                    sheetSide = currentSheet.BackSide;
                }

                SimulationInfoCollection viewablePages;
                Size pageUnitsSize;
                // These flags decide which finishing layers apply. On the plain path they keep
                // these defaults, so staple and fold layers depend only on their own settings and
                // the fold mark is never hidden.
                Boolean PostInsertCover = true;
                Boolean HideFoldMark = false;
                Boolean ApplyFold = true;
                Boolean ApplyStaple = true;

                // With no logical pages, the base layer comes from the side's own PageCollection,
                // in which each page maps to its placement offset.
                if (logicalPages == null)
                {
                    viewablePages = PrepareViewablePages(currentSheet, sheetSide, sheetSide.PageCollection, out pageUnitsSize);
                }
                else
                {
                    int splitIndex = pageLayout == ELogicalPageLayout.Overlap ? 0 : 1;
                    // With SideBySide the fold mark is hidden when logical page 1 is null. With
                    // Overlap it is hidden when PageSimulation.GetPage2 finds no second page among
                    // the swapped booklet pages.
                    HideFoldMark = pageLayout == ELogicalPageLayout.SideBySide ? logicalPages[splitIndex] == null : PageSimulation.GetPage2(sheetSide, PageSimulation.SwapBookletPages(logicalPages)) == null;
                    viewablePages = PrepareViewablePages(currentSheet, sheetSide, logicalPages, pageLayout, out pageUnitsSize);
                    // Booklet halves never get the fold layer. They also skip the staple layer
                    // when DisplayCoverPage reports a post-insert cover or a cover print on this
                    // sheet.
                    ApplyFold = false;
                    ApplyStaple = !DisplayCoverPage(currentSheet);
                }

                // Order matters. Each step wraps the current collection in a new one-item
                // collection, so later layers contain earlier ones and the post-insert cover ends
                // up outermost. Reordering these calls changes which simulation holds which. Every
                // step called here passes the size through unchanged.
                viewablePages = PreparedViewablePagesWithCenterFoldEraseRect(viewablePages, sheetSide, pageUnitsSize, out pageUnitsSize);

                if (ApplyStaple)
                {
                    viewablePages = PreparedViewablePagesWithStapleStyles(viewablePages, sheetSide, pageUnitsSize, HideFoldMark, out pageUnitsSize);
                }

                viewablePages = PrepareViewablePagesWithPunchedHoleRect(viewablePages, sheetSide, pageUnitsSize, out pageUnitsSize);
                // The tab layer sits between punch and fold. It takes no size and reports none, so
                // pageUnitsSize carries over untouched.
                viewablePages = PrepareViewablePagesWithTabSheet(viewablePages, sheetSide);

                if (ApplyFold)
                {
                    // PostInsertCover is still its initial value here, because nothing in this
                    // loop changes it.
                    viewablePages = PrepareViewablePagesWithFold(viewablePages, sheetSide, pageUnitsSize, PostInsertCover, out pageUnitsSize);
                }

                viewablePages = PrepareViewablePagesWithCoverSheet(viewablePages, sheetSide, pageUnitsSize, out pageUnitsSize);

                // One collection is added per sheet, in pop order, so the index in sheets follows
                // depth from the deepest child up.
                sheets.Add(viewablePages);

                // Each dimension keeps its own maximum. After sheets of 210 by 297 and 297 by 210,
                // the result is 297 by 297, which is larger than either sheet.
                if (simulatedSheetSideSize.Width < pageUnitsSize.Width || simulatedSheetSideSize.Height < pageUnitsSize.Height)
                {
                    simulatedSheetSideSize = new Size(Math.Max(simulatedSheetSideSize.Width, pageUnitsSize.Width), Math.Max(simulatedSheetSideSize.Height, pageUnitsSize.Height));
                }

                currentSheet = currentSheet.ChildSheet;
            }

            viewableRealSheetSize = simulatedSheetSideSize;

            return sheets;
        }

        /// <summary>
        /// Returns true when the sheet-level post-insert cover setting exists and is enabled, or
        /// when the front side is a CoverPrint side. It reads the sheet's settings, while the cover
        /// layer itself reads the side's settings. The front side is checked even when the back
        /// side is being previewed.
        /// </summary>
        private bool DisplayCoverPage(IPreviewDocumentSheet currentSheet)
        {
            bool postInsertCover = false;
            var cover = currentSheet.Settings.GetSetting(SettingNameEnum.PostInsertCoverSetting) as PostInsertCoverSetting;

            if (cover != null && cover.Enabled)
            {
                postInsertCover = true;
            }

            if (currentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.CoverPrint)
            {
                postInsertCover = true;
            }

            return postInsertCover;
        }

        /// <summary>
        /// Wraps the whole stack in a PostInsertCoverViewModel when the side has an enabled
        /// post-insert cover; otherwise it returns the input as is. The size is passed through in
        /// both cases.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePagesWithCoverSheet(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;

            var cover = sheetSide.Settings.GetSetting(SettingNameEnum.PostInsertCoverSetting) as PostInsertCoverSetting;

            if (cover != null && cover.Enabled)
            {
                secondViewablePages = new SimulationInfoCollection();

                PostInsertCoverViewModel previewInfo = new PostInsertCoverViewModel(cover, 0, _scale, viewablePages);
                secondViewablePages.Add(previewInfo);

                newPageUnitsSize = pageUnitsSize;
                viewablePages = secondViewablePages;
            }

            return viewablePages;
        }

        /// <summary>
        /// Wraps the pages in a ChildSheetOffsetViewModel when the side's OHP mode is OHPSheet.
        /// Both dimensions then grow by PreviewAreaViewConstants.OHPSheetOffset; with an offset of
        /// 10, a 210 by 297 size becomes 220 by 307. Any other mode, or a missing setting, leaves
        /// pages and size unchanged.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePagesWithOHPSheet(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;

            var ohpSetting = sheetSide.Settings.GetSetting(SettingNameEnum.OHPSetting) as OHPSetting;

            if (ohpSetting != null && ohpSetting.OHPMode == OHPEnum.OHPSheet)
            {
                secondViewablePages = new SimulationInfoCollection();

                ChildSheetOffsetViewModel ohPSheetInfo = new ChildSheetOffsetViewModel(ohpSetting, PreviewAreaViewConstants.OHPSheetOffset, _scale, viewablePages);
                secondViewablePages.Add(ohPSheetInfo);

                newPageUnitsSize = new Size(pageUnitsSize.Width + PreviewAreaViewConstants.OHPSheetOffset, pageUnitsSize.Height + PreviewAreaViewConstants.OHPSheetOffset);

                viewablePages = secondViewablePages;
            }

            return viewablePages;
        }

        /// <summary>
        /// Wraps the pages in a FoldSimulationViewModel when the side's FoldSetting is present and
        /// enabled, forwarding the cover flag unchanged. The size is not altered.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePagesWithFold(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, bool postInsertCover, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;

            var mediaSizeSetting = sheetSide.Settings.GetSetting(SettingNameEnum.FoldSetting) as FoldSetting;

            if (mediaSizeSetting != null && mediaSizeSetting.Enabled)
            {
                secondViewablePages = new SimulationInfoCollection();

                var foldInfo = new FoldSimulationViewModel(mediaSizeSetting, _scale, viewablePages, postInsertCover);
                secondViewablePages.Add(foldInfo);

                viewablePages = secondViewablePages;
            }

            return viewablePages;
        }

        /// <summary>
        /// Unlike the other layers, this one applies whenever a TabPageSetting is present. The
        /// rotation comes from whichever page the PageCollection enumerates first; for an empty
        /// collection it stays null and is passed on as null.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePagesWithTabSheet(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide)
        {
            SimulationInfoCollection secondViewablePages = viewablePages;
            RotationSetting rotationSetting = null;

            foreach (var page in sheetSide.PageCollection)
            {
                var previewPage = page.Key;
                rotationSetting = previewPage.Settings.GetSetting(SettingNameEnum.RotationSetting) as RotationSetting;
                break;
            }

            var tabPageSetting = sheetSide.Settings.GetSetting(SettingNameEnum.TabPageSetting) as TabPageSetting;

            if (tabPageSetting != null)
            {
                // The tab view model receives the layers built so far as its content, as the other
                // wrappers do.
                var tabPageInfo = new PageRegionViewModel(tabPageSetting, rotationSetting, _scale, viewablePages);
                secondViewablePages = new SimulationInfoCollection() { tabPageInfo };
            }

            return secondViewablePages;
        }

        /// <summary>
        /// Adds a PunchSimulationViewModel around the pages when the side's punched hole setting is
        /// present and enabled. The size is not changed.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePagesWithPunchedHoleRect(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;

            var punchedHoleSetting = sheetSide.Settings.GetSetting(SettingNameEnum.PunchedHoleSetting) as PunchedHoleSetting;

            if (punchedHoleSetting != null && punchedHoleSetting.Enabled)
            {
                var previewPunchedHolesInfo = new PunchSimulationViewModel(punchedHoleSetting, _scale, viewablePages);
                secondViewablePages = new SimulationInfoCollection();
                secondViewablePages.Add(previewPunchedHolesInfo);
                viewablePages = secondViewablePages;
            }

            return viewablePages;
        }

        /// <summary>
        /// Draws stapling only when it is enabled, except when an enabled center staple fold is
        /// combined with a Single staple type; in that case the input is returned unchanged.
        /// </summary>
        private SimulationInfoCollection PreparedViewablePagesWithStapleStyles(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, bool hideFoldMark, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;

            var stapleSetting = sheetSide.Settings.GetSetting(SettingNameEnum.StapleSetting) as StapleSetting;
            var centerStapleFoldSetting = sheetSide.Settings.GetSetting(SettingNameEnum.CenterStapleFoldSetting) as CenterStapleFoldSetting;

            if (stapleSetting != null && stapleSetting.Enabled)
            {
                // For example, a Single staple with center staple fold enabled is skipped, a
                // Single staple with that setting absent or disabled is drawn, and any other
                // staple type is drawn.
                if (centerStapleFoldSetting == null || !centerStapleFoldSetting.Enabled || stapleSetting.InfoType != StapleInfoType.Single)
                {
                    // hideFoldMark is passed to the staple view model, so booklet halves missing a
                    // second page show no fold mark there.
                    var previewStapleInfo = new StapleSimulationViewModel(stapleSetting, _scale, viewablePages, hideFoldMark);
                    secondViewablePages = new SimulationInfoCollection();
                    secondViewablePages.Add(previewStapleInfo);
                    viewablePages = secondViewablePages;
                }
            }

            return viewablePages;
        }

        /// <summary>
        /// Center erase is applied first, so it is the innermost finishing layer, directly around
        /// the base pages.
        /// </summary>
        private SimulationInfoCollection PreparedViewablePagesWithCenterFoldEraseRect(SimulationInfoCollection viewablePages, IPreviewDocumentSheetSide sheetSide, Size pageUnitsSize, out Size newPageUnitsSize)
        {
            SimulationInfoCollection secondViewablePages = null;
            newPageUnitsSize = pageUnitsSize;
            var centerEraseSetting = sheetSide.Settings.GetSetting(SettingNameEnum.CenterEraseSetting) as CenterEraseSetting;

            if (centerEraseSetting != null && centerEraseSetting.Enabled)
            {
                var previewCerterFoldEraseInfo = new CenterEraseViewModel(centerEraseSetting, _scale, viewablePages);
                secondViewablePages = new SimulationInfoCollection();
                secondViewablePages.Add(previewCerterFoldEraseInfo);
                viewablePages = secondViewablePages;
            }

            return viewablePages;
        }

        /// <summary>
        /// Base layer for the plain path; the sheet must have a MediaSizeSetting. Pages are placed
        /// at the offsets stored as dictionary values. An empty collection gets one border covering
        /// the whole media, so a blank sheet still shows. The SimulatedSheet is returned inside a
        /// one-item collection, so the finishing steps get the same shape on both paths.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePages(IPreviewDocumentSheet sheet, IPreviewDocumentSheetSide sheetSide, Dictionary<IPreviewPage, Point> pageCollection, out Size pageUnitsSize)
        {
            var mediaSizeSetting = sheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            // The scroll offset is zero here and the printable area comes from the side; the
            // side-by-side path uses the side's image shift and the full media instead.
            var simulationInfoCollection = new SimulatedSheet(mediaSizeSetting.EffectiveMediaSize, _scale, new ScrollOffsetViewModel(0, 0), GetPrintableArea(sheetSide), _pageInfo);

            if (pageCollection.Count > 0)
            {
                foreach (var page in pageCollection)
                {
                    var previewPage = page.Key;
                    var pageOffset = page.Value;

                    simulationInfoCollection.Add(GetSimulationPageView(previewPage, pageOffset, _scale));
                }
            }
            else
            {
                var simulationMediaOnlyPage = new PageBorderViewModel(mediaSizeSetting.EffectiveMediaSize, new Point(0, 0), _scale);
                simulationInfoCollection.Add(simulationMediaOnlyPage);
            }

            // The reported size is the sheet's full effective media size.
            pageUnitsSize = mediaSizeSetting.EffectiveMediaSize;
            return new SimulationInfoCollection() { simulationInfoCollection };
        }

        /// <summary>
        /// Plain pages are drawn with a transparent foreground and background and no border.
        /// </summary>
        private SheetImageViewModel GetSimulationPageView(IPreviewPage page, Point offset, PreviewScale scale)
        {
            return GetSimulationPageView(page, offset, scale, Brushes.Transparent, new Thickness(0), Brushes.Transparent);
        }

        /// <summary>
        /// Builds one page image. inputImageRotationDegrees is 90 when the media shape and the
        /// rotation disagree: landscape media with a rotation that is a multiple of 360, or
        /// portrait media with any other rotation. So 297 by 210 at 0 degrees gives 90, 210 by 297
        /// at 90 gives 90, and 210 by 297 at 0 gives 0. Square media or a missing setting gives 0.
        /// </summary>
        private SheetImageViewModel GetSimulationPageView(IPreviewPage page, Point offset, PreviewScale scale, System.Windows.Media.Brush foreground, Thickness borderThickness, System.Windows.Media.Brush background)
        {
            var rotationSetting = page.Settings.GetSetting(SettingNameEnum.RotationSetting) as RotationSetting;
            var mediaSizeSetting = page.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            var pageColorSetting = page.Settings.GetSetting(SettingNameEnum.PageColorSetting) as PageColorSetting;
            var qualitySetting = page.Settings.GetSetting(SettingNameEnum.TonerSaveSetting) as TonerSaveSetting;

            int imageRoationDegrees = 0;
            int inputImageRotationDegrees = 0;
            if (rotationSetting != null)
            {
                // The page's own rotation angle is passed separately from the 90-degree input
                // correction.
                imageRoationDegrees = rotationSetting.RotationAngle;
                if (mediaSizeSetting != null &&
                    ((mediaSizeSetting.EffectiveMediaSize.Width > mediaSizeSetting.EffectiveMediaSize.Height && rotationSetting.RotationAngle % 360 == 0) ||
                    (mediaSizeSetting.EffectiveMediaSize.Height > mediaSizeSetting.EffectiveMediaSize.Width && rotationSetting.RotationAngle % 360 != 0)))
                {
                    inputImageRotationDegrees = 90;
                }
            }

            // A transformer is created only when color or print quality differs from Normal. One
            // instance then carries both transforms, and it stays null when both are Normal.
            ImageColorTransformer imageColorTransformer = null;

            if (pageColorSetting != null && pageColorSetting.ColorTransform != ColorTransform.Normal)
            {
                imageColorTransformer = new ImageColorTransformer();
                imageColorTransformer.ColorTransform = pageColorSetting.ColorTransform;
            }

            if (qualitySetting != null && qualitySetting.PrintQualityTransform != PrintQualityTransform.Normal)
            {
                if (imageColorTransformer == null)
                {
                    imageColorTransformer = new ImageColorTransformer();
                }

                imageColorTransformer.PrintQualityTransform = qualitySetting.PrintQualityTransform;
            }

            // The page's own image shift, read from the page settings, is applied as an extra
            // offset. The page must carry a MediaSizeSetting, because its size is read here.
            SheetImageViewModel previewPageInfo = new SheetImageViewModel(page.GetXpsPackageReaderDelegate, new FixedPageSpecifier(page.GetXpsPackageReaderDelegate, page.FixedPageUri, imageColorTransformer), mediaSizeSetting.EffectiveMediaSize, offset, inputImageRotationDegrees, imageRoationDegrees, _scale, new Point(GetShiftOffsetSetting(page).HorizontalOffset, GetShiftOffsetSetting(page).VerticalOffset));
            return previewPageInfo;
        }

        /// <summary>
        /// Gives the size of one half of the sheet. Landscape halves the width and any other
        /// orientation halves the height: 420 by 297 landscape gives 210 by 297, and 210 by 297
        /// portrait gives 210 by 148.5.
        /// </summary>
        private Size GetPageUnitsSize(Size pagePrintableSize, OrientationEnum pageOrientation)
        {
            if (pageOrientation == OrientationEnum.Landscape)
            {
                return new Size(pagePrintableSize.Width / 2, pagePrintableSize.Height);
            }

            return new Size(pagePrintableSize.Width, pagePrintableSize.Height / 2);
        }

        /// <summary>
        /// Builds the fold line between the two halves. Portrait media gets a horizontal line at
        /// half height across the full width, and other orientations a vertical line at half width
        /// down the full height. For portrait 210 by 297, the line runs from (0, 148.5) to (210,
        /// 148.5).
        /// </summary>
        private ValleyFoldViewModel GetPreviewLogicalPageInfo(IPreviewDocumentSheet currentSheet)
        {
            var mediaInfo = currentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

            if (mediaInfo.MediaOrientation == OrientationEnum.Portrait)
            {
                return new ValleyFoldViewModel(new Point(0, mediaInfo.EffectiveMediaSize.Height / 2), new Point(mediaInfo.EffectiveMediaSize.Width, mediaInfo.EffectiveMediaSize.Height / 2), _scale);
            }
            else
            {
                var offset = mediaInfo.EffectiveMediaSize;
                return new ValleyFoldViewModel(new Point(offset.Width / 2, 0), new Point(mediaInfo.EffectiveMediaSize.Width / 2, mediaInfo.EffectiveMediaSize.Height), _scale);
            }
        }

        /// <summary>
        /// Side-by-side base layer for a booklet half; it reads indexes 0 and 1, so the array needs
        /// at least two entries. The sheet background is white only when both logical pages are
        /// present; otherwise it is transparent, so the missing half does not show as paper.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePages(IPreviewDocumentSheet sheet, IPreviewDocumentSheetSide sheetSide, BookletPage[] splitLogicalPages, out Size pageUnitsSize)
        {
            var mediaSizeSetting = sheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            var media = mediaSizeSetting.EffectiveMediaSize;
            var simulationInfoCollection = new SimulatedSheet(media, _scale, GetImageShiftOffset(sheetSide), new Rect(media), _pageInfo, Brushes.Transparent, new Thickness(0), splitLogicalPages[0] == null || splitLogicalPages[1] == null ? Brushes.Transparent : Brushes.White);

            if (splitLogicalPages.Length > 0)
            {
                // The first logical page always sits at the origin.
                Point pageOffset = new Point(0.0, 0.0);

                if (splitLogicalPages[0] != null)
                {
                    if (splitLogicalPages[0].PreviewPage != null)
                    {
                        simulationInfoCollection.Add(GetSimulationPageView(splitLogicalPages[0].PreviewPage, pageOffset, _scale, Brushes.Black, new Thickness(0), Brushes.White));
                    }
                    else
                    {
                        // A logical slot without a preview page is drawn as a blank half-size
                        // border, which keeps that half's outline visible.
                        simulationInfoCollection.Add(new PageBorderViewModel(GetPageUnitsSize(media, mediaSizeSetting.MediaOrientation), pageOffset, _scale, Brushes.Black, new Thickness(0), Brushes.White));
                    }
                }

                if (splitLogicalPages[1] != null)
                {
                    // The second page goes into the other half: landscape shifts it right by half
                    // the width, others shift it down by half the height. This matches
                    // GetPageUnitsSize and GetPreviewLogicalPageInfo.
                    if (mediaSizeSetting.MediaOrientation == OrientationEnum.Landscape)
                    {
                        var pageLayoutOffset = mediaSizeSetting.EffectiveMediaSize;
                        pageOffset = new Point(pageLayoutOffset.Width / 2, 0.0);
                    }
                    else
                    {
                        pageOffset = new Point(0.0, mediaSizeSetting.EffectiveMediaSize.Height / 2);
                    }

                    if (splitLogicalPages[1].PreviewPage != null)
                    {
                        simulationInfoCollection.Add(GetSimulationPageView(splitLogicalPages[1].PreviewPage, pageOffset, _scale, Brushes.Black, new Thickness(0), Brushes.White));
                    }
                    else
                    {
                        simulationInfoCollection.Add(new PageBorderViewModel(GetPageUnitsSize(media, mediaSizeSetting.MediaOrientation), pageOffset, _scale, Brushes.Black, new Thickness(0), Brushes.White));
                    }
                }
            }

            // As on the plain path, the reported size is the full media, not one half.
            pageUnitsSize = mediaSizeSetting.EffectiveMediaSize;
            return new SimulationInfoCollection() { simulationInfoCollection };
        }

        /// <summary>
        /// Chooses the base layer by layout: Overlap goes to PageSimulation, SideBySide to the
        /// overload above, and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private SimulationInfoCollection PrepareViewablePages(IPreviewDocumentSheet sheet, IPreviewDocumentSheetSide sheetSide, BookletPage[] splitLogicalPages, ELogicalPageLayout pageLayout, out Size pageUnitsSize)
        {
            SimulationInfoCollection vieawablePages;

            switch (pageLayout)
            {
                case ELogicalPageLayout.Overlap:
                    vieawablePages = PageSimulation.GetSimulatedPages(_scale, _pageInfo, sheet, sheetSide, splitLogicalPages, out pageUnitsSize);
                    break;
                case ELogicalPageLayout.SideBySide:
                    vieawablePages = PrepareViewablePages(sheet, sheetSide, splitLogicalPages, out pageUnitsSize);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The valley fold line is added only when both logical pages exist. It is appended
            // last, after the page layers in the same collection.
            if (splitLogicalPages[0] != null && splitLogicalPages[1] != null)
            {
                vieawablePages.Add(GetPreviewLogicalPageInfo(sheet));
            }

            return vieawablePages;
        }

        /// <summary>
        /// Reads the image shift from the sheet side's settings, giving zero offsets when the
        /// setting is absent or disabled. The side-by-side path uses it as the SimulatedSheet
        /// scroll offset.
        /// </summary>
        private ScrollOffsetViewModel GetImageShiftOffset(IPreviewDocumentSheetSide sheetSide)
        {
            var imageShiftSetting = sheetSide.Settings.GetSetting(SettingNameEnum.ImageShiftSetting) as ImageShiftSetting;

            if (imageShiftSetting != null && imageShiftSetting.Enabled)
            {
                return new ScrollOffsetViewModel(imageShiftSetting.HorizonalOffset, imageShiftSetting.VerticalOffset);
            }

            return new ScrollOffsetViewModel(0, 0);
        }

        /// <summary>
        /// Applies the same rule as GetImageShiftOffset, but reads the setting from one page's own
        /// settings.
        /// </summary>
        private ScrollOffsetViewModel GetShiftOffsetSetting(IPreviewPage page)
        {
            var shiftOffsetSetting = page.Settings.GetSetting(SettingNameEnum.ImageShiftSetting) as ImageShiftSetting;

            if (shiftOffsetSetting != null && shiftOffsetSetting.Enabled)
            {
                return new ScrollOffsetViewModel(shiftOffsetSetting.HorizonalOffset, shiftOffsetSetting.VerticalOffset);
            }

            return new ScrollOffsetViewModel(0, 0);
        }

        /// <summary>
        /// Uses the side's printable area setting when present. Otherwise it falls back to the
        /// whole media: a rect at 0,0 spanning EffectiveMediaSize, which then requires a side-level
        /// MediaSizeSetting.
        /// </summary>
        private Rect GetPrintableArea(IPreviewDocumentSheetSide sheetSide)
        {
            Rect printableArea;

            var printableAreaSetting = sheetSide.Settings.GetSetting(SettingNameEnum.PrintableAreaSetting) as PrintableAreaSetting;
            if (printableAreaSetting != null)
            {
                printableArea = printableAreaSetting.PrintableArea;
            }
            else
            {
                var media = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                printableArea = new Rect(media.EffectiveMediaSize);
            }

            return printableArea;
        }

        /// <summary>
        /// Appends entries in this fixed order. Each helper adds nothing when its setting is
        /// missing, so the list may be shorter, and the CoverType key can appear twice. Nothing
        /// here clears the list first.
        /// </summary>
        private void PopulatePageInfo(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            PopulateCopies(pageInfo, previewSheetSide);
            PopulateMediaSize(pageInfo, previewSheetSide);
            PopulateSort(pageInfo, previewSheetSide);
            PopulateBindingPosition(pageInfo, previewSheetSide);
            PopulateTonerSave(pageInfo, previewSheetSide);
            PopulateColorMode(pageInfo, previewSheetSide);
            PopulateInputTray(pageInfo, previewSheetSide);
            PopulateOutputTray(pageInfo, previewSheetSide);
            PopulateCoverType(pageInfo, previewSheetSide);
            PopulateMediaType(pageInfo, previewSheetSide);
        }

        /// <summary>
        /// The copy count is added as its plain ToString text.
        /// </summary>
        private void PopulateCopies(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var copySetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.CopySetting) as CopySetting;
            if (copySetting != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.Copies, copySetting.Copies.ToString()));
            }
        }

        private void PopulateMediaSize(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var sizeOfMediaSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            if (sizeOfMediaSetting != null)
            {
                // Microns are divided by 1000.0, so 210000 becomes 210. The result is formatted
                // with the current culture, together with the media size name.
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.MediaSize, String.Format(CultureInfo.CurrentCulture, StringResources.ћ(), sizeOfMediaSetting.MediaSizeName, sizeOfMediaSetting.MediaSizeWidthInMicrons / 1000.0, sizeOfMediaSetting.MediaSizeHeightInMicrons / 1000.0)));
            }
        }

        private void PopulateSort(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var sortSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.SortSetting) as SortSetting;
            if (sortSetting != null)
            {
                // Sort and binding position are added as their ToString text, with no localization
                // step.
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.Sort, sortSetting.Sort.ToString()));
            }
        }

        private void PopulateBindingPosition(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var bindingPositionSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
            if (bindingPositionSetting != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.BindingPosition, bindingPositionSetting.BindingPosition.ToString()));
            }
        }

        private void PopulateTonerSave(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var tonerSaveSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.TonerSaveSetting) as TonerSaveSetting;
            if (tonerSaveSetting != null)
            {
                // The toner save entry shows the print quality transform, the same value
                // GetSimulationPageView uses for image quality.
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.TonerSave, tonerSaveSetting.PrintQualityTransform.ToString()));
            }
        }

        /// <summary>
        /// Color mode is a per-page setting. The first page in enumeration order that has a
        /// PageColorSetting supplies the entry, and the loop stops there, so at most one entry is
        /// added.
        /// </summary>
        private void PopulateColorMode(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            foreach (var page in previewSheetSide.PageCollection)
            {
                var previewPage = page.Key;
                var colorModeSetting = previewPage.Settings.GetSetting(SettingNameEnum.PageColorSetting) as PageColorSetting;
                if (colorModeSetting != null)
                {
                    pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.ColorMode, colorModeSetting.ColorTransform.ToString()));
                    break;
                }
            }
        }

        private void PopulateInputTray(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var inputBinSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.InputBinSetting) as InputBinSetting;
            if (inputBinSetting != null)
            {
                // Tray names and the media type string are added as stored, without formatting.
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.InputTray, inputBinSetting.TrayName));
            }
        }

        private void PopulateOutputTray(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var outputBinSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.OutputBinSetting) as OutputBinSetting;
            if (outputBinSetting != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.OutputTray, outputBinSetting.TrayName));
            }
        }

        private void PopulateMediaType(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var mediaTypeSetting = previewSheetSide.Settings.GetSetting(SettingNameEnum.MediaTypeSetting) as MediaTypeSetting;
            if (mediaTypeSetting != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.MediaType, mediaTypeSetting.MediaType));
            }
        }

        /// <summary>
        /// Can add two CoverType entries: one from the plain cover setting, and one from the
        /// post-insert cover setting, which is formatted with the current culture.
        /// </summary>
        private void PopulateCoverType(ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheetSide previewSheetSide)
        {
            var coverSettingInfo = previewSheetSide.Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
            if (coverSettingInfo != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.CoverType, coverSettingInfo.CoverType.ToString()));
            }

            coverSettingInfo = previewSheetSide.Settings.GetSetting(SettingNameEnum.PostInsertCoverSetting) as PostInsertCoverSetting;

            if (coverSettingInfo != null)
            {
                pageInfo.Add(new KeyValuePair<EDocumentInfoType, string>(EDocumentInfoType.CoverType, String.Format(CultureInfo.CurrentCulture, StringResources.њ(), coverSettingInfo.CoverType)));
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The top sheet of the chain; its child sheets are reached through ChildSheet.
        /// </summary>
        private WELTAREL.PreviewDocument.IPreviewDocumentSheet _pereviewDocumentSheet;
        /// <summary>
        /// The side drawn for every sheet in the chain, and the side whose settings fill PageInfo.
        /// </summary>
        private ESheetSide _sheetSide;
        /// <summary>
        /// The scale passed to every view model built in this class.
        /// </summary>
        private PreviewScale _scale;
        /// <summary>
        /// Both of these are assigned once in the constructor and read through the public
        /// properties.
        /// </summary>
        private SimulationInfoCollection _viewableSheetSides;
        private Size _viewableSheetSideSize;
        #endregion
    }

    #endregion

}
