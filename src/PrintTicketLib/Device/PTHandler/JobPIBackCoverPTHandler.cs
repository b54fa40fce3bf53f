/*
 * Reads and writes the back-cover settings of an XmlDocument print ticket on behalf of
 * JobPIBackCoverData. Get fills the data from two ticket entries: a named feature holding the tray
 * option and a parameter-init value holding the page count. The mode is not stored on its own; it
 * is derived from the tray. Set first deletes both entries and then appends a freshly built
 * feature and parameter to the ticket root, so Delete and the two Create methods are used
 * together.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;


namespace PrintTicketLib.Device.PTHandler
{
#region JobPIBackCoverPTHandler (from JobPIBackCoverPTHandler.cs)
    public class JobPIBackCoverPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobPIBackCoverData>
    {
        public JobPIBackCoverPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }


        #region IPrintTicketHandler<JobPIBackCoverData> Members

        public void Get(ref JobPIBackCoverData data)
        {
            data.JobPIBackCoverMode = GetPIBackCoverMode();
            data.JobPIBackCoverTray = GetPIBackCoverTray();
            data.JobPIBackCoverPages = GetPIBackPages();
        }

        public void Set(ref JobPIBackCoverData data)
        {
            // Both entries are removed first, so Set replaces any values already in the ticket
            // with the two nodes appended below.
            Delete();

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateBackCoverMode(
                data.JobPIBackCoverMode, data.JobPIBackCoverTray));

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateBackCoverPages(
                data.JobPIBackCoverPages));
        }

        public void Delete()
        {
            DeleteKmFeature(JobPICoverSchema.JOBPIBACKCOVER_FEATURE);
            DeleteKMParamInit(JobPICoverSchema.JOBPIBACKPAGES_FEATURE);
        }
        #endregion

        /// <summary>
        /// Mode comes from the tray option. A null or empty tray, or the off option, gives
        /// EJobCoverModeMin. Any other tray name gives On.
        /// </summary>
        private JobPICoverSchema.EJobPICoverModeOption GetPIBackCoverMode()
        {
            JobPICoverSchema.EJobPICoverModeOption mode =
                JobPICoverSchema.EJobPICoverModeOption.EJobCoverModeMin;

            string tray = GetPIBackCoverTray();
            if (!string.IsNullOrEmpty(tray) && 
                tray != JobPICoverSchema.JOBPICOVER_OPTION_OFF)
            {
                mode = JobPICoverSchema.EJobPICoverModeOption.On;
            }
           
            return mode;
        }

        private string GetPIBackCoverTray()
        {
            string optionname;
            this.GetKmFeatureValue(JobPICoverSchema.JOBPIBACKCOVER_FEATURE, out optionname);
            this.StripNamespacePrefix(ref optionname);

            return optionname;
        }

        private int GetPIBackPages()
        {
            string pageString;
            GetParamInitValue(JobPICoverSchema.JOBPIBACKPAGES_FEATURE, out pageString);
            this.StripNamespacePrefix(ref pageString);

            int pages;

            // TryParse leaves pages at 0 when the value is missing or not numeric, so the check
            // below also covers that case. For example "abc" or "0" gives 1, and "3" gives 3.
            int.TryParse(pageString, out pages);

            if (pages <= 0)
            {
                pages = 1;
            }

            return pages;
        }

        private XmlElement CreateBackCoverMode(
            PrintTicketLib.Device.PrintTicketSchema.JobPICoverSchema.EJobPICoverModeOption mode,
            string tray)
        {
            XmlElement feature, option;

            // The off option is written unless mode is On, and in that case the tray is ignored.
            // Writing mode On with tray "X" stores "X", which GetPIBackCoverMode reads back as On.
            string v = JobPICoverSchema.JOBPICOVER_OPTION_OFF;
            
            if (mode == JobPICoverSchema.EJobPICoverModeOption.On)
            {
                v = tray;
            }

            this.CreateKmNamedFeature( JobPICoverSchema.JOBPIBACKCOVER_FEATURE, v, out feature, out option);

            return feature;
        }

        private XmlElement CreateBackCoverPages(int pages)
        {
            XmlElement param;

            // The page count is written as a decimal string, which GetPIBackPages parses back with
            // int.TryParse.
            CreateKmParamInitElement(JobPICoverSchema.JOBPIBACKPAGES_FEATURE, PrintTicketHandlers.StringTable.Λ(), pages.ToString(), out param);
            return param;
        }
    }
#endregion

}
