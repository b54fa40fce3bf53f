/*
 * Carries three folding settings (the folding option, the fold type and a page count) and
 * exchanges them with an XML print ticket through a JobFoldingHandler created for each call.
 * Retrieve reads into a temporary object and copies all three values back together. Apply passes
 * this instance, so all three go to the handler from its current state. Overloads without a result
 * argument forward and discard it, and the private helpers return true with Success whenever the
 * handler call returns without throwing.
 */
using System;
using System.Xml;

using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobFoldingData : IPrintTicketData
    {
        JobFoldingSchema.EJobFoldingOption fo;
        JobFoldingSchema.EJobFoldingTypeOption fp;
        UInt64 fq;

        public JobFoldingSchema.EJobFoldingOption JobFolding
        {
            get { return fo; }
            set { fo = value; }
        }
        public JobFoldingSchema.EJobFoldingTypeOption JobFoldingType
        {
            get { return fp; }
            set { fp = value; }
        }
        /// <summary>
        /// Unsigned 64-bit, so the count cannot be negative, and a new instance starts at zero.
        /// </summary>
        public UInt64 JobFoldingPages
        {
            get { return fq; }
            set { fq = value; }
        }
        public JobFoldingData() 
		{
        }

        /// <summary>
        /// Compares only JobFolding, so two objects that differ just in JobFoldingType or
        /// JobFoldingPages are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && (obj as JobFoldingData).JobFolding.Equals(this.JobFolding);
        }

        public override int GetHashCode()
        {
            // Depends only on JobFolding, matching Equals.
            return this.JobFolding.GetHashCode();
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }
        /// <summary>
        /// All three fields are assigned from the same temporary object, so after a successful read
        /// the values all come from one pass over the ticket.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            JobFoldingData data = new JobFoldingData();
            result = EPrintTicketResult.Success;
            bool ret = retrieveFrom(data, printTicket, out result);
            if (ret)
            {
                this.JobFolding = data.JobFolding;
                this.JobFoldingType = data.JobFoldingType;
                this.JobFoldingPages = data.JobFoldingPages;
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
            // This instance is passed directly, so JobFoldingType and JobFoldingPages go to the
            // handler along with JobFolding.
            JobFoldingData data = this;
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

        private bool retrieveFrom(JobFoldingData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool applyTo(JobFoldingData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        /// <summary>
        /// Delete receives no data, so removal does not depend on any of the three stored values.
        /// </summary>
        private bool removeFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }
        private IPrintTicketHandler<JobFoldingData> createHandler(XmlDocument printTicket)
        {
            return new JobFoldingHandler(printTicket);
        }
    }
}
