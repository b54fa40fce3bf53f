/*
 * Names the job tandem feature, its options and their print schema keywords.
 */
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobTandemSchema
    {
        /// <summary>
        /// Off shares 0 with Min, and Max equals 2, the length of the option array, so each real
        /// enum value indexes its keyword.
        /// </summary>
        public enum EJobTandemOption : int
        {
            EJobTandemOptionMin = 0,
            Off = 0,
            On,
            EJobTandemOptionMax
        }

        public static string JOBTANDEM_FEATURE = "psk:JobTandem";

        public static string[] JOBTANDEM_OPTIONS = new string[] { "psk:Off", "psk:On" };

    }
}
