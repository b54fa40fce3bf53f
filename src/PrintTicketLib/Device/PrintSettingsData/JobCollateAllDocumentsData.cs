using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    #region JobCollateAllDocumentsData
    /// <summary>
    /// This class is used to retrieve Job Collate AllDocuments data
    /// </summary>
    public class JobCollateAllDocumentsData
    {
        /// <summary>
        /// Job Collate All Documents
        /// </summary>
        private JobCollateAllDocumentsSchema.EJobCollateAllDocumentsOption
            _jobCollateAllDocuments;

        /// <summary>
        /// Gets or sets Job Collate All Documents
        /// </summary>
        /// <param name="value">Job Collate All Documents</param>
        public JobCollateAllDocumentsSchema.EJobCollateAllDocumentsOption
            JobCollateAllDocuments
        {
            // This class has no read, write or remove methods; the value is held for other code to
            // use.
            get { return _jobCollateAllDocuments; }
            set { _jobCollateAllDocuments = value; }
        }
    }
    #endregion
}
