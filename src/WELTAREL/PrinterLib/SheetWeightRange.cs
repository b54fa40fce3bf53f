namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// Class that specifies media weight ranges for media size limitations.
    /// </summary>
    public class SheetWeightRange
    {
        /// <summary>
        /// Min and Max are not checked against each other or against CoverSheetWeight.
        /// </summary>
        public double Min { get; set; }

        public double Max { get; set; }

        public double CoverSheetWeight { get; set; }
        
        public int CoverSheetCountLimit { get; set; }
    }
}
