/*
 * Pairs a SheetSizeRange with a maximum sheet count. Every size property and range check is
 * answered by the wrapped range, and the count is kept as given. Both are set only in the
 * constructor, so an instance does not change after creation.
 */
namespace SheetLimits
{
    using WELTAREL.PrinterLib;

    internal class SheetSizeLimits
    {
        private SheetSizeRange sizeRange;
        private int maxSheetCount;

        public double MinWidth
        {
            get
            {
                return this.sizeRange.MinWidth;
            }
        }

        public double MinHeight
        {
            get
            {
                return this.sizeRange.MinHeight;
            }
        }

        public double MaxWidth
        {
            get
            {
                return this.sizeRange.MaxWidth;
            }
        }

        public double MaxHeight
        {
            get
            {
                return this.sizeRange.MaxHeight;
            }
        }

        public int MaxSheetCount
        {
            get
            {
                return this.maxSheetCount;
            }
        }

        public bool IsWithinWidthRange(double width)
        {
            return this.sizeRange.IsWithinWidthRange(width);
        }

        public bool IsWithinHeightRange(double height)
        {
            return this.sizeRange.IsWithinHeightRange(height);
        }

        /// <summary>
        /// Both bounds are inclusive: with widths 100 to 300, a width of exactly 300 passes, while
        /// 300.1 fails.
        /// </summary>
        public bool IsWithinRange(double width, double height)
        {
            return this.sizeRange.IsWithinRange(width, height);
        }

        /// <summary>
        /// The bounds are not checked here; if a minimum exceeds its maximum, no value can pass
        /// that check.
        /// </summary>
        public SheetSizeLimits(double minWidth, double minHeight, double maxWidth, double maxHeight, int maxSheetCount)
        {
            this.sizeRange = new SheetSizeRange(minWidth, minHeight, maxWidth, maxHeight);
            this.maxSheetCount = maxSheetCount;
        }
	}
}
