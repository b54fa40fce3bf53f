namespace SheetLimits
{
    /// <summary>
    /// This class contains the limitation of maximun sheets and the weight range of media that stapling supported
    /// </summary>
    internal class SheetLimit2
    {
        /// <summary>
        /// Holds a weight range and a maximum sheet count, fixed at construction.
        /// </summary>
        private int minWeight;

        private int maxWeight;
        private int maxSheetCount;

        public int MinWeight
        {
            get { return minWeight; }
        }

        public int MaxWeight
        {
            get { return maxWeight; }
        }

        public int MaxSheetCount
        {
            get { return maxSheetCount; }
        }

        /// <summary>
        /// No check is made that the minimum is below the maximum.
        /// </summary>
        public SheetLimit2(int minWeight, int maxWeight, int maxSheetCount)
        {
            this.minWeight = minWeight;
            this.maxWeight = maxWeight;
            this.maxSheetCount = maxSheetCount;
        }
    }
}
