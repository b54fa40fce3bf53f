/*
 * Pairs the finishing enum with the feature name and option-name table used to read and write
 * finishing in a print ticket.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobFinishSchema
    {
        // Constructor
        public JobFinishSchema()
        {

        }

        // Finishing
        public enum EJobFinishOption
        {
            /// <summary>
            /// Min and None share the value 0, and Max equals the option count rather than naming a
            /// valid option.
            /// </summary>
            EJobFinishOptionMin = 0,
            None = 0,
            Left1Point = 1,
            Left1PointZero = 2,
            Right1Point = 3,
            Any2Point = 4,
            Center = 5,
            EJobFinishOptionMax = 6
        };

        public static string JOBFINISH_FEATURE = ElteVikTicketSchema.DEVMODE_FINISHED;

        /// <summary>
        /// Index order must follow the enum, so value n selects entry n. For example, Any2Point (4)
        /// selects the fifth entry, and the six entries match Max.
        /// </summary>
        public static string[] JOBFINISH_OPTIONS = new string[]
        {
            ElteVikTicketSchema.DEVMODE_FINISHED_NONE,
            ElteVikTicketSchema.DEVMODE_FINISHED_1_POINT_OPT2,
            ElteVikTicketSchema.DEVMODE_FINISHED_1_POINT_OPT3,
            ElteVikTicketSchema.DEVMODE_FINISHED_1_POINT_OPT4,
            ElteVikTicketSchema.DEVMODE_FINISHED_2_POINT_OPT2,
            ElteVikTicketSchema.DEVMODE_FINISHED_CENTER_BIND
        };
    }
}
