/*
 * Holds one tandem option enum value behind a get/set property, with no print ticket reading or
 * writing of its own.
 */
namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobTandemData
    {
        private Device.PrintTicketSchema.JobTandemSchema.EJobTandemOption jobTandem;
        public Device.PrintTicketSchema.JobTandemSchema.EJobTandemOption JobTandem
        {
            get { return jobTandem; } set { jobTandem = value; }
        }
    }
}
