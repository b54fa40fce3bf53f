/*
 * Reads and writes two job-level features of a print ticket: a two-color mode and the color used
 * with it. It works through the inherited PTHandler helpers on the document passed to the
 * constructor. Get turns each stored option name back into its enum by the name's position in the
 * schema's option table, and falls back to the Min value when nothing matches. Set removes both
 * features first and then appends new ones; it writes the color feature only when the mode is not
 * the Min value.
 */
using System.Xml;
using System.Xml.Schema;

using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobTwoColorPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobTwoColorData>
    {
        public JobTwoColorPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {

        }

        public void Get(ref JobTwoColorData data)
        {
            data.TwoColor =
                GetJobTwoColor();
            data.TwoColorColor =
                GetJobTwoColorColor();
        }

        public void Set(ref JobTwoColorData data)
        {
            // Deleting first keeps repeated Set calls from leaving two copies of either feature in
            // the ticket.
            Delete();
            AppendNodeToFeature(
                ElteVikTicketSchema.PRINTTICKET_NAME, GetJobTwoColor(data.TwoColor));
            if (data.TwoColor != JobTwoColorSchema.EJobTwoColorOption.EJobTwoColorOptionMin)
            {
                // Overload resolution picks the EJobTwoColorColorOption overload from the
                // argument's type, so this call builds the color feature even though the method
                // name is shared.
                AppendNodeToFeature(
                    ElteVikTicketSchema.PRINTTICKET_NAME, GetJobTwoColor(data.TwoColorColor));
            }
        }

        public void Delete()
        {
            DeleteKmFeature(JobTwoColorSchema.JOBTWOCOLOR_FEATURE);
            DeleteKmFeature(JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE);
        }

        private JobTwoColorSchema.EJobTwoColorOption GetJobTwoColor()
        {
			string text;
            GetKmFeatureValue(JobTwoColorSchema.JOBTWOCOLOR_FEATURE, out text);
            StripNamespacePrefix( ref text ) ;
            // This is a linear search in which the enum value equals the option's index in
            // JOBTWOCOLOR_OPTIONS, so a match at index 2 returns the member whose value is 2. A
            // name that matches no entry returns Min.
            for (int index = 0; index < (int) JobTwoColorSchema.EJobTwoColorOption.EJobTwoColorOptionMax; index++)
            {
                if (text == JobTwoColorSchema.JOBTWOCOLOR_OPTIONS[index])
                {
                    return (JobTwoColorSchema.EJobTwoColorOption) index;
                }
            }
            return JobTwoColorSchema.EJobTwoColorOption.EJobTwoColorOptionMin;
        }

        private JobTwoColorSchema.EJobTwoColorColorOption GetJobTwoColorColor()
        {
			string text;
            GetKmFeatureValue(JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE, out text);
            StripNamespacePrefix( ref text ) ;
           for (int index = 0; index < (int) JobTwoColorSchema.EJobTwoColorColorOption.EJobTwoColorOptionMax; index++)
            {
                if (text == JobTwoColorSchema.JOBTWOCOLORCOLOR_OPTIONS[index])
                {
                    return (JobTwoColorSchema.EJobTwoColorColorOption) index;
                }
            }
            return JobTwoColorSchema.EJobTwoColorColorOption.EJobTwoColorOptionMin;
        }

        private XmlElement GetJobTwoColor(JobTwoColorSchema.EJobTwoColorOption data)
        {
            XmlElement pDstParentElement;
            XmlElement pDstElement;
            // The enum value is used directly as the array index, so it must be below the length
            // of the options table. Only the parent element is returned, and Set appends it.
            CreateKmNamedFeature(JobTwoColorSchema.JOBTWOCOLOR_FEATURE, JobTwoColorSchema.JOBTWOCOLOR_OPTIONS[(int)data], out pDstParentElement, out pDstElement);
            return pDstParentElement;
        }

        private XmlElement GetJobTwoColor(JobTwoColorSchema.EJobTwoColorColorOption data)
        {
            XmlElement pDstParentElement;
            XmlElement pDstElement;
            CreateKmNamedFeature(JobTwoColorSchema.JOBTWOCOLORCOLOR_FEATURE, JobTwoColorSchema.JOBTWOCOLORCOLOR_OPTIONS[(int)data], out pDstParentElement, out pDstElement);
            return pDstParentElement;
        }
    }
}
