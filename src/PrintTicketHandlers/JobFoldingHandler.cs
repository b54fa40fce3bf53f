using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    #region PTHandler
    internal class JobFoldingHandler
        : PTHandler,
        IPrintTicketHandler<JobFoldingData>
    {
        public JobFoldingHandler(XmlDocument printTicket)
            : base(ref printTicket)
        { 
        }

        /// <summary>
        /// The three folding values are read separately, each through its own getter on the base
        /// handler.
        /// </summary>
        public void Get(ref JobFoldingData data)
        {
            data.JobFolding = GetJobFolding();
            data.JobFoldingType = GetJobFoldingType();
            data.JobFoldingPages = GetJobFoldingPages();
        }

        public void Set(ref JobFoldingData data)
        {
            // The old folding feature is deleted before the new node is appended, so repeated Set
            // calls leave one feature instead of adding duplicates.
            Delete();
            XmlElement jfNode = CreateJobFoldingNode(data.JobFolding);
            this.AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, jfNode);
            // The folding type and page count are written beside it, where Get reads them.
            XmlElement typeNode, typeOption, pagesNode;
            CreateKmNamedFeature(JobFoldingSchema.JOBFOLDINGTYPE_FEATURE, JobFoldingSchema.JOBFOLDINGTYPE_OPTIONS[(int)data.JobFoldingType], out typeNode, out typeOption);
            this.AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, typeNode);
            CreateKmParamInitElement(JobFoldingSchema.JOBFOLDINGPAGES_PARAMINIT, PrintTicketLib.ElteVikTicketSchema.SCHEMA_INTEGER, data.JobFoldingPages.ToString(), out pagesNode);
            this.AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, pagesNode);
        }

        public void Delete()
        {
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema.JOBFOLDING_FEATURE);
            DeleteKmFeature(JobFoldingSchema.JOBFOLDINGTYPE_FEATURE);
            DeleteKMParamInit(JobFoldingSchema.JOBFOLDINGPAGES_PARAMINIT);
        }

        /// <summary>
        /// Reads the folding option; an option missing from the ticket or not in the option table
        /// gives Off.
        /// </summary>
        private JobFoldingSchema.EJobFoldingOption GetJobFolding()
        {
            string strOption;
            GetKmFeatureValue(JobFoldingSchema.JOBFOLDING_FEATURE, out strOption);
            return (JobFoldingSchema.EJobFoldingOption)GetOptionIndex(strOption, JobFoldingSchema.JOBFOLDING_OPTIONS);
        }

        /// <summary>
        /// Reads the folding type option; a missing or unknown option gives None.
        /// </summary>
        private JobFoldingSchema.EJobFoldingTypeOption GetJobFoldingType()
        {
            string strOption;
            GetKmFeatureValue(JobFoldingSchema.JOBFOLDINGTYPE_FEATURE, out strOption);
            return (JobFoldingSchema.EJobFoldingTypeOption)GetOptionIndex(strOption, JobFoldingSchema.JOBFOLDINGTYPE_OPTIONS);
        }

        /// <summary>
        /// Reads the page count of the folding ParameterInit; 0 when it is missing or not a number.
        /// </summary>
        private ulong GetJobFoldingPages()
        {
            string value;
            ulong pages;
            GetParamInitValue(JobFoldingSchema.JOBFOLDINGPAGES_PARAMINIT, out value);
            ulong.TryParse(value, out pages);
            return pages;
        }

        private XmlElement CreateJobFoldingNode(JobFoldingSchema.EJobFoldingOption option)
        {
            XmlElement featureElement, optionElement;
            CreateKmNamedFeature(JobFoldingSchema.JOBFOLDING_FEATURE, JobFoldingSchema.JOBFOLDING_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }
    }
    #endregion
}
