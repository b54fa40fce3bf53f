using System.Xml;
using PrintTicketLib;

namespace PrintTicketHandlers
{
    internal partial class PageResolutionPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.PageResolutionData>
    {
        // Constructor
        public PageResolutionPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        // this method gets PageResolution print data from print ticket file
        public void Get(ref PrintTicketLib.Device.PrintSettingsData.PageResolutionData data)
        {
            data.PageResolutionX = this.getPageResolutionX();
            data.PageResolutionY = this.getPageResolutionY();
        }

        // This Method sets PageResolution print data into print ticket file
        public void Set(ref PrintTicketLib.Device.PrintSettingsData.PageResolutionData data)
        {
            // The existing resolution feature is removed first so only one remains.
            this.Delete();

            XmlElement pageResolution = this.getPageResolution(data);

            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, pageResolution);
        }

        public void Delete()
        {
            // Resolution is stored as a standard keyword feature, unlike the device-specific
            // layout feature.
            DeletePskFeature(PrintTicketLib.Device.PrintTicketSchema.PageResolutionSchema.PAGERESOLUTION_FEATURE);
        }
    }

    internal partial class JobLayoutPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobLayoutData>
    {
        public JobLayoutPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobLayoutData data)
        {
            data.JobLayout = this.getJobLayout();
        }

        /// <summary>
        /// Replaces any layout feature rather than adding a second one.
        /// </summary>
        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobLayoutData data)
        {
            this.Delete();

            XmlElement jobLayout = this.getJobLayout(data.JobLayout);

            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, jobLayout);
        }

        public void Delete()
        {
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobLayoutSchema.JOBLAYOUT_FEATURE);
        }
    }
}
