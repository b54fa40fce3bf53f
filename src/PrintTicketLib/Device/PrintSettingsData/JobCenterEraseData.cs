/*
 * Wraps a single job-center-erase option and moves it between this object and an XML print ticket.
 * Each public operation has an overload without the result argument that forwards to the full one
 * and discards the result. Every path builds a fresh JobCenterEraseHandler over the given document
 * and calls its Get, Set or Delete. The private helpers set Success and return true once the
 * handler call returns, so the Boolean result is true whenever no exception escapes.
 */
using System;
using System.Xml;

using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobCenterEraseData : IPrintTicketData
    {
        JobCenterEraseSchema.EJobCenterEraseOption fr;

        public JobCenterEraseSchema.EJobCenterEraseOption JobCenterErase
        {
            get { return fr; }
            set { fr = value; }
        }
        public JobCenterEraseData() 
		{
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived class never equals a
        /// base instance, even with the same option.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && (obj as JobCenterEraseData).JobCenterErase.Equals(this.JobCenterErase);
        }

        public override int GetHashCode()
        {
            // Depends only on the JobCenterErase option, matching Equals.
            return this.JobCenterErase.GetHashCode();
        }
        
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }
        /// <summary>
        /// Reads into a temporary object and copies its option onto this instance only when the
        /// read reports success, so this object stays unchanged if the handler throws.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            JobCenterEraseData data = new JobCenterEraseData();
            result = EPrintTicketResult.Success;
            bool ret = retrieveFrom(data, printTicket, out result);
            if (ret)
            {
                this.JobCenterErase = data.JobCenterErase;
            }
            return ret;
        }
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Passes this instance itself, so the handler receives the current JobCenterErase
            // value.
            JobCenterEraseData data = this;
            return applyTo(data, printTicket, out result);
        }
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return removeFrom(printTicket, out result);
        }

        private bool retrieveFrom(JobCenterEraseData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool applyTo(JobCenterEraseData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool removeFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }
        /// <summary>
        /// A new handler is built on every call, so no handler state carries over between
        /// operations on this object.
        /// </summary>
        private IPrintTicketHandler<JobCenterEraseData> createHandler(XmlDocument printTicket)
        {
            return new JobCenterEraseHandler(printTicket);
        }
    }
}
