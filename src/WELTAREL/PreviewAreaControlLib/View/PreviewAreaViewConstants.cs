/*
 * Shared layout measures for the preview area: spread margin, offsets and a display limit for
 * stacked sheets, scrollbar sizes and the document margin.
 */
using System.Windows;

namespace WELTAREL.PreviewAreaControlLib.View
{
    public class PreviewAreaViewConstants
    {
        public static double SpreadViewMarginSize = 10;

        public static GridLength SpreadViewMarginGridLength = new GridLength(SpreadViewMarginSize);

        public static double MaxPISheetOffset = 100;
        public static int MaxDisplayedPISheets = 3;

        public static double OHPSheetOffset = 50;

        /// <summary>
        /// Built from the constant DocumentMargin, so it is 4 on every side.
        /// </summary>
        public static Thickness DocumentMarginThickness = new Thickness(DocumentMargin);

        public const double VerticalScrollbarWidth = 13;
        public const double HorizontalScrollbarHeight = 13;
        public const double DocumentMargin = 4;
    }
}
