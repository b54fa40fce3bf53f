/*
 * Reads and writes the back-cover mode and tray of a print ticket XML document for
 * JobBackCoverData. Get fills the data object from two features. Set deletes both features, then
 * appends newly built ones under the element named by ElteVikTicketSchema.PRINTTICKET_NAME. On
 * read, option strings lose their namespace prefix. The mode string is then turned into an enum by
 * its position in JobCoverSchema.JOBBACKCOVERMODE_OPTIONS, so that array must stay in
 * EJobCoverModeOption order.
 */
using System.Xml;

using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobBackCoverPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobBackCoverData>
    {
        #region Construction
        public JobBackCoverPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }
        #endregion

        #region IPrintTicketHandler<JobBackCoverData> Members
        public void Get(ref JobBackCoverData data)
        {
            data.JobBackCoverMode = GetJobBackCoverMode();
            data.JobBackCoverTray = GetJobBackCoverTray();
        }

        public void Set(ref JobBackCoverData data)
        {
            // Both existing features are removed before the new ones are appended, so each Set
            // starts from a ticket without them.
            Delete();

            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateJobBackCoverMode(data.JobBackCoverMode));
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateJobBackCoverTray(data.JobBackCoverTray));
        }
        /// <summary>
        /// Feature:JobBackCover
        /// </summary>
        public void Delete()
        {
            DeleteKmFeature(JobCoverSchema.JOBBACKCOVERMODE_FEATURE);
            DeleteKmFeature(JobCoverSchema.JOBBACKCOVERTRAY_FEATURE);
        }
        #endregion



        private JobCoverSchema.EJobCoverModeOption GetJobBackCoverMode()
        {
            JobCoverSchema.EJobCoverModeOption option = JobCoverSchema.EJobCoverModeOption.EJobCoverModeMin;
            string modeOption;

            GetKmFeatureValue(JobCoverSchema.JOBBACKCOVERMODE_FEATURE, out modeOption);
            StripNamespacePrefix(ref modeOption);

            // Only the first three option strings are tried, and the matching position is cast
            // straight to the enum: a match at index 2 gives enum value 2. With no match, the
            // result stays EJobCoverModeMin.
            for (int ii = 0; ii < 3; ii++)
            {
                if (modeOption == JobCoverSchema.JOBBACKCOVERMODE_OPTIONS[ii])
                {
                    option = (JobCoverSchema.EJobCoverModeOption)ii;
                    break;
                }
            }

            return option;
        }

        private string GetJobBackCoverTray()
        {
            string tray;

            // The tray is passed through as a free string and is not checked against any list.
            GetKmFeatureValue(JobCoverSchema.JOBBACKCOVERTRAY_FEATURE, out tray);
            StripNamespacePrefix(ref tray);

            return tray;
        }

        private XmlElement CreateJobBackCoverMode(JobCoverSchema.EJobCoverModeOption option)
        {
            XmlElement eleFeature, eleOption;

            // The enum value indexes the option array, so a value outside its bounds throws here.
            // Only the feature element is returned for appending.
            CreateKmNamedFeature(JobCoverSchema.JOBBACKCOVERMODE_FEATURE,
                              JobCoverSchema.JOBBACKCOVERMODE_OPTIONS[(int)option], out eleFeature, out eleOption);

            return eleFeature;
        }

        private XmlElement CreateJobBackCoverTray(string tray)
        {
            XmlElement eleFeature, eleOption;

            CreateKmNamedFeature(JobCoverSchema.JOBBACKCOVERTRAY_FEATURE,
                              tray, out eleFeature, out eleOption);

            return eleFeature;

        }
    }
}
