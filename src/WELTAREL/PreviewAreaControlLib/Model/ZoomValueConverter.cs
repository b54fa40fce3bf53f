namespace WELTAREL.PreviewAreaControlLib.Model
{
    using System;
    using System.Linq;

    /// <summary>
    /// convert uint to double.
    /// and convert double to uint
    /// </summary>
    public class ZoomValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZoomValueConverter"/> class.
        /// </summary>
        public ZoomValueConverter()
        {
        }

        /// <summary>
        /// count percent from a uint zoom value
        /// </summary>
        /// <param name="uintValue">uint value to be converted</param>
        /// <returns>converted percent value</returns>
        public double UintToPercent(uint uintValue)
        {
            // The stored value 1000 means 100 percent. Example: 125 gives 12.5.
            return uintValue / 10d;
        }

        /// <summary>
        /// count uint value from percent value
        /// </summary>
        /// <param name="percentValue">percent value to be converted.</param>
        /// <returns>converted uint value</returns>
        public uint PercentToUint(double percentValue)
        {
            uint uintValue = 0;
            try
            {
                // The result is rounded to the nearest integer. Example: 12.5 percent gives 125.
                // Negative or too-large percentages throw OverflowException and end up as
                // uint.MaxValue.
                uintValue = Convert.ToUInt32(percentValue * 10);
            }
            catch (OverflowException)
            {
                uintValue = uint.MaxValue;
            }

            return uintValue;
        }
    }
}
