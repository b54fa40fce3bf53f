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
        /// Builds the single simulated sheet for one sheet side: either a first-page image or a
        /// blank eject-message area, scaled by the preview scale.
        /// </summary>
        public static SimulationInfoCollection GetSimulatedPages(PreviewScale scale, ObservableCollection<KeyValuePair<EDocumentInfoType, string>> pageInfo, IPreviewDocumentSheet sheet, IPreviewDocumentSheetSide sheetSide, BookletPage[] logicalPages, out Size effectiveSize)
        {
            // update for MFP UI model change
            logicalPages = PageSimulation.SwapBookletPages(logicalPages);            

            // The sheet must carry a MediaSizeSetting, because the as-cast result is dereferenced
            // without a check.
            MediaSizeSetting msSetting = sheet.Settings.GetSetting(SettingNameEnum.MediaSize) as MediaSizeSetting;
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
                object imageSheetImage = PageSimulation.CreateFirstPageVisual(logicalPages, default(Point), msSetting.EffectiveMediaSize, scale);

                printableArea.Add(imageSheetImage);
            }
            else
            {
                // When neither page has a preview, a blank white border fills the visible area in
                // place of the page image.
                Rect validRect = PageSimulation.GetVisibleArea(sheetSide, logicalPages, true);

                Size ejectMessageSize = validRect.Size;
                Point position = validRect.Location;

                PageBorderViewModel ejectMessage = new PageBorderViewModel(ejectMessageSize, position, scale,
                    Brushes.Transparent,
                    new Thickness(0),
                    Brushes.White);
                printableArea.Add(ejectMessage);
            }

            effectiveSize = msSetting.EffectiveMediaSize;

            // printable area rect
            return new SimulationInfoCollection(){printableArea};
        }

        public static BookletPage GetPage1(IPreviewDocumentSheetSide sheetSide, BookletPage[] splitPages)
        {
            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSize) as MediaSizeSetting;

            // Any orientation other than portrait reverses which split page counts as the first.
            if (msSetting.MediaOrientation != OrientationEnum.Portrait)
            {
                return splitPages[1];
            }
            else
            {
                return splitPages[0];
            }
        }

        public static BookletPage GetPage2(IPreviewDocumentSheetSide sheetSide, BookletPage[] splitPages)
        {
            MediaSizeSetting msSetting = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSize) as MediaSizeSetting;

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
        /// Only the first two entries are swapped; any further entries stay null in the new array.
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
