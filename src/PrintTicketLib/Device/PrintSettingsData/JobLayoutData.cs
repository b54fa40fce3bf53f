/*
 * Wraps one job layout value so it can be read from, written into or removed from a print-ticket
 * XML document. Each public operation has a short overload that drops the result code and a full
 * overload that calls a private helper. Each helper builds a new JobLayoutPTHandler over the given
 * document, calls its Get, Set or Delete, then reports Success and returns true. Reading fills a
 * temporary instance, so this object's value changes only after the handler call returns without
 * throwing.
 */
using System;
using System.Xml;
using PrintTicketLib.Device;
using PrintTicketHandlers;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Job layout option read from, applied to or removed from a ticket through JobLayoutPTHandler.
    /// </summary>
    public class JobLayoutData : IPrintTicketData
    {
        #region Member
        /// <summary>
        /// Holds the enum's zero value until it is set or retrieved.
        /// </summary>
        private JobLayoutSchema.EJobLayoutOption jobLayout;
        #endregion
        
        #region Properties
        public JobLayoutSchema.EJobLayoutOption JobLayout

        {
            get { return this.jobLayout; }
            set { this.jobLayout = value; }
        }
        #endregion
        
        #region Constructor
        public JobLayoutData()
        {
            
        }
        #endregion
       
        /// <summary>
        /// Exact type match plus an equal layout value is required for equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == this.GetType())
            {
                return (obj as JobLayoutData).JobLayout.Equals(this.JobLayout);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Equals rejects objects of any other runtime type, so mixing in the type's hash still
            // gives equal objects equal hashes.
            return this.GetType().GetHashCode() ^
                this.JobLayout.GetHashCode();
        }
        #region IPrintTicketData 成員

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;            
            
            // The result code is dropped here; callers that need it use the two-argument overload.
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // A scratch instance receives the handler's values, so this object is left unchanged
            // if Get throws.
            JobLayoutData data = new JobLayoutData();
            // This assignment is overwritten by the out parameter of GetHandler.
            result = EPrintTicketResult.Success;
            Boolean retVal = GetHandler(data, printTicket, out result);
            // GetHandler returns true on every path that completes, so the copy runs whenever no
            // exception escapes.
            if (retVal == true)
            {
                this.JobLayout = data.JobLayout;                
            }
            return retVal;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// Hands this instance to the handler, which writes the current JobLayout into the ticket.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler takes its argument by ref; the local copy keeps a reassignment inside
            // the handler from replacing the caller's reference.
            JobLayoutData data = this;
            return SetHandler(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemoveHandler(printTicket, out result);
        }

        #endregion

        #region Private Method

        private bool GetHandler(JobLayoutData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Exceptions from the handler are not caught, so they reach the public caller instead
            // of becoming a failure result.
            GetPTHandler(printTicket).Get(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetHandler(JobLayoutData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPTHandler(printTicket).Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveHandler(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Delete takes no data, so removal does not depend on this instance's value.
            GetPTHandler(printTicket).Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobLayoutData> GetPTHandler(XmlDocument printTicket)
        {
            // A new handler is created per call and bound to the given document; nothing is cached
            // between calls.
            return new JobLayoutPTHandler(printTicket);
        }
        
        #endregion
    }
}
