namespace PrintTicketLib.Device.PrintTicketSchema
{
    #region PageResolutionSchema
    /// <summary>
    /// This class is the print ticket schema for PageResolution
    /// </summary>
    public class PageResolutionSchema
    {
        #region public static variables
        /// <summary>
        /// PageResolution feature
        /// </summary>
        public static string PAGERESOLUTION_FEATURE =
            "PageResolution";
        /// <summary>
        /// PageResolution resolution x
        /// </summary>
        public static string PAGERESOLUTION_RESOLUTIONX_PROPERTY =
            "ResolutionX";
        /// <summary>
        /// PageResolution resolution y
        /// </summary>
        public static string PAGERESOLUTION_RESOLUTIONY_PROPERTY =
            "ResolutionY";
        #endregion
    }
    #endregion
}
