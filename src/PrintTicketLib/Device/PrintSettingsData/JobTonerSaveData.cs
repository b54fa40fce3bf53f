/*
 * Keeps a single toner save option and transfers it to and from a print ticket XML document,
 * creating a new JobTonerSaveHandler for every operation. Reading goes into a temporary
 * JobTonerSaveData, whose option is copied to this object only on success. Writing passes this
 * object itself to the handler's Set, and removal delegates to the handler's Delete. Every helper
 * sets the result to Success and returns true, so callers see a failure only as an exception from
 * the handler. Two instances are equal when their toner save options are equal.
 */
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobTonerSaveData : IPrintTicketData
    {
        private JobTonerSaveSchema.EJobTonerSaveOption m_JobTonerSave;
        
        public JobTonerSaveSchema.EJobTonerSaveOption JobTonerSave
        {
            get { return m_JobTonerSave; }
            set { m_JobTonerSave = value; }
        }       
       
        public JobTonerSaveData()
        {
        }        

        public override bool Equals(Object obj)
        {          
            // Comparing runtime types exactly rejects subclass instances and guarantees the
            // as-cast below does not give null.
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }
            JobTonerSaveData other = obj as JobTonerSaveData;
            return JobTonerSave.Equals(other.JobTonerSave);           
       }

        public override int GetHashCode()
        {
            // The hash uses the same single field as Equals, so equal objects hash alike.
            return JobTonerSave.GetHashCode();
        }
        #region IPrintTicketData Members
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            JobTonerSaveData targetData = new JobTonerSaveData();
            // This initial value is overwritten by OnRetrieveFrom, which also sets Success.
            result = EPrintTicketResult.Success;

            bool resultBool = OnRetrieveFrom(targetData, printTicket, out result);
            if (resultBool)
            {
                // Only this line changes the object during a read, and it runs only when the
                // helper returned true.
                JobTonerSave = targetData.JobTonerSave;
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
            JobTonerSaveData sourceData = this;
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
        private bool OnRetrieveFrom(JobTonerSaveData targetData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobTonerSaveData> handler = CreateHandler(printTicket);
            handler.Get(ref targetData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool OnApplyTo(JobTonerSaveData sourceData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobTonerSaveData> handler = CreateHandler(printTicket);
            // Because sourceData is this, the handler reads the current toner save option directly
            // from this object.
            handler.Set(ref sourceData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool OnRemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobTonerSaveData> handler = CreateHandler(printTicket);
            handler.Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobTonerSaveData> CreateHandler(XmlDocument printTicket)
        {
            return new JobTonerSaveHandler(printTicket);
        }
        #endregion
    }
}
