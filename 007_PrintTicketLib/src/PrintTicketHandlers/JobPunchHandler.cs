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

    }
}
