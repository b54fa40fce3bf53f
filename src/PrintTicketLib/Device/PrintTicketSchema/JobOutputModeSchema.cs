/*
 * Holds a feature name and four option strings whose positions match EJobOutputModeOption, from
 * FaceDownOneN at 0 (also Min) to FaceUpNOne at 3, so Max equals the array length of 4.
 */
using System;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobOutputModeSchema
    {
        public static String JOBOUTPUTMODE_FEATURE = PrintTicketHandlers.StringTable.н();
        public static String[] JOBOUTPUTMODE_OPTIONS = { PrintTicketHandlers.StringTable.о(), PrintTicketHandlers.StringTable.п(), PrintTicketHandlers.StringTable.р(), PrintTicketHandlers.StringTable.с() };
        public enum EJobOutputModeOption
        {
            EJobOutputModeOptionMin = 0,
            FaceDownOneN = 0,
            FaceDownNOne,
            FaceUpOneN,
            FaceUpNOne,
            EJobOutputModeOptionMax
        }
    }
}
