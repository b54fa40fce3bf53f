/*
 * Defines the pile-mode enum together with its feature name and a two-entry option table.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobPileModeSchema
    {
        // Constructor
        public JobPileModeSchema()
        {

        }

        // Pile mode
        public enum EJobPileModeOption
        {
            EJobPileModeOptionMin = 0,
            Off = 0,
            On = 1,
            EJobPileModeOptionMax = 2
        };

        /// <summary>
        /// Pile mode is stored under the DEVMODE_FEED_DIRECTION feature name. Off maps to index 0
        /// and On to index 1 of the table below.
        /// </summary>
        public static string JOBPILEMODE_FEATURE = ElteVikTicketSchema.DEVMODE_FEED_DIRECTION;

        public static string[] JOBPILEMODE_OPTIONS = new string[]
        {
            ElteVikTicketSchema.DEVMODE_FEED_DIRECTION_PILE,
            ElteVikTicketSchema.DEVMODE_FEED_DIRECTION_PILE_ALTERNATE
        };
    }
}
