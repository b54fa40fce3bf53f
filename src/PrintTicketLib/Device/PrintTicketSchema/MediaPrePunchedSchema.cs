/*
 * Holds a feature-name field and an enum with OFF at 0 (also the Min value), ON at 1 and Max at 2;
 * no option strings are declared beside them.
 */
using System;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class MediaPrePunchedSchema
    {
        public static String MEDIAPREPUNCHED_FEATURE = ""; 
        public enum EMediaPrePunchedOption
        {
            EMediaPrePunchedOptionMin = 0,
            MediaPrePunchedOFF = 0, 
            MediaPrePunchedON,
            EMediaPrePunchedOptionMax
        }
    }
}
