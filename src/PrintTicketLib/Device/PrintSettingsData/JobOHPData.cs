using System;
using System.Xml;

using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    #region JobOHPData
    /// <summary>
    /// This class is used to retrieve OHP interleave
    /// </summary>
    public class JobOHPData : IPrintTicketData
    {
        /// <summary>
        /// OHP Interleave
        /// This value is valid when OHP Interleave is enabled
        /// </summary>
        private JobOHPSchema.EJobOHPInterleaveOption _ohpInterleave;

        /// <summary>
        /// OHP Interleave Tray
        /// This value is valid when OHP Interleave is Blank or Print
        /// </summary>
        private string _ohpInterleaveTray;

        public JobOHPSchema.EJobOHPInterleaveOption OHPInterleave
        {
            get { return _ohpInterleave; }
            set { _ohpInterleave = value; }
        }

        public string OHPInterleaveTray
        {
            get { return _ohpInterleaveTray; }
            set { _ohpInterleaveTray = value; }
        }
        /// <summary>
        /// Constructs a intialized instance with all data settings.
        /// </summary>
        public JobOHPData()
        {
            // EJobOHPInterleaveOptionMin has the same value 0 as None, so a new instance means no
            // interleave.
            _ohpInterleave = JobOHPSchema.EJobOHPInterleaveOption.EJobOHPInterleaveOptionMin;
            // The tray starts as an empty string instead of null, so Equals and GetHashCode can
            // call methods on it directly.
            _ohpInterleaveTray = "";
        }

        /// <summary>
        /// Check if the two instances are same. 
        /// </summary>
        /// <param name="obj">The instance to be compared</param>
        /// <returns>if it is same return true, otherwise return false</returns>
        public override bool Equals(object obj)
        {
            // Both objects must be of exactly the same runtime type, so a derived instance never
            // equals a base one. A null tray on this instance would throw here.
            return ((obj != null && obj.GetType() == this.GetType()) &&
                (((obj as JobOHPData).OHPInterleave)
                .Equals(this.OHPInterleave)) &&
                ((obj as JobOHPData).OHPInterleaveTray
                .Equals(this.OHPInterleaveTray)));
        }

        /// <summary>
        /// Get hash code of this instance
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // The hash is built only from the fields that Equals compares, so two instances that
            // compare equal give the same hash code and match as keys in a hash table.
            return (this.OHPInterleave.GetHashCode()) ^
                (this.OHPInterleaveTray.GetHashCode());
        }

	   #region public methods
	    /// <summary>
	    /// Retrieve Job OHP data from print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool RetrieveFrom(XmlDocument printTicket)
	    {
		    EPrintTicketResult result;

		    return RetrieveFrom(printTicket, out result);
	    }

	    /// <summary>
	    /// Retrieve Job OHP data from print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <param name="result">Operation  result</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
	    {
		    // A null ticket throws instead of returning false; the JobFrontCoverData methods do
		    // not check for null.
		    if (printTicket == null)
		    {
			    throw new ArgumentNullException("printTicket",
				    "Print Ticket may not be Null. Check inputs.");
		    }

		    // Values are read into a temporary instance and copied only when the read succeeds, so
		    // a failed read leaves this instance unchanged.
		    JobOHPData jobOHPData = new JobOHPData();

		    bool returnResult = getJobOHPData(jobOHPData, printTicket, out result);

		    if (returnResult == true)
		    {
			    this.OHPInterleave = jobOHPData.OHPInterleave;
                this.OHPInterleaveTray = jobOHPData.OHPInterleaveTray;
		    }

		    return returnResult;
	    }

	    /// <summary>
	    /// Apply Job OHP data to print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool ApplyTo(XmlDocument printTicket)
	    {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
	    }

	    /// <summary>
	    /// Apply Job OHP data to print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <param name="result">Operation  result</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
	    {
		    if (printTicket == null)
		    {
                throw new ArgumentNullException("printTicket",
				    "Print Ticket may not be Null. Check inputs.");
		    }
		    // The handler takes the data by ref, so it gets a local copy of the reference; if it
		    // replaced the object, this instance's field would not change.
		    JobOHPData jobOHPData = this;

		    return setJobOHPData(jobOHPData, printTicket, out result);
	    }

	    /// <summary>
	    /// Remove Job OHP data from print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool RemoveFrom(XmlDocument printTicket)
	    {
		    EPrintTicketResult result;

		    return RemoveFrom(printTicket, out result);
	    }

	    /// <summary>
	    /// Remove Job OHP data from print ticket
	    /// </summary>
	    /// <param name="printTicket">Xml print ticket document</param>
	    /// <param name="result">Operation  result</param>
	    /// <returns>True for success, otherwise false</returns>
	    public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
	    {
		    if (printTicket == null)
		    {
			    throw new ArgumentNullException("printTicket",
				    "Print Ticket may not be Null. Check inputs.");
		    }

		    return removeJobOHPData(printTicket, out result);
	    }
	    #endregion

	    #region private methods
	    /// <summary>
	    /// Retrieve OHP Interleave data from print ticket
	    /// </summary>
	    /// <param name="jobOHPData">The Job OHP data gets from Print ticket</param>
	    /// <param name="printTicket">XML Print ticket</param>
	    /// <param name="result">Opertaion result</param>
	    /// <returns>True for success, otherwise false</returns>
	    private bool getJobOHPData(JobOHPData jobOHPData, XmlDocument printTicket, out EPrintTicketResult result)
	    {
            // A new handler is built over the given document for every call, so no handler state
            // is kept between reads, writes and removals.
            IPrintTicketHandler<JobOHPData> ptHandler = 
                GetJobOHPPTHandler(printTicket);

		    ptHandler.Get(ref jobOHPData);

		    // Success is always reported; nothing in this method can give false.
		    result = EPrintTicketResult.Success;

		    return true;
	    }

	    /// <summary>
	    /// Set Job OHP data to Print ticket
	    /// </summary>
        /// <param name="jobOHPData">The Job OHP data gets from Print ticket</param>
	    /// <param name="printTicket">XML Print ticket</param>
	    /// <param name="result">Operation result</param>
	    /// <returns>True for success, otherwise false</returns>
	    private bool setJobOHPData(JobOHPData jobOHPData, 
            XmlDocument printTicket, out EPrintTicketResult result)
	    {
            IPrintTicketHandler<JobOHPData> ptHandler = 
                GetJobOHPPTHandler(printTicket);

            ptHandler.Set(ref jobOHPData);

		    result = EPrintTicketResult.Success;

		    return true;
	    }

	    /// <summary>
	    /// Remove Job OHP data
	    /// </summary>
	    /// <param name="printTicket">XML Print ticket</param>
	    /// <param name="result">Operation result</param>
	    /// <returns>True for success, otherwise false</returns>
	    private bool removeJobOHPData(XmlDocument printTicket, out EPrintTicketResult result)
	    {
		    IPrintTicketHandler<JobOHPData> ptHandler = 
                GetJobOHPPTHandler(printTicket);

		    ptHandler.Delete();

		    result = EPrintTicketResult.Success;

		    return true;
	    }

        /// <summary>
        /// Get Job OHP Print Ticket Handler
        /// </summary>
        /// <param name="printTicket">Print Ticket document</param>
        /// <returns>Job OHP Print Ticket Handler</returns>
        private IPrintTicketHandler<JobOHPData> GetJobOHPPTHandler(XmlDocument printTicket)
        {
            return new JobOHPPTHandler(printTicket);
        }
        #endregion
    }
    #endregion
}
