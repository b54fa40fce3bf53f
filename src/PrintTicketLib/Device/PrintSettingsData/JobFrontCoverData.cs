using System;
using System.Xml;

using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    #region JobFrontCoverData
    /// <summary>
    /// This class is used to retrieve Job Front Cover options
    /// </summary>
    public class JobFrontCoverData : IPrintTicketData
    {
        /// <summary>
        /// Job Front Cover mode
        /// </summary>
        private JobCoverSchema.EJobCoverModeOption _jobFrontCoverMode;
        /// <summary>
        /// Job Front Cover tray
        /// </summary>
        private string _jobFrontCoverTray;

        #region properties
        /// <summary>
        /// Gets or sets Job Front Cover mode
        /// </summary>
        /// <param name="value">Job Front Cover mode</param>
        public JobCoverSchema.EJobCoverModeOption JobFrontCoverMode
        {
            get { return _jobFrontCoverMode; }
            set { _jobFrontCoverMode = value; }
        }
        /// <summary>
        /// Gets or sets Job Front Cover tray
        /// </summary>
        /// <param name="value">Job Front Cover tray</param>
        public string JobFrontCoverTray
        {
            get { return _jobFrontCoverTray; }
            set { _jobFrontCoverTray = value; }
        }
        #endregion

        /// <summary>
        /// Compare the current data object to other data object
        /// </summary>
        /// <param name="obj">Other data object</param>
        /// <returns>True if they have same property values</returns>
        public override bool Equals(object obj)
        {
            // string.Equals with two arguments accepts null on either side, so a null tray is only
            // equal to another null tray.
            return ((obj != null && obj.GetType() == this.GetType()) &&
                (((obj as JobFrontCoverData).JobFrontCoverMode)
                .Equals(this.JobFrontCoverMode)) &&
                string.Equals((obj as JobFrontCoverData).JobFrontCoverTray,
                this.JobFrontCoverTray));
        }
        /// <summary>
        /// Generate a hash code
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // The null tray case hashes as 0. Only mode and tray are mixed in, so equal
            // instances hash the same.
            return (this.JobFrontCoverMode.GetHashCode()) ^ 
                (this.JobFrontCoverTray == null ? 0 : this.JobFrontCoverTray.GetHashCode());
        }

        #region public methods
        /// <summary>
        /// Reads Job Front Cover data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// Reads Job Front Cover data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler fills a fresh instance, and only when it returns true are both values
            // copied over, so a failed read keeps the old values.
            JobFrontCoverData data = new JobFrontCoverData();

            bool bRetrieveResult = getJobFrontCoverData(data, printTicket, out result);
            if (bRetrieveResult == true)
            {
                JobFrontCoverMode = data.JobFrontCoverMode;
                JobFrontCoverTray = data.JobFrontCoverTray;
            }

            return bRetrieveResult;
        }

        /// <summary>
        /// Write Job Front Cover data to Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// Write Job Front Cover data to Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // This instance is passed as it is, so its current mode and tray are what the handler
            // writes to the ticket.
            JobFrontCoverData data = this;

            bool bRemoveResult = setJobFrontCoverData(data, printTicket, out result);

            return bRemoveResult;
        }

        /// <summary>
        /// Remove Job Front Cover data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// Remove Job Front Cover data from Print Ticket
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The ticket is not checked for null here; what happens with null depends on the
            // handler.
            bool bRemoveResult = removeJobFrontCoverData(printTicket, out result);

            return bRemoveResult;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Get Job Front Cover Data
        /// </summary>
        /// <param name="data">Job Front Cover data</param>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        private bool getJobFrontCoverData(JobFrontCoverData data,
            XmlDocument printTicket,
            out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobFrontCoverData> ptHandler =
                getJobFrontCoverPTHandler(printTicket);
            ptHandler.Get(ref data);

            // Success is always set and true always returned once the handler finishes.
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Set Job Front Cover Data
        /// </summary>
        /// <param name="data">Job Front Cover data</param>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        private bool setJobFrontCoverData(JobFrontCoverData data,
            XmlDocument printTicket,
            out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobFrontCoverData> ptHandler =
                getJobFrontCoverPTHandler(printTicket);
            ptHandler.Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Remove Job Front Cover Data
        /// </summary>
        /// <param name="printTicket">Print Ticket XML document</param>
        /// <param name="result">Operation  result</param>
        /// <returns>True if success, otherwise false</returns>
        private bool removeJobFrontCoverData(XmlDocument printTicket, out EPrintTicketResult result)
        {
            IPrintTicketHandler<JobFrontCoverData> ptHandler = getJobFrontCoverPTHandler(printTicket);
            ptHandler.Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Get Job Front Cover Print Ticket Handler
        /// </summary>
        /// <param name="printTicket">Print Ticket document</param>
        /// <returns>Job Front Cover Print Ticket Handler</returns>
        private IPrintTicketHandler<JobFrontCoverData> getJobFrontCoverPTHandler(XmlDocument printTicket)
        {
            return new JobFrontCoverPTHandler(printTicket);
        }
        #endregion
    }
    #endregion
}
