/*
 * Holds one punch option and moves it between this object and a print ticket XML document through
 * a JobPunchHandler created for each call. Retrieving fills a fresh temporary object and copies
 * its option here only when the read reports success. Applying hands this object to the handler's
 * Set, and removing calls the handler's Delete. The helpers return true with Success in every
 * case, so each overload does too unless the handler throws. Equality and hashing depend only on
 * the punch option.
 */
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobPunchData : IPrintTicketData
    {
        private JobPunchSchema.EJobPunchOption m_JobPunch;
        
        public JobPunchSchema.EJobPunchOption JobPunch
        {
            get { return m_JobPunch; }
            set { m_JobPunch = value; }
        }
       
        public JobPunchData()
        {
        }        
 
        public override bool Equals(Object obj)
        {          
            // The exact type check means a subclass instance never equals a JobPunchData, and once
            // the check passes, the cast below cannot give null.
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            JobPunchData other = obj as JobPunchData;
            return JobPunch.Equals(other.JobPunch);           
       }

        public override int GetHashCode()
        {
            return JobPunch.GetHashCode();
        }

        #region IPrintTicketData Members
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler writes into a blank object, and this instance takes the value only after
            // the read returns true.
            JobPunchData targetData = new JobPunchData();
            result = EPrintTicketResult.Success;

            bool resultBool = OnRetrieveFrom(targetData, printTicket, out result);
            if (resultBool)
            {
                JobPunch = targetData.JobPunch;                
            }

            return resultBool;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // ref passes this local variable, so if Set reassigned it, the caller's reference
            // would not change.
            JobPunchData sourceData = this;
            return OnApplyTo(sourceData, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return OnRemoveFrom(printTicket, out result);
        }        
        #endregion

        #region Helper methods
        private bool OnRetrieveFrom(JobPunchData targetData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // A new handler wraps the given document on each call; nothing is cached between
            // calls.
            IPrintTicketHandler<JobPunchData> handler = CreateHandler(printTicket);
            handler.Get(ref targetData);
            result = EPrintTicketResult.Success;            
            return true;
        }

        private bool OnApplyTo(JobPunchData sourceData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobPunchData> handler = CreateHandler(printTicket);
            handler.Set(ref sourceData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool OnRemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobPunchData> handler = CreateHandler(printTicket);
            handler.Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobPunchData> CreateHandler(XmlDocument printTicket)
        {
            return new JobPunchHandler(printTicket);
        }
        #endregion
    }
}
