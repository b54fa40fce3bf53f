/*
 * Defines the DocumentCollate feature name and its option strings. The enum values index the
 * option array: Uncollated (0) maps to "Uncollated" and Collated (1) to "Collated". The Max
 * member, 2, equals the array length.
 */
using System;

using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class DocumentCollateSchema
    {
        #region Public Enums
                
        public enum EDocumentCollateOption
        {
            EDocumentCollateOptionMin = 0,
            Uncollated = 0,
            Collated,
            EDocumentCollateOptionMax
        }
        #endregion

        #region
        public DocumentCollateSchema()
        {
            
        }
        #endregion

        public static String DOCUMENTCOLLATE_FEATURE                    = "DocumentCollate";
        public static String[] DOCUMENTCOLLATE_OPTIONS                  = new String[] { "Uncollated", "Collated" };
    }
}
