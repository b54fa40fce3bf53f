/*
 * Sets a printable area on each side of a sheet from the side's media size and the device's
 * margins for that paper. Each side's media size picks the device's paper entry. That entry's four
 * margins are turned from dots into 96-per-inch units and cut from the effective media size. The
 * new area replaces any printable area the side already had.
 */
using System.Windows;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Customize;

namespace FoldProcessing
{
    partial class PassthroughOperator
    {
        /// <summary>
        /// Each side's printable area: its sheet less the margins the device gives for the paper
        /// size, in dots at DEFAULT_POINTLIST_LIMIT dots per inch; a paper the device does not
        /// know has DEFAULT_SHEETLIST_LIMIT dots on every edge.
        /// </summary>
        private void ProcessSheet(IWritablePreviewDocumentSheet sheet)
        {
            foreach (IWritablePreviewDocumentSheetSide side in new IWritablePreviewDocumentSheetSide[] { sheet.GetFrontSide(), sheet.GetBackSide() })
            {
                MediaSizeSetting mediaSize = side != null ? side.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting : null;
                if (mediaSize == null)
                {
                    continue;
                }
                PaperSize paperSize = deviceInfo.GetPaperSizeInfo(mediaSize.MediaSizeNamespace, mediaSize.MediaSizeName);
                bool known = paperSize.Id != null;
                double left = DotsToPixels(known ? paperSize.MarginDotsLeft : DEFAULT_SHEETLIST_LIMIT);
                double top = DotsToPixels(known ? paperSize.MarginDotsTop : DEFAULT_SHEETLIST_LIMIT);
                double right = DotsToPixels(known ? paperSize.MarginDotsRight : DEFAULT_SHEETLIST_LIMIT);
                double bottom = DotsToPixels(known ? paperSize.MarginDotsBottom : DEFAULT_SHEETLIST_LIMIT);
                Size size = mediaSize.EffectiveMediaSize;
                // Max keeps the width and height from going negative when the margins exceed the
                // sheet: a sheet 100 wide with 60 left and 50 right gives 0, not -10.
                Rect printableArea = new Rect(left, top, System.Math.Max(0, size.Width - left - right), System.Math.Max(0, size.Height - top - bottom));
                side.WritableSettings.RemoveSetting(SettingNameEnum.PrintableAreaSetting);
                side.WritableSettings.AddSetting(SettingNameEnum.PrintableAreaSetting, new PrintableAreaSetting(printableArea));
            }
        }

        private static double DotsToPixels(ulong dots)
        {
            // Multiplying by 96.0 makes the arithmetic double, so nothing truncates: 300 dots at
            // 600 dots per inch give 48.
            return dots * 96.0 / DEFAULT_POINTLIST_LIMIT;
        }
    }
}
