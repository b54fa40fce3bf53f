/*
 * Holds the selected pile mode option as a plain settable value with no ticket logic.
 */
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData {
    public class JobPileModeData {
        public JobPileModeSchema.EJobPileModeOption JobPileMode { get; set; }
    }
}
