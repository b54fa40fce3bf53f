/*
 * Holds a feature name and three option strings whose array positions match
 * EJobFeedDirectionOption. Auto is at 0 and is also the Min value, followed by LEF and SEF, so Max
 * equals the array length of 3.
 */
using System;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobFeedDirectionSchema
    {
        public static String JOBFEEDDIRECTION_FEATURE = PrintTicketHandlers.StringTable.я();
        public static String[] JOBFEEDDIRECTION_OPTIONS = { PrintTicketHandlers.StringTable.ё(), PrintTicketHandlers.StringTable.ђ(), PrintTicketHandlers.StringTable.ѓ() };
        public enum EJobFeedDirectionOption
        {
            EJobFeedDirectionOptionMin = 0,
            Auto = 0, //Auto
            LEF,
            SEF,
            EJobFeedDirectionOptionMax
        }
    }
}
