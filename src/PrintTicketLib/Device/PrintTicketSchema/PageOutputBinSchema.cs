using PrintTicketLib.TalbeDex.PrintTicketHandler;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    #region PageOutputBinSchema
    /// <summary>
    /// This class is the print ticket schema for PageOutputBin
    /// </summary>
    public class PageOutputBinSchema
    {
        #region public static variables
        /// <summary>
        /// Page Output Bin Feature
        /// </summary>
        public static string PAGEOUPUTBIN_FEATURE = "PageOutputBin";
        #endregion
    }
    #endregion
}
