using System;

namespace PrintTicketLib.TalbeDex.Schema
{
    public class KMPrintQualityResolutionSchema
    {
        #region Resolution option strings

        public static string PRINT_QUALITY_RESOLUTION_FEATURE = ("PrintQualityResolution");

        /// <summary>
        /// The set of options that can be specified as valid option settings for this Xps device.
        /// Each enum element has its literal string value as an element in this array.
        /// </summary>
        public static string[] PRINT_QUALITY_RESOLUTION_OPTIONS = { EPrintQualityResolutionOption.DPI_600.ToString(),
                                                  EPrintQualityResolutionOption.DPI_1200.ToString()};

        /// <summary>
        /// Parallel to PRINT_QUALITY_RESOLUTION_OPTIONS: index 1 is 1200 dpi for DPI_1200, so both
        /// arrays must be reordered together.
        /// </summary>
        public static Int32[] PRINT_RESOLUTION_OPTIONS = { 600, 1200 };

        #endregion

        #region Page print quality resolution settings

        /// <summary>
        /// Valid options for printquality resolution properties
        /// </summary>
        public enum EPrintQualityResolutionOption
        {
            /// <summary>
            /// Min shares the value 0 with DPI_600, and Max (2) is one past the last real option.
            /// </summary>
            EPrintQualityResolutionOptionMin, // does not have literal string match - for validation checks only
            DPI_600 = 0,
            DPI_1200,
            EPrintQualityResolutionOptionMax, // does not have literal string match - for validation checks only
        }

        #endregion
    }
}
