/*
 * Maps the feed-direction feature of a print ticket XML document to and from a
 * JobFeedDirectionData value. Set first removes the existing feature, then builds a new feature
 * node whose option is the string at the enum's index in the option table, and appends it through
 * AppendNodeToFeature. Get reads the option string back and finds its index in that same table.
 * The enum order and the option array order must therefore match.
 */
namespace PrintTicketLib.Device.PTHandler
{
    using System.Xml;

    public class JobFeedDirectionPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<Device.PrintSettingsData.JobFeedDirectionData>
    {
        public JobFeedDirectionPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }
        public void Get(ref PrintSettingsData.JobFeedDirectionData data)
        {
            data.JobFeedDirectionMode = this.getJobFeedDirection();
        }
    
        public void Set(ref PrintSettingsData.JobFeedDirectionData data)
        {
            // Removing first means repeated Set calls do not leave two copies of the feature in
            // the ticket.
            Delete();
    
            XmlElement subOption = getJobFeedDirection(data.JobFeedDirectionMode);
    
            AppendNodeToFeature (ElteVikTicketSchema.PRINTTICKET_NAME, subOption);
        }
    
        public void Delete()
        {
            base.DeleteKmFeature(Device.PrintTicketSchema.JobFeedDirectionSchema.JOBFEEDDIRECTION_FEATURE);
        }
    
        private Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption getJobFeedDirection()
        {
            Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption ret = new Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption();
            // Fallback when nothing matches: an absent or unknown option reads back as the Min
            // value.
            ret = Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.EJobFeedDirectionOptionMin;
    
            string option;
            GetKmFeatureValue (Device.PrintTicketSchema.JobFeedDirectionSchema.JOBFEEDDIRECTION_FEATURE, out option);
    
            // The prefix is stripped before comparing, so a table entry that still carried a
            // prefix would never match.
            StripNamespacePrefix (ref option);
    
            // Scans indices below Max, and the first equal entry picks the enum value. For
            // example, a match at index 1 yields option 1.
            for (int i = 0; i < (int) Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption.EJobFeedDirectionOptionMax; i++)
            {
                if (option == Device.PrintTicketSchema.JobFeedDirectionSchema.JOBFEEDDIRECTION_OPTIONS[i])
                {
                    ret = (Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption)i;
                    break;
                }
            }
    
            return ret;
        }
    
        private XmlElement getJobFeedDirection(Device.PrintTicketSchema.JobFeedDirectionSchema.EJobFeedDirectionOption option)
        {
            XmlElement featureNode, subOption;
            // The enum value indexes the option table directly, so a value outside the array's
            // bounds throws IndexOutOfRangeException.
            CreateKmNamedFeature(Device.PrintTicketSchema.JobFeedDirectionSchema.JOBFEEDDIRECTION_FEATURE, Device.PrintTicketSchema.JobFeedDirectionSchema.JOBFEEDDIRECTION_OPTIONS[(int)option], out featureNode, out subOption);
            return featureNode;
        }
    }
}
