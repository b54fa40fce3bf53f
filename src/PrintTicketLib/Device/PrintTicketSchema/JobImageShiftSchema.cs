/*
 * Defines the image-shift enum, its feature name and option table, and a separate feature name for
 * image-shift information.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobImageShiftSchema
    {
        // Constructor
        public JobImageShiftSchema()
        {

        }

        // Image shift
        public enum EJobImageShiftOption
        {
            EJobImageShiftOptionMin = 0,
            Off = 0,
            Controller = 1,
            Engine = 2,
            EJobImageShiftOptionMax = 3
        };

        public static string JOBIMAGESHIFT_FEATURE = ElteVikTicketSchema.DEVMODE_IMG_SHIFT;

        /// <summary>
        /// Three entries, one per enum value from Off (0) to Engine (2). Max (3) is the count and
        /// has no entry.
        /// </summary>
        public static string[] JOBIMAGESHIFT_OPTIONS = new string[]
        {
            ElteVikTicketSchema.DEVMODE_IMG_SHIFT_NONE,
            ElteVikTicketSchema.DEVMODE_IMG_SHIFT_CNTRLI,
            ElteVikTicketSchema.DEVMODE_IMG_SHIFT_PQII
        };

        public static string JOBIMAGESHIFTINFO_FEATURE = ElteVikTicketSchema.DEVMODE_IMG_SHIFT_INFO;
    }
}
