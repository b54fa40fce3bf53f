/*
 * Reads and writes the job name held in a print ticket XML document, using helpers inherited from
 * the base handler. Get copies the string value of the job name property into the data object. Set
 * removes that property first, then builds a new string element from the data and appends it under
 * the print ticket root.
 */
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketHandlers
{
    internal class JobNamePTHandler : PTHandler, IPrintTicketHandler<JobNameData>
    {
        public JobNamePTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<JobNameData> Members
        public void Get(ref JobNameData data)
        {
            string option;
            GetValueOfProperty(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                    JobNameSchema.JOBNAME_FEATURE, out option);
            data.JobName = option;
        }

        public void Set(ref JobNameData data)
        {
            Delete();
            XmlElement featureElement;
            CreatePublicStringElement(JobNameSchema.JOBNAME_FEATURE,
                            data.JobName,
                            out featureElement);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, featureElement);
         }

        public void Delete()
        {
            DeleteProperty(JobNameSchema.JOBNAME_FEATURE);
        }
        #endregion              

    }
}
