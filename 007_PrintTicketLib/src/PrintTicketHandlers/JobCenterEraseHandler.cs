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

    }
}
