using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    internal partial class JobTonerSaveHandler : PrintTicketLib.PTHandler, PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobTonerSaveData>
    {
        /// <summary>
        /// Handler for the job toner-save feature; the ticket document is passed by reference to
        /// the base, so every edit lands in the caller's document.
        /// </summary>
        public JobTonerSaveHandler(System.Xml.XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobTonerSaveData data)
        {
            data.JobTonerSave = ki();
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobTonerSaveData data)
        {
            // Set always deletes first so the ticket never holds two toner-save features after the
            // new node is appended.
            Delete();
            System.Xml.XmlElement xmlElement = ki(data.JobTonerSave);
            AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, xmlElement);
        }

        public void Delete()
        {
            DeleteKmFeature(JobTonerSaveSchema.JOBTONERSAVE_FEATURE);
        }

        /// <summary>
        /// Reads the option of the feature; an option missing from the ticket or not in the option
        /// table gives the Min value.
        /// </summary>
        private JobTonerSaveSchema.EJobTonerSaveOption ki()
        {
            string strOption;
            GetKmFeatureValue(JobTonerSaveSchema.JOBTONERSAVE_FEATURE, out strOption);
            return (JobTonerSaveSchema.EJobTonerSaveOption)GetOptionIndex(strOption, JobTonerSaveSchema.JOBTONERSAVE_OPTIONS);
        }

        /// <summary>
        /// Builds the feature node with the option named by the enum value.
        /// </summary>
        private System.Xml.XmlElement ki(JobTonerSaveSchema.EJobTonerSaveOption option)
        {
            System.Xml.XmlElement featureElement, optionElement;
            CreateKmNamedFeature(JobTonerSaveSchema.JOBTONERSAVE_FEATURE, JobTonerSaveSchema.JOBTONERSAVE_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }

    }
}
