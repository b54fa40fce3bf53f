using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    internal partial class JobPunchHandler : PrintTicketLib.PTHandler, PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobPunchData>
    {
        /// <summary>
        /// Handler for the job punch feature, working in place on the caller's print ticket
        /// document.
        /// </summary>
        public JobPunchHandler(System.Xml.XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobPunchData data)
        {
            data.JobPunch = kj();
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobPunchData data)
        {
            // The old punch feature is removed before appending, so repeated Set calls leave
            // exactly one feature.
            Delete();
            System.Xml.XmlElement xmlElement = kj(data.JobPunch);
            AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, xmlElement);
        }

        public void Delete()
        {
            DeleteKmFeature(JobPunchSchema.JOBPUNCH_FEATURE);
        }

        /// <summary>
        /// Reads the option of the feature; an option missing from the ticket or not in the option
        /// table gives the Min value.
        /// </summary>
        private JobPunchSchema.EJobPunchOption kj()
        {
            string strOption;
            GetKmFeatureValue(JobPunchSchema.JOBPUNCH_FEATURE, out strOption);
            return (JobPunchSchema.EJobPunchOption)GetOptionIndex(strOption, JobPunchSchema.JOBPUNCH_OPTIONS);
        }

        /// <summary>
        /// Builds the feature node with the option named by the enum value.
        /// </summary>
        private System.Xml.XmlElement kj(JobPunchSchema.EJobPunchOption option)
        {
            System.Xml.XmlElement featureElement, optionElement;
            CreateKmNamedFeature(JobPunchSchema.JOBPUNCH_FEATURE, JobPunchSchema.JOBPUNCH_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }

    }
}
