/*
 * Reads and writes front-cover settings in a print ticket: a cover mode, the tray option used for
 * the cover, and a page count. The mode has no node of its own. Get derives it from the tray
 * option, and Set writes the off option instead of the tray unless the mode is On. Set deletes
 * both the named feature and the integer page-count parameter, then appends fresh ones, and Get
 * reads them back with the page count defaulting to 1.
 */
using System.Xml;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobPIFrontCoverPTHandler : PrintTicketLib.PTHandler , IPrintTicketHandler<JobPIFrontCoverData>
    {
        public JobPIFrontCoverPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<JobPIFrontCoverData> Members
        public void Get(ref JobPIFrontCoverData data)
        {
            data.JobPIFrontCoverMode = GetJobPIFrontCoverModeOption();
            data.JobPIFrontCoverTray = GetJobPIFrontCoverTrayOption();
            data.JobPIFrontCoverPages = GetJobPIFrontCoverPagesParam();
        }

        public void Set(ref JobPIFrontCoverData data)
        {
            Delete();
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME,
                    CreateJobPIFrontCoverNode(data.JobPIFrontCoverMode,                                 
                                              data.JobPIFrontCoverTray));
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME,
                    CreateJobPIFrontCoverPagesNode(data.JobPIFrontCoverPages));
        }
        
        public void Delete()
        {
            // The tray feature and the page-count parameter are separate nodes, so each needs its
            // own delete; otherwise one would be left over when Set appends new ones.
            DeleteKmFeature(JobPICoverSchema.JOBPIFRONTCOVER_FEATURE);
            DeleteKMParamInit(JobPICoverSchema.JOBPIFRONTPAGES_FEATURE);
        }
        #endregion

        #region helper methods
        private JobPICoverSchema.EJobPICoverModeOption GetJobPIFrontCoverModeOption()
        {
            // An empty or missing tray option, or the off option, leaves EJobCoverModeMin; any
            // other non-empty string gives On.
            JobPICoverSchema.EJobPICoverModeOption option = JobPICoverSchema.EJobPICoverModeOption.EJobCoverModeMin;
            string data = GetJobPIFrontCoverTrayOption();
            if (!string.IsNullOrEmpty(data) && data != JobPICoverSchema.JOBPICOVER_OPTION_OFF)
            {
                option = JobPICoverSchema.EJobPICoverModeOption.On;
            }
            return option;            
        }

        private string GetJobPIFrontCoverTrayOption()
        {
            string option;
            GetKmFeatureValue(JobPICoverSchema.JOBPIFRONTCOVER_FEATURE,
                                        out option);
            StripNamespacePrefix(ref option);                   
            return option;
        }

        private int GetJobPIFrontCoverPagesParam()
        {
            string value;
            GetParamInitValue(JobPICoverSchema.JOBPIFRONTPAGES_FEATURE,
                            out value);
            StripNamespacePrefix(ref value);            
            int pages;
            // TryParse leaves pages at 0 for a missing or non-numeric value, and the check below
            // turns that, or any negative, into 1; "3" gives 3, while "abc" or "-2" gives 1.
            int.TryParse(value, out pages);
            //If  pages are not specified, default is 1.
            if (pages <= 0)
            {
                pages = 1;
            }
            return pages;
        }
        
        private XmlElement CreateJobPIFrontCoverNode(JobPICoverSchema.EJobPICoverModeOption mode, string tray)
        {
            XmlElement feature, option;
            // With a mode other than On the tray argument is ignored and the off option is
            // written; with On the tray string becomes the option as given.
            string optionString = JobPICoverSchema.JOBPICOVER_OPTION_OFF;
            if (mode == JobPICoverSchema.EJobPICoverModeOption.On)
            {
                optionString = tray;
            }
          
            CreateKmNamedFeature(JobPICoverSchema.JOBPIFRONTCOVER_FEATURE,
                                                optionString,
                                                out feature,
                                                out option);            
            return feature;
        }

        private XmlElement CreateJobPIFrontCoverPagesNode(int pages)
        {
            XmlElement param;
            // The count is stored as text marked with the schema integer type, which
            // GetJobPIFrontCoverPagesParam later parses back.
            CreateKmParamInitElement(JobPICoverSchema.JOBPIFRONTPAGES_FEATURE,
                            ElteVikTicketSchema.SCHEMA_INTEGER,
                            pages.ToString(),
                            out param);
            return param;            
        }
        #endregion
    }
}
