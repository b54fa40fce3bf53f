namespace PrintTicketLib.TalbeDex.Schema
{
    public class SybeTecSchema
    {
        #region Option Strings
        /// <summary>
        /// Name of the PrintCapability that is PageSize
        /// </summary>
        public static string PAGESIZE_FEATURE = ("PageSize");
		public static string OUTPUT_PAGESIZE_FEATURE = ("OutputPageSize");
		public static string OUTPUT_HALFPAGESIZE_FEATURE = ("OutputHalfpageSize");

        /// <summary>
        /// Namespaces of PrintFeatureOption Properties for PageSize
        /// </summary>
        public static string[] PAGESIZE_PROPS =
            {
                "MediaSizeWidth",
                "MediaSizeHeight",
                "MediaSizeWidthDot",
                "MediaSizeHeightDot",
                "MediaSizePrintableWidthDot",
                "MediaSizePrintableHeightDot",
                "MediaSizeMarginDot",
                "MediaSizePrintTicketName"
            };
		/// <summary>
		/// Index i lines up with EOutputPageSizeProps. The last entry keeps the unprefixed
		/// "MediaSizePrintTicketName", which differs from the enum name
		/// OutputMediaSizePrintTicketName, so name matching by string fails for that entry.
		/// </summary>
		public static string[] OUTPUT_PAGESIZE_PROPS =
            {
                "OutputMediaSizeWidth",
                "OutputMediaSizeHeight",
                "OutputMediaSizeWidthDot",
                "OutputMediaSizeHeightDot",
                "OutputMediaSizePrintableWidthDot",
                "OutputMediaSizePrintableHeightDot",
                "OutputMediaSizeMarginDot",
                "MediaSizePrintTicketName"
            };
		/// <summary>
		/// Uses the same index layout as EOutputPageSizeProps, because no half-page enum exists. It
		/// shares the last entry "MediaSizePrintTicketName" with the other two arrays.
		/// </summary>
		public static string[] OUTPUT_HALFPAGESIZE_PROPS =
            {
                "OutputHalfpageSizeWidth",
                "OutputHalfpageSizeHeight",
                "OutputHalfpageSizeWidthDot",
                "OutputHalfpageSizeHeightDot",
                "OutputHalfpageSizePrintableWidthDot",
                "OutputHalfpageSizePrintableHeightDot",
                "OutputHalfpageSizeMarginDot",
                "MediaSizePrintTicketName"
            };
		
		public static string CUSTOM_PAPER_SIZE_NAME = ("KM_CustomPageSize");
		public static string USE_PAPER_SIZE_NAME = ("UsePaperSize");
		public static string PAPER_SIZE_TWICE_NAME = ("PaperSize_Twice");
		/// <summary>
		/// Order must match ETabSizeOption, so index 0 is TabSizeFBA4Tab.
		/// </summary>
		public static string[] TAB_PAGESIZE_OPTIONS = { ETabSizeOption.TabSizeFBA4Tab.ToString(), ETabSizeOption.TabSizeFBLetterTab.ToString() };
        #endregion

        #region PageSize

        /// <summary>
        /// Valid options for PageSize PrintCapability properties
        /// </summary>
        public enum EPageSizeProps
        {
            /// <summary>
            /// Min (0) is an inclusive lower bound and Max (8) is exclusive, which matches the
            /// eight entries of PAGESIZE_PROPS.
            /// </summary>
            EPageSizePropsMin,     // Does not have literal string match - for validation checks only
            MediaSizeWidth = 0,
            MediaSizeHeight,
            MediaSizeWidthDot,
            MediaSizeHeightDot,
            MediaSizePrintableWidthDot,
            MediaSizePrintableHeightDot,
            MediaSizeMarginDot,
            MediaSizePrintTicketName,
            EPageSizePropsMax,     // Does not have literal string match - for validation checks only     
        }
		/// <summary>
        /// Valid options for PageSize PrintCapability properties
        /// </summary>
        public enum EOutputPageSizeProps
        {
            EOutputPageSizePropsMin,     // Does not have literal string match - for validation checks only
            OutputMediaSizeWidth = 0,
            OutputMediaSizeHeight,
            OutputMediaSizeWidthDot,
            OutputMediaSizeHeightDot,
            OutputMediaSizePrintableWidthDot,
            OutputMediaSizePrintableHeightDot,
            OutputMediaSizeMarginDot,
            OutputMediaSizePrintTicketName,
            EOutputPageSizePropsMax,     // Does not have literal string match - for validation checks only     
        }
		public enum ETabSizeOption
        {
            ETabSizeOptionMin,     // Does not have literal string match - for validation checks only
            TabSizeFBA4Tab = 0,
            TabSizeFBLetterTab,
            ETabSizeOptionMax,     // Does not have literal string match - for validation checks only                
        }
        #endregion
    }
}
