using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;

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

        /// <summary>
        /// Reads the horizontal resolution from the option's scored property; 0 when it is missing.
        /// </summary>
        private int getPageResolutionX()
        {
            int resolution;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageResolutionSchema.PAGERESOLUTION_FEATURE,
                               ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageResolutionSchema.PAGERESOLUTION_RESOLUTIONX_PROPERTY, out resolution);
            return resolution;
        }

        /// <summary>
        /// Reads the vertical resolution from the option's scored property; 0 when it is missing.
        /// </summary>
        private int getPageResolutionY()
        {
            int resolution;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageResolutionSchema.PAGERESOLUTION_FEATURE,
                               ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY, out resolution);
            return resolution;
        }

        /// <summary>
        /// Builds the resolution feature with one option that holds both resolutions as scored
        /// properties.
        /// </summary>
        private XmlElement getPageResolution(PrintTicketLib.Device.PrintSettingsData.PageResolutionData data)
        {
            XmlElement featureElement, optionElement, resolutionX, resolutionY;
            CreatePublicFeatureElements(PageResolutionSchema.PAGERESOLUTION_FEATURE, out featureElement, out optionElement);
            CreateIntParamInitWithValue(PageResolutionSchema.PAGERESOLUTION_RESOLUTIONX_PROPERTY, data.PageResolutionX, out resolutionX);
            CreateIntParamInitWithValue(PageResolutionSchema.PAGERESOLUTION_RESOLUTIONY_PROPERTY, data.PageResolutionY, out resolutionY);
            optionElement.AppendChild(resolutionX);
            optionElement.AppendChild(resolutionY);
            return featureElement;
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

        /// <summary>
        /// Reads the option of the feature; an option missing from the ticket or not in the option
        /// table gives the Min value.
        /// </summary>
        private JobLayoutSchema.EJobLayoutOption getJobLayout()
        {
            string strOption;
            GetKmFeatureValue(JobLayoutSchema.JOBLAYOUT_FEATURE, out strOption);
            return (JobLayoutSchema.EJobLayoutOption)GetOptionIndex(strOption, JobLayoutSchema.JOBLAYOUT_OPTIONS);
        }

        /// <summary>
        /// Builds the feature node with the option named by the enum value.
        /// </summary>
        private XmlElement getJobLayout(JobLayoutSchema.EJobLayoutOption option)
        {
            XmlElement featureElement, optionElement;
            CreateKmNamedFeature(JobLayoutSchema.JOBLAYOUT_FEATURE, JobLayoutSchema.JOBLAYOUT_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }
    }
}
