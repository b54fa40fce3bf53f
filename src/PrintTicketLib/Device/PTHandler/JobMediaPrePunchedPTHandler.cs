using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobMediaPrePunchedPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData>
    {
        /// <summary>
        /// Handler for the pre-punched media feature; edits are made in place on the given print
        /// ticket.
        /// </summary>
        public JobMediaPrePunchedPTHandler(System.Xml.XmlDocument printTicket) : base(ref printTicket)
        {
        }

        //! <summary>
        //! ProjectFile: Interface function
        //! Remarks: Get the value of JobMediaPrePunched Mode
        //! </summary>
        public void Get(ref PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData data)
        {
            data.JobMediaPrePunchedMode = GetJobMediaPrePunchedMode();
        }

        //! <summary>
        //!ProjectFile: Interface function
        //! Remarks: Set the JobMediaPrePunched print ticket
        //! </summary>
        public void Set(ref PrintTicketLib.Device.PrintSettingsData.JobMediaPrePunchedData data)
        {
            // Deleting first keeps a single pre-punched feature in the ticket; without it each Set
            // would add another.
            Delete();
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateJobMediaPrePunchedNode(data.JobMediaPrePunchedMode));
        }

        //! <summary>
        //! ProjectFile: Interface function
        //! Remarks: Delete the print ticket
        //! </summary>
        public void Delete()
        {
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_FEATURE);
        }


        //! <summary>
        //! ProjectFile: Private Function
        //! summary> This function is to get the value of Print Ticket node within PrintTicket.
        //! </summary>
        private PrintTicketLib.Device.PrintTicketSchema.JobMediaPrePunchedSchema.EJobMediaPrePunchedOption GetJobMediaPrePunchedMode()
        {
            // If the ticket holds no known option, or an unmatched string, the result stays at the
            // minimum value, which is the first enum entry.
            var result = JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.EJobMediaPrePunchedOptionMin;
            string jobMediaPrePunchedMode;
            GetKmFeatureValue(JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_FEATURE, out jobMediaPrePunchedMode);
            // The option value is compared without its namespace prefix, so the table entries must
            // hold bare names.
            StripNamespacePrefix(ref jobMediaPrePunchedMode);

            // The loop stops before the Max sentinel, so the options table must hold at least as
            // many entries as the enum has real options, in the same order.
            for (int index = 0; index < (int)JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.EJobMediaPrePunchedOptionMax; index++)
            {
                if (jobMediaPrePunchedMode ==
                    JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_OPTIONS[index])
                {
                    var tmp = (JobMediaPrePunchedSchema.EJobMediaPrePunchedOption)index;
                    result = tmp;
                    break;
                }
            }
            return result;
        }

        //! <summary>
        //! ProjectFile: Private Function
        //! summary> This function is to create the Print Ticket node for the value.
        //! </summary>
        private System.Xml.XmlElement CreateJobMediaPrePunchedNode(JobMediaPrePunchedSchema.EJobMediaPrePunchedOption jobMediaPrePunchedMode)
        {
            System.Xml.XmlElement fNode, oNode;
            // The enum value indexes the options table directly, so an out-of-range mode throws
            // IndexOutOfRangeException; only the feature node is returned, with the option node
            // already inside it.
            CreateKmNamedFeature(JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_FEATURE, JobMediaPrePunchedSchema.JOBMEDIAPREPUNCHED_OPTIONS[(int)jobMediaPrePunchedMode], out fNode, out oNode);

            return fNode;
        }
    }
}
