/*
 * Moves the job driver color selection between a JobDriverColorSelectData object and a print
 * ticket XML document, using the PTHandler base helpers. Get reads the feature's option name and
 * turns it into an enum value. Set first removes the feature, then appends a new feature element
 * built from the enum. Delete removes the feature and writes nothing.
 */
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using System.Xml;
using PrintTicketLib;

namespace PrintTicketHandlers
{
    // Job driver color settings handler class
    internal class JobDriverColorHandler:
        PrintTicketLib.PTHandler,
        PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobDriverColorSelectData>
    {
        public JobDriverColorHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobDriverColorSelectData data)
        {
            data.JobDriverColor = this.gd();
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobDriverColorSelectData data)
        {
            // Removing the existing feature first means the appended element stands in place of
            // any earlier selection instead of sitting beside it.
            Delete();
            XmlElement dataElement = this.gd(data);
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, dataElement);
        }

        public void Delete()
        {
            this.DeletePskFeature(JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_FEATURE);
        }

        /// <summary>
        /// Reads the option of the public schema feature; a missing or unknown option gives the Min
        /// value.
        /// </summary>
        private JobDriverColorSelectSchema.EJobDriverColorSelectOption gd()
        {
            string strOption;
            GetOptionOfFeature(PrintTicketLib.ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_FEATURE, out strOption);
            return (JobDriverColorSelectSchema.EJobDriverColorSelectOption)GetOptionIndex(strOption, JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_OPTIONS);
        }

        private XmlElement gd(JobDriverColorSelectData option)
        {
            XmlElement featureElement, optionElement;
            // The enum value is used directly as an index into JOBDRIVERCOLORSELECT_OPTIONS, so it
            // must be a valid index into that table or the array access throws
            // IndexOutOfRangeException.
            CreatePskNamedFeature(JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_FEATURE, JobDriverColorSelectSchema.JOBDRIVERCOLORSELECT_OPTIONS[(int)option.JobDriverColor], out featureElement, out optionElement);
            return featureElement;
        }
    }
}
