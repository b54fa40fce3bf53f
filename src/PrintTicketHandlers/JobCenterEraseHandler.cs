using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    internal partial class JobCenterEraseHandler : PrintTicketLib.PTHandler, PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobCenterEraseData>
    {
        /// <summary>
        /// Handler for the job center-erase feature, editing the caller's print ticket in place.
        /// </summary>
        public JobCenterEraseHandler(System.Xml.XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobCenterEraseData data)
        {
            data.JobCenterErase = kl();
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobCenterEraseData data)
        {
            // Removing the existing center-erase feature first prevents duplicates when Set is
            // called again.
            Delete();
            System.Xml.XmlElement xmlElement = kl(data.JobCenterErase);
            AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, xmlElement);
        }

        public void Delete()
        {
            DeleteKmFeature(JobCenterEraseSchema.JOBCENTERERASE_FEATURE);
        }

        /// <summary>
        /// Reads the option of the feature; an option missing from the ticket or not in the option
        /// table gives the Min value.
        /// </summary>
        private JobCenterEraseSchema.EJobCenterEraseOption kl()
        {
            string strOption;
            GetKmFeatureValue(JobCenterEraseSchema.JOBCENTERERASE_FEATURE, out strOption);
            return (JobCenterEraseSchema.EJobCenterEraseOption)GetOptionIndex(strOption, JobCenterEraseSchema.JOBCENTERERASE_OPTIONS);
        }

        /// <summary>
        /// Builds the feature node with the option named by the enum value.
        /// </summary>
        private System.Xml.XmlElement kl(JobCenterEraseSchema.EJobCenterEraseOption option)
        {
            System.Xml.XmlElement featureElement, optionElement;
            CreateKmNamedFeature(JobCenterEraseSchema.JOBCENTERERASE_FEATURE, JobCenterEraseSchema.JOBCENTERERASE_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }

    }
}
