/*
 * Defines the PageForceFrontSide feature name and its option strings, indexed by enum value: None
 * (0) gives "None" and ForceFrontSide (1) gives "ForceFrontSide". Max (2) equals the array length.
 */
using System;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class PageForceFrontSideSchema
    {
        #region Public Enums

        public enum EPageForceFrontSideOption
        {
            EPageForceFrontSideOptionMin = 0,
            None = 0,
            ForceFrontSide,
            EPageForceFrontSideOptionMax
        }

        #endregion

        #region Constructor
        
        public PageForceFrontSideSchema()
        {
        }
        #endregion

        
        public static String PAGEFORCEFRONTSIDE_FEATURE                = "PageForceFrontSide";
        public static String[] PAGEFORCEFRONTSIDE_OPTIONS              = new String[] { "None", "ForceFrontSide" };
    }
}
