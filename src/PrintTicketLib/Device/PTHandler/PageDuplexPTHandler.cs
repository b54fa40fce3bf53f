/*
 * Reads and writes the duplex setting of a print ticket XML document for PageDuplexData. Get
 * strips the prefix from the stored option string and maps it to an EPageDuplexOption by its
 * position among the first three PAGEDUPLEX_OPTIONS. When nothing matches, it falls back to
 * EPageDuplexOptionMin. Set deletes the feature and appends a new one built from the enum value.
 */
using System.Xml;

using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
namespace PrintTicketLib.Device.PTHandler
{
    public class PageDuplexPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageDuplexData>
    {
        public PageDuplexPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<PageDuplexData> Members
        public void Get(ref PageDuplexData data)
        {
            data.PageDuplex = GetDuplexMode();
        }

        public void Set(ref PageDuplexData data)
        {
            Delete();
            XmlElement eleDuplexModeFeature = CreateDuplexModeFeature(data.PageDuplex);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, eleDuplexModeFeature);
        }

        /// <summary>
        /// Feature:PageDuplex
        /// </summary>
        public void Delete()
        {
            DeleteKmFeature(PageDuplexSchema.PAGEDUPLEX_FEATURE);
        }

        private PageDuplexSchema.EPageDuplexOption GetDuplexMode()
        {
            PageDuplexSchema.EPageDuplexOption option = PageDuplexSchema.EPageDuplexOption.EPageDuplexOptionMin;
            string duplexOption;

            // Unlike the cover handlers, this looks the option up with GetOptionOfFeature under
            // the KNKMEmperor keyword namespace.
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor,PageDuplexSchema.PAGEDUPLEX_FEATURE, out duplexOption);
            StripNamespacePrefix(ref duplexOption);

            for (int ii = 0; ii < 3; ii++)
            {
                if (duplexOption == PageDuplexSchema.PAGEDUPLEX_OPTIONS[ii])
                {
                    option = (PageDuplexSchema.EPageDuplexOption)ii;
                    break;
                }
            }

            return option;

        }

        private XmlElement CreateDuplexModeFeature(PageDuplexSchema.EPageDuplexOption option)
        {
            XmlElement eleFeature, eleOption;

            // The enum value indexes PAGEDUPLEX_OPTIONS, so the array must follow
            // EPageDuplexOption order for a Set then Get to return the same value.
            CreateKmNamedFeature(PageDuplexSchema.PAGEDUPLEX_FEATURE,
                              PageDuplexSchema.PAGEDUPLEX_OPTIONS[(int)option], out eleFeature, out eleOption);

            return eleFeature;
        }

        #endregion
    }
}
