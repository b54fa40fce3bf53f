/*
 * Maps a page setting between PageForceFrontSideData and a public-schema feature in the print
 * ticket XML. Get reads the feature's option, strips its namespace prefix and turns its position
 * in PAGEFORCEFRONTSIDE_OPTIONS into the enum. Set removes any existing feature and then appends a
 * newly built one to the ticket root.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;



namespace PrintTicketLib.Device.PTHandler
{
    /// <summary>
    /// Class Info : Device 
    ///              ŏáiڂ̎ł邩
    /// </summary>
    public class PageForceFrontSidePTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageForceFrontSideData>
    {
        #region Constructor
        /// <summary>
        /// RXgN^
        /// </summary>
        public PageForceFrontSidePTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }
        #endregion

        #region Interface
        /// <summary>
        /// v`P[g擾
        /// </summary>
        /// <param name="data">pKog[Wf[^</param>
        public void Get(ref PageForceFrontSideData data)
        {
            data.PageForceFrontSide = GetPageForceFrontSide();
        }

        /// <summary>
        /// v`P[gɒl
        /// </summary>
        /// <param name="data">pKog[Wf[^</param>
        public void Set(ref PageForceFrontSideData data)
        {
            // Clearing first keeps an earlier value from being left beside the new feature.
            Delete();
            XmlElement prettyElement = CreatePrintTicket(data.PageForceFrontSide);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
        }

        /// <summary>
        /// Ώۃf[^̃v`P[gݒl폜
        /// </summary>
        public void Delete()
        {
            DeletePskFeature(PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_FEATURE);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// PrintTicket̎擾
        /// </summary>
        private PageForceFrontSideSchema.EPageForceFrontSideOption GetPageForceFrontSide()
        {
            PageForceFrontSideSchema.EPageForceFrontSideOption operationResult = PageForceFrontSideSchema.EPageForceFrontSideOption.EPageForceFrontSideOptionMin;

            string featureValue;

            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_FEATURE, out featureValue);
            StripNamespacePrefix(ref featureValue);
            // Only the first two option names are compared, and the matching index is cast to the
            // enum, so table order must follow enum order; for example, a value equal to entry 1
            // yields enum value 1, and with no match the result stays
            // EPageForceFrontSideOptionMin.
            for (int index = 0; index < 2; index++)
            {
                if (featureValue == PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_OPTIONS[index])
                {
                    operationResult = (PageForceFrontSideSchema.EPageForceFrontSideOption)index;
                    break;
                }
            }
            return operationResult;
        }

        /// <summary>
        /// v`P[g̍쐬
        /// </summary>
        /// <param name="pageframtop">MƉ光l</param>
        private XmlElement CreatePrintTicket(PageForceFrontSideSchema.EPageForceFrontSideOption pageframtop)
        {
            XmlElement prettyElement, optionElement;

            // The enum value indexes PAGEFORCEFRONTSIDE_OPTIONS, so it must lie inside that table.
            CreatePskNamedFeature(PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_FEATURE, PageForceFrontSideSchema.PAGEFORCEFRONTSIDE_OPTIONS[(int)pageframtop], out prettyElement, out optionElement);

            return prettyElement;
        }
        #endregion
    }
}
