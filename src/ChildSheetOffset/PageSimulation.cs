/*
 * Builds the preview of one side of a folded booklet sheet as a single simulated sheet.
 * GetSimulatedPages first swaps the two logical page entries, then sizes the sheet from the media
 * size setting and asks GetPrintableArea and GetVisibleArea for its areas. GetVisibleArea uses
 * GetPage1 and GetPage2 to decide which entry sits in which half, and that choice depends on media
 * orientation. The sheet then gets one of two things: the image of the first entry that has one,
 * from CreateFirstPageVisual, or a plain white box over the part of the sheet the set entries
 * occupy. Every method here that reads the media size setting needs it to be present.
 */
namespace ChildSheetOffset
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Media;

    using WELTAREL.PreviewAreaControlLib.Model;
    using WELTAREL.PreviewAreaControlLib.ViewModel;
    using WELTAREL.PreviewAreaControlLib.ViewModel.DeviceSimulation;
    using WELTAREL.PreviewDocument;
    using WELTAREL.PreviewDocument.Settings;

    partial class PageSimulation
    {
        /// <summary>
        /// Returns a collection holding one simulated sheet and reports the effective media size
        /// through effectiveSize. logicalPages needs at least two entries, and only the first two
        /// are read.
        /// </summary>
        public static SimulationInfoCollection GetSimulatedPages(PreviewScale scale, ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheet sheet, IPreviewDocumentSheetSide sheetSide, BookletPage[] logicalPages, out Size effectiveSize)
        {
            // update for MFP UI model change
            logicalPages = PageSimulation.SwapBookletPages(logicalPages);            

            // The media size is read from the sheet's settings here, while the area helpers read
            // it from the sheet side's settings.
            MediaSizeSetting msSetting = sheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            Size sheetSize = msSetting.EffectiveMediaSize;

            // printable area rect
            SimulatedSheet printableArea = new SimulatedSheet(
                sheetSize,
                scale,
                new ScrollOffsetViewModel(0d, 0d),
                PageSimulation.GetPrintableArea(sheetSide, logicalPages),
                    pageInfo,
                    //BorderBrush
                    Brushes.Transparent,
                    //Thickness
                    new Thickness(0),
                    //Background
                    Brushes.White,
                    //VisibleArea
                    PageSimulation.GetVisibleArea(sheetSide, logicalPages, false));
            
            // eject message or first page visual
            if (logicalPages[0] != null && logicalPages[0].PreviewPage != null ||
                logicalPages[1] != null && logicalPages[1].PreviewPage != null)
            {
                // After the swap, the visual comes from the caller's second entry when it has a
                // page image, otherwise from the caller's first. It is placed at the origin and
                // sized to the whole media, not to the visible half.
                object imageSheetImage = PageSimulation.CreateFirstPageVisual(logicalPages, default(Point), msSetting.EffectiveMediaSize, scale);

                printableArea.Add(imageSheetImage);
            }
            else
            {
                // No entry has a page image on this path, so blankPages is true. Entries that are
                // set but empty still count, and the box covers their half, or the whole sheet
                // when both or neither are set.
                Rect validRect = PageSimulation.GetVisibleArea(sheetSide, logicalPages, true);

                Size ejectMessageSize = validRect.Size;
                Point position = validRect.Location;

                PageBorderViewModel ejectMessage = new PageBorderViewModel(ejectMessageSize, position, scale,
                    Brushes.Transparent,
                    new Thickness(0),
                    Brushes.White);
                printableArea.Add(ejectMessage);
            }

            // effectiveSize reports the full media size, whatever part of it is visible.
            effectiveSize = msSetting.EffectiveMediaSize;

            // printable area rect
            return new SimulationInfoCollection(){printableArea};
        }

        /// <summary>
        /// Returns the entry shown in the first half of the sheet: entry 1 unless the media is
        /// portrait, entry 0 for portrait. GetPage2 returns the other entry, so the two never pick
        /// the same one.
        /// </summary>
        public static BookletPage GetPage1(IPreviewDocumentSheetSide sheetSide, BookletPage[] splitPages)
        {
            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

            if (msSetting.MediaOrientation != OrientationEnum.Portrait)
            {
                return splitPages[1];
            }
            else
            {
                return splitPages[0];
            }
        }

        /// <summary>
        /// Mirror of GetPage1: returns entry 0 unless the media is portrait, and entry 1 for
        /// portrait.
        /// </summary>
        public static BookletPage GetPage2(IPreviewDocumentSheetSide sheetSide, BookletPage[] splitPages)
        {
            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

            if (msSetting.MediaOrientation != OrientationEnum.Portrait)
            {
                return splitPages[0];
            }
            else
            {
                return splitPages[1];
            }
        }

        /// <summary>
        /// The printable area set on the sheet side, or the whole sheet when none is set.
        /// </summary>
        public static Rect GetPrintableArea(IPreviewDocumentSheetSide sheetSide, BookletPage[] logicalPages)
        {
            // The as-cast gives null when the setting is absent or of another type, and a null
            // printable area setting falls back to the whole sheet below.
            PrintableAreaSetting printableAreaSetting = sheetSide.Settings.GetSetting(SettingNameEnum.PrintableAreaSetting) as PrintableAreaSetting;
            if (printableAreaSetting != null)
            {
                return printableAreaSetting.PrintableArea;
            }

            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            // A Rect built from a Size starts at the origin, so the fallback covers the sheet from
            // (0,0).
            return new Rect(msSetting.EffectiveMediaSize);
        }

        /// <summary>
        /// The part of the folded sheet that shows: page 1 takes the first half (the left half of a
        /// landscape sheet, the top half of a portrait one) and page 2 the second. The whole sheet
        /// shows when both halves have a page, one half when only it has one. A page counts when its
        /// entry is set and, unless blankPages, when it has a page image.
        /// </summary>
        public static Rect GetVisibleArea(IPreviewDocumentSheetSide sheetSide, BookletPage[] logicalPages, bool blankPages)
        {
            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            Size sheetSize = msSetting.EffectiveMediaSize;

            BookletPage page1 = PageSimulation.GetPage1(sheetSide, logicalPages);
            BookletPage page2 = PageSimulation.GetPage2(sheetSide, logicalPages);
            // With blankPages false, only entries with a preview page count; with true, any
            // non-null entry counts.
            bool hasPage1 = page1 != null && (blankPages || page1.PreviewPage != null);
            bool hasPage2 = page2 != null && (blankPages || page2.PreviewPage != null);

            Rect firstHalf;
            Rect secondHalf;
            // Example: a landscape 800×600 sheet splits into (0,0,400,600) and (400,0,400,600),
            // and a portrait 600×800 sheet into (0,0,600,400) and (0,400,600,400). Any orientation
            // other than Landscape splits the sheet into top and bottom.
            if (msSetting.MediaOrientation == OrientationEnum.Landscape)
            {
                firstHalf = new Rect(0d, 0d, sheetSize.Width / 2, sheetSize.Height);
                secondHalf = new Rect(sheetSize.Width / 2, 0d, sheetSize.Width / 2, sheetSize.Height);
            }
            else
            {
                firstHalf = new Rect(0d, 0d, sheetSize.Width, sheetSize.Height / 2);
                secondHalf = new Rect(0d, sheetSize.Height / 2, sheetSize.Width, sheetSize.Height / 2);
            }

            if (hasPage1 && !hasPage2)
            {
                return firstHalf;
            }
            if (hasPage2 && !hasPage1)
            {
                return secondHalf;
            }
            // Reached when both halves count and also when neither does, so a side with no counted
            // page shows the whole sheet.
            return new Rect(sheetSize);
        }

        /// <summary>
        /// The image of the first page that has one (entry 0, else entry 1), placed at position
        /// with the given size.
        /// </summary>
        public static object CreateFirstPageVisual(BookletPage[] logicalPages, Point position, Size size, PreviewScale scale)
        {
            // Falls back to entry 1 without checking it, so the caller must make sure entry 0 or
            // entry 1 has a preview page, as GetSimulatedPages does.
            IPreviewPage page = logicalPages[0] != null && logicalPages[0].PreviewPage != null ? logicalPages[0].PreviewPage : logicalPages[1].PreviewPage;

            RotationSetting rotationSetting = page.Settings.GetSetting(SettingNameEnum.RotationSetting) as RotationSetting;
            // A page with no rotation setting is drawn unrotated.
            double rotationAngle = rotationSetting != null ? rotationSetting.RotationAngle : 0d;

            return new SheetImageViewModel(
                page.GetXpsPackageReaderDelegate,
                new WELTAREL.Rasterizer.FixedPageSpecifier(page.GetXpsPackageReaderDelegate, page.FixedPageUri),
                size,
                position,
                0d,
                rotationAngle,
                scale,
                new Point());
        }

        /// <summary>
        /// Returns a new array of the same length with entries 0 and 1 exchanged. Entries from
        /// index 2 on stay null in the copy, and the input array is left untouched; for example,
        /// [A, B, C] becomes [B, A, null].
        /// </summary>
        public static BookletPage[] SwapBookletPages(BookletPage[] pages)
        {
            BookletPage[] retValue = new BookletPage[pages.Length];

            retValue[0] = pages[1];
            retValue[1] = pages[0];

            return retValue;
        }
    }
}
