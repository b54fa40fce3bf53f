/*
 * Holds the job finishing option and exchanges it with an XML print ticket through a
 * JobFinishPTHandler, built anew for each retrieve, apply or remove call. Overloads without a
 * result argument forward to those with one and discard the result. The private helpers set
 * Success and return true once the handler call returns, so the public methods report true unless
 * the handler throws. IsEnabled is derived from the stored option rather than kept as separate
 * state.
 */
using System;
using System.Xml;

using PrintTicketLib.Device;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobFinishData : IPrintTicketData
    {
        JobFinishSchema.EJobFinishOption fl;

        public JobFinishSchema.EJobFinishOption JobFinish
        {
            get { return fl; }
            set { fl = value; }
        }

        /// <summary>
        /// Computed on each read: false only while JobFinish equals EJobFinishOptionMin, so
        /// changing JobFinish is the only way to change it.
        /// </summary>
        public bool IsEnabled
        {
            get { return (this.JobFinish != JobFinishSchema.EJobFinishOption.EJobFinishOptionMin); }
        }

        public JobFinishData() 
		{
        }

        /// <summary>
        /// Needs an identical runtime type, and only JobFinish is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && (obj as JobFinishData).JobFinish.Equals(this.JobFinish);
        }

        public override int GetHashCode()
        {
            // Depends only on JobFinish, matching Equals.
            return this.JobFinish.GetHashCode();
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }
        /// <summary>
        /// The handler reads into a fresh object, and JobFinish is copied over only on success,
        /// leaving this instance unchanged otherwise.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            JobFinishData data = new JobFinishData();
            result = EPrintTicketResult.Success;
            bool ret = retrieveFrom(data, printTicket, out result);
            if (ret)
            {
                this.JobFinish = data.JobFinish;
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
            // Hands this instance to the handler, so the value passed is the current JobFinish.
            JobFinishData data = this;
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

        private bool retrieveFrom(JobFinishData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        private bool applyTo(JobFinishData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        /// <summary>
        /// Delete takes no data, so removal does not depend on this instance's JobFinish value.
        /// </summary>
        private bool removeFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            createHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }
        private IPrintTicketHandler<JobFinishData> createHandler(XmlDocument printTicket)
        {
            return new JobFinishPTHandler(printTicket);
        }
    }
}
