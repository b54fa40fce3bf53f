namespace PrintTicketLib.Device.PrintTicketSchema
{
    /// <summary>
    /// Two Color Mode of job level
    /// </summary>
    public class JobTwoColorSchema 
    {
        // two color
        public static string JOBTWOCOLOR_FEATURE = "PsfJob_ADTTwoColor";

        /// <summary>
        /// Off and On index JOBTWOCOLOR_OPTIONS.
        /// </summary>
        public enum EJobTwoColorOption
        {
            EJobTwoColorOptionMin = 0,
            Off = 0,       // Off - JOB_NO_TWO_COLOR
            On,            // On - JOB_TEXT_TWO_COLOR
            EJobTwoColorOptionMax
        }
        public static string[] JOBTWOCOLOR_OPTIONS = { "ADTTwoColorOff", "ADTTwoColorOn" };

        // two color set color
        public static string JOBTWOCOLORCOLOR_FEATURE = "PsfJob_ADT_TwoColorColour";

        /// <summary>
        /// The Min member keeps the name EJobTwoColorOptionMin, not a "Color" name; the values
        /// index JOBTWOCOLORCOLOR_OPTIONS from BlackRed (0) to BlackMagenta (5).
        /// </summary>
        public enum EJobTwoColorColorOption
        {
            EJobTwoColorOptionMin = 0,
            BlackRed = 0,      // Red - JOB_RED_TWO_COLOR
            BlackBlue,      // Blue - JOB_BLUE_TWO_COLOR
            BlackGreen,     // Green - JOB_GREEN_TWO_COLOR
            BlackYellow,    // Yellow - JOB_YELLOW_TWO_COLOR
            BlackCyan,      // Cyan - JOB_CYAN_TWO_COLOR
            BlackMagenta,   // Magenta - JOB_MAGENTA_TWO_COLOR
            EJobTwoColorOptionMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            brown
        }
        public static string[] JOBTWOCOLORCOLOR_OPTIONS = { "WIAIDepthBlackRed", 
                                                           "WIAIDepthBlackBlue", 
                                                           "WIAIDepthBlackGreen",
                                                           "WIAIDepthBlackYellow",
                                                           "WIAIDepthBlackCyan",
                                                           "WIAIDepthBlackMagenta" };

    }

}
