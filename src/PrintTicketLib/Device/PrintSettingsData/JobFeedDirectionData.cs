/*
 * Holds one job feed direction and copies it to, from or out of a print ticket by creating a
 * JobFeedDirectionPTHandler for each call and calling its Get, Set or Delete. The overloads
 * without a result call the ones with a result and drop it. Retrieval goes through a fresh
 * instance. Its value is copied into this one only when the internal step returns true, which that
 * step does, together with Success, on every path that does not throw.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobFeedDirectionData : IPrintTicketData
    {
        private JobFeedDirectionSchema.EJobFeedDirectionOption jobFeedDirectionOption;
        public JobFeedDirectionSchema.EJobFeedDirectionOption JobFeedDirectionMode
        {
            get { return jobFeedDirectionOption; }
            set { jobFeedDirectionOption = value; }
        }

        public override bool Equals(object obj)
        {
            // Equal only to an object of exactly the same type with the same feed direction;
            // GetHashCode uses the same value, so equal objects hash alike.
            if (obj == null || obj.GetType() != this.GetType())
                return false;
            return ((obj as JobFeedDirectionData).JobFeedDirectionMode == this.JobFeedDirectionMode);
        }

        public override int GetHashCode()
        {
            // Only the feed direction is hashed, matching Equals.
            return this.JobFeedDirectionMode.GetHashCode();
        }

        // Interface method
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RetrieveFrom(printTicket, out ret);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The fresh instance starts at the enum's zero value, so that is what gets copied if
            // the handler's Get leaves it untouched.
            JobFeedDirectionData data = new JobFeedDirectionData();
            bool bValid = RetrieveFromInternal(data, printTicket, out result);
            if (bValid)
            {
                this.JobFeedDirectionMode = data.JobFeedDirectionMode;
            }
            return bValid;
        }

        // Interface method
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return ApplyTo(printTicket, out ret);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // This object itself is handed on, so Set writes its current feed direction.
            JobFeedDirectionData data = this;
            return ApplyToInternal(data, printTicket, out result);
        }

        // Interface method
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RemoveFrom(printTicket, out ret);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemoveFromInternal(printTicket, out result);
        }

        bool RetrieveFromInternal(JobFeedDirectionData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and jobFeedDirectionMode is not modified
        }

        bool ApplyToInternal(JobFeedDirectionData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and jobFeedDirectionMode is not applied to PrintTicket
        }

        /// <summary>
        /// Delete takes no data: removal depends only on the ticket.
        /// </summary>
        bool RemoveFromInternal(XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and jobFeedDirectionMode is not deleted in PrintTicket
        }

        IPrintTicketHandler<JobFeedDirectionData> getSpecificPTHandler(XmlDocument printTicket)
        {
            return new Device.PTHandler.JobFeedDirectionPTHandler(printTicket);
        }
    }
}
