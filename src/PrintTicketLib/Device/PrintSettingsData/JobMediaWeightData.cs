/*
 * Holds a media weight string plus a minimum and maximum range, and moves the weight between this
 * object and a print-ticket XML document. RetrieveFrom, ApplyTo and RemoveFrom each have a short
 * overload that discards the result code. The full overloads go through private helpers that
 * create a JobMediaWeightPTHandler for the document, call its Get, Set or Delete, then report
 * Success and return true. Reads land in a temporary instance first, and only the weight is copied
 * back onto this object.
 */
using System;
using System.Xml;
using PrintTicketLib.Device;
using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;


namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Media weight kept as a string. The range bounds are not copied by RetrieveFrom and take no
    /// part in Equals.
    /// </summary>
    public class JobMediaWeightData : IPrintTicketData
    {
        #region Member
        /// <summary>
        /// Null until it is set or retrieved; Equals and GetHashCode both accept a null weight.
        /// </summary>
        private String jobMediaWeight;
        /// <summary>
        /// Both range bounds start at 0, and in this class they change only through their
        /// properties.
        /// </summary>
        private Int32 weightRangeMin;
        private Int32 weightRangeMax;
        #endregion
        
        #region Properties
        public String JobMediaWeight

        {
            get { return this.jobMediaWeight; }
            set { this.jobMediaWeight = value; }
        }

        public Int32 WeightRangeMin
        {
            get { return this.weightRangeMin; }
            set { this.weightRangeMin = value; }
        }

        public Int32 WeightRangeMax
        {
            get { return this.weightRangeMax; }
            set { this.weightRangeMax = value; }
        }
        #endregion
        
        #region Constructor

        public JobMediaWeightData()
        {
            
        }
        #endregion
       
        /// <summary>
        /// Compares only JobMediaWeight. Two objects with different range bounds still compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == this.GetType())
            {
                // Static String.Equals compares ordinally and treats two null weights as equal, so
                // an unset weight does not throw.
                return String.Equals((obj as JobMediaWeightData).JobMediaWeight, this.JobMediaWeight);
            }

            return false;
        }

        /// <summary>
        /// Equal objects always have equal weight strings, so hashing the weight alone stays
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // A null weight contributes 0, so GetHashCode does not throw when the weight is unset.
            return (this.JobMediaWeight == null ? 0 : this.JobMediaWeight.GetHashCode());
        }
        #region IPrintTicketData 成員

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;            
            
            // The result code is discarded; use the two-argument overload to inspect it.
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Only the weight string is taken from the ticket. WeightRangeMin and WeightRangeMax
            // keep their previous values.
            JobMediaWeightData data = new JobMediaWeightData();
            // GetHandler can only finish by returning true, so the weight is copied whenever the
            // handler's Get returns normally.
            Boolean retVal = GetHandler(data, printTicket, out result);
            if (retVal == true)
            {
                this.JobMediaWeight = data.JobMediaWeight;                
            }
            return retVal;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Passed through a local so that a reassignment of the ref parameter inside the
            // handler cannot replace the caller's reference.
            JobMediaWeightData data = this;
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

        private bool GetHandler(JobMediaWeightData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Exceptions from the handler are not caught here, so they reach the public caller
            // instead of becoming a failure result.
            GetPTHandler(printTicket).Get(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetHandler(JobMediaWeightData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPTHandler(printTicket).Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveHandler(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Removal needs no data from this instance, only the target document.
            GetPTHandler(printTicket).Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<JobMediaWeightData> GetPTHandler(XmlDocument printTicket)
        {
            // Each call builds a new handler bound to the given document, so successive operations
            // can target different tickets.
            return new JobMediaWeightPTHandler(printTicket);
        }
        
        #endregion
    }

    
}
