namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// Class that specifies media size ranges limitations.
    /// </summary>
    public class SheetSizeRange
    {
        /// <summary>
        /// There are no setters, so these values are fixed by the constructor.
        /// </summary>
        double minWidth;
        double maxWidth;
        double minHeight;
        double maxHeight;

        public double MinWidth
        {
            get
            {
                return minWidth;
            }
        }

        public double MaxWidth
        {
            get
            {
                return maxWidth;
            }
        }

        public double MinHeight
        {
            get
            {
                return minHeight;
            }
        }

        public double MaxHeight
        {
            get
            {
                return maxHeight;
            }
        }

        /// <summary>
        /// Check if the width is within specific size range.
        /// </summary>
        public bool IsWithinWidthRange(double width)
        {
            // Both bounds are inclusive, so a width equal to minWidth or maxWidth passes. NaN
            // never passes.
            return width >= minWidth && width <= maxWidth;
        }

        /// <summary>
        /// Check if the height is within specific size range.
        /// </summary>
        public bool IsWithinHeightRange(double height)
        {
            return height >= minHeight && height <= maxHeight;
        }

        /// <summary>
        /// Check if the width and height both in ranges.
        /// </summary>
        /// <param name="width">specified width.</param>
        /// <param name="height">specified height.</param>
        /// <returns>True or false.</returns>
        public bool IsWithinRange(double width, double height)
        {
            return this.IsWithinWidthRange(width) && this.IsWithinHeightRange(height);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="minWidth">Given min width limitation.</param>
        /// <param name="minHeight">Given min height limitation.</param>
        /// <param name="maxWidth">Given max width limitation.</param>
        /// <param name="maxHeight">Given max height limitation.</param>
        public SheetSizeRange(double minWidth, double minHeight, double maxWidth, double maxHeight)
        {
            // Parameter order is min width, min height, max width, max height. Swapping a min and
            // a max yields a range that nothing passes.
            this.minWidth = minWidth;
            this.minHeight = minHeight;
            this.maxWidth = maxWidth;
            this.maxHeight = maxHeight;
        }

        public override bool Equals(object obj)
        {
            SheetSizeRange target = obj as SheetSizeRange;
            if (target == null)
            {
                return false;
            }

            // Exact double comparison, which GetHashCode relies on to give equal ranges equal
            // hashes.
            return (target.maxHeight == maxHeight &&
                    target.maxWidth == maxWidth &&
                    target.minHeight == minHeight &&
                    target.minWidth == minWidth);
        }

        public override int GetHashCode()
        {
            // XOR is order-blind: a min of 10 and max of 20 hash the same as a min of 20 and max
            // of 10, though the two are not equal.
            return this.minWidth.GetHashCode() ^
                   this.maxWidth.GetHashCode() ^
                   this.minHeight.GetHashCode() ^
                   this.maxHeight.GetHashCode();
        }
    }
}
