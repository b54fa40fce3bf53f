namespace WELTAREL.PrinterLib.DeviceOptions
{
    /// <summary>
    /// Represents Error Margin
    /// </summary>
    public class ErrorMargin
    {
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ErrorMargin()
        {
            
        }

        /// <summary>
        /// Overloaded Constructor
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        public ErrorMargin(int minimum, int maximum)
        {
            // Neither constructor checks that minimum does not exceed maximum. The default
            // constructor leaves both values at 0.
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        /// <summary>
        /// Sheet Edge Length Minimum
        /// </summary>
        public int Minimum
        {
            get;
            set;
        }

        /// <summary>
        /// Sheet Edge Length Maximum
        /// </summary>
        public int Maximum
        {
            get;
            set;
        }
    }
}
