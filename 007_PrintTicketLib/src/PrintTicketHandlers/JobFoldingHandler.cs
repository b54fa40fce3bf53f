using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketHandlers
{
    #region PTHandler
    internal class JobFoldingHandler
        : PTHandler,
        IPrintTicketHandler<JobFoldingData>
    {
        public JobFoldingHandler(XmlDocument printTicket)
            : base(ref printTicket)
        { 
        }

        /// <summary>
        /// The three folding values are read separately, each through its own getter on the base
        /// handler.
        /// </summary>
        public void Get(ref JobFoldingData data)
        {
            data.JobFolding = GetJobFolding();
            data.JobFoldingType = GetJobFoldingType();
            data.JobFoldingPages = GetJobFoldingPages();
        }

        public void Set(ref JobFoldingData data)
        {
            // The old folding feature is deleted before the new node is appended, so repeated Set
            // calls leave one feature instead of adding duplicates.
            Delete();
            XmlElement jfNode = CreateJobFoldingNode(data.JobFolding);
            // Only JobFolding is used to build the node; JobFoldingType and JobFoldingPages on the
            // data are not written here.
            this.AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, jfNode);
        }

        public void Delete()
        {
            DeleteKmFeature(PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema.JOBFOLDING_FEATURE);
        }
    }
    #endregion
}
