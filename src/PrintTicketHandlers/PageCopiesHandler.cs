/*
 * Reads, writes and removes the page copy count of a print ticket, held as one integer
 * ParameterInit in the public schema keyword namespace. Set clears the old value with Delete and
 * then appends a newly built element under the PRINTTICKET_NAME node.
 */
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketHandlers
{
    partial class PageCopiesHandler : PTHandler, IPrintTicketHandler<PageCopiesData>
    {
        public PageCopiesHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<PageCopiesData> 成員

        public void Get(ref PageCopiesData data)
        {
            data.PageCopies = GetPageCopies();
        }

        /// <summary>
        /// Delete runs first so the previous copies ParameterInit is removed before the new one is
        /// built from data.PageCopies and appended.
        /// </summary>
        public void Set(ref PageCopiesData data)
        {
            Delete();

            XmlElement featureNode = SetPageCopies(data.PageCopies);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, featureNode);
        }

        public void Delete()
        {
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,PageCopiesSchema.PAGECOPIES_FEATURE);
        }

        /// <summary>
        /// Reads the copy count from the ParameterInit; 0 when it is missing.
        /// </summary>
        private int GetPageCopies()
        {
            int copies;
            GetKmOptionOfFeatureDefault(PageCopiesSchema.PAGECOPIES_FEATURE, ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, out copies);
            return copies;
        }

        private XmlElement SetPageCopies(int copies)
        {
            XmlElement paramInitElement;
            // CreateIntPublicParamInit builds the element from the integer; SetPageCopies only
            // returns it, and Set attaches it to the ticket.
            CreateIntPublicParamInit(PageCopiesSchema.PAGECOPIES_FEATURE, copies, out paramInitElement);
            return paramInitElement;
        }

        #endregion
    }
}
