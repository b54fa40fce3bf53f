/*
 * Holds the names for a scaling feature, its scored property, a scale feature and an initial
 * parameter, plus two option strings whose positions match EScalingOption: Auto at 0 (also Min)
 * and Manual at 1. Max therefore equals the array length of 2.
 */
using System;

namespace PrintTicketLib.TalbeDex.Schema
{
    public class KMScalingSchema
    {
        public static String SCALING_FEATURE = PrintTicketHandlers.StringTable.ь();
        public static String SCALING_SCORED_PROPERTY = PrintTicketHandlers.StringTable.pv();

        public static String SCALING_SCALE_FEATURE = PrintTicketHandlers.StringTable.э();

        public static String SCALING_PARAM_INIT = PrintTicketHandlers.StringTable.ю();
        
        public static String[] SCALING_OPTIONS = { PrintTicketHandlers.StringTable.С(), PrintTicketHandlers.StringTable.pz() };
        public enum EScalingOption
        {
            EScalingOptionMin = 0,
            Auto = 0,
            Manual,
            EScalingOptionMax
        }
    }
}
