/*
 * Reads and writes the front-cover mode and tray of a print ticket XML document for
 * JobFrontCoverData, in the same way as the back-cover handler but with the front-cover feature
 * names. Get strips each stored option's namespace prefix. It maps the mode to an enum by its
 * index in JOBFRONTCOVERMODE_OPTIONS and returns the tray string as read. Set deletes both
 * features and then appends new ones under the PRINTTICKET_NAME element.
 */
using System.Xml;

using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobFrontCoverPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobFrontCoverData>
    {
        #region Construction
        public JobFrontCoverPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }
        #endregion

        #region IPrintTicketHandler<JobFrontCoverData> Members
        public void Get(ref JobFrontCoverData data)
        {
            data.JobFrontCoverMode = GetJobFrontCoverMode();
            data.JobFrontCoverTray = GetJobFrontCoverTray();
        }

        public void Set(ref JobFrontCoverData data)
        {
            // Both front-cover features are removed first, so the two appended features replace
            // whatever was deleted.
            Delete();

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateJobFrontCoverMode(data.JobFrontCoverMode));
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateJobFrontCoverTray(data.JobFrontCoverTray));
        }

        /// <summary>
        /// Feature:JobFrontCover
        /// </summary>
        public void Delete()
        {
            DeleteKmFeature(JobCoverSchema.JOBFRONTCOVERMODE_FEATURE);
            DeleteKmFeature(JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE);
        }

        #endregion

        private JobCoverSchema.EJobCoverModeOption GetJobFrontCoverMode()
        {
            JobCoverSchema.EJobCoverModeOption option = JobCoverSchema.EJobCoverModeOption.EJobCoverModeMin;
            string modeOption;

            GetKmFeatureValue(JobCoverSchema.JOBFRONTCOVERMODE_FEATURE, out modeOption);
            StripNamespacePrefix(ref modeOption);

            // A string equal to none of the first three options leaves the default
            // EJobCoverModeMin. Otherwise the matching index becomes the enum value, so index 1
            // gives value 1.
            for (int ii = 0; ii < 3; ii++)
            {
                if (modeOption == JobCoverSchema.JOBFRONTCOVERMODE_OPTIONS[ii])
                {
                    option = (JobCoverSchema.EJobCoverModeOption)ii;
                    break;
                }
            }

            return option;
        }

        private string GetJobFrontCoverTray()
        {
            string tray;

            GetKmFeatureValue(JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE, out tray);
            StripNamespacePrefix(ref tray);

            return tray;
        }

        private XmlElement CreateJobFrontCoverMode(JobCoverSchema.EJobCoverModeOption option)
        {
            XmlElement eleFeature, eleOption;

            // Indexing the array by the enum means the option order must follow
            // EJobCoverModeOption, or a Get after a Set would return a different mode.
            CreateKmNamedFeature(JobCoverSchema.JOBFRONTCOVERMODE_FEATURE,
                              JobCoverSchema.JOBFRONTCOVERMODE_OPTIONS[(int)option], out eleFeature, out eleOption);

            return eleFeature;

        }

        private XmlElement CreateJobFrontCoverTray(string tray)
        {
            XmlElement eleFeature, eleOption;

            // The tray string goes into the feature unchanged; only the feature element is handed
            // back.
            CreateKmNamedFeature(JobCoverSchema.JOBFRONTCOVERTRAY_FEATURE,
                              tray, out eleFeature, out eleOption);

            return eleFeature;

        }
    }
}
