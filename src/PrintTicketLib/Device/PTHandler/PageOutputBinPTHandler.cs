/*
 * Reads, replaces and removes the output bin feature of a print ticket, keeping the bin as a free
 * string plus the namespace it came from rather than as an enum. Get splits the ticket's qualified
 * option name into a namespace and a bare name. Set maps the stored namespace back to a keyword
 * namespace before building the feature, so a bin outside the public schema keeps its namespace on
 * the way back.
 */
using System.Collections.Generic;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class PageOutputBinPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageOutputBinData>
    {
        public PageOutputBinPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PageOutputBinData data)
        {
            // Both reads look up the same option: the namespace is the key part of its qualified
            // name, and the bin is the name left after StripNamespacePrefix.
            data.Namespace = this.GetOutputBinNamespace();
            data.PageOutputBin = this.GetOutputBinOption();
        }

        public void Set(ref PageOutputBinData data)
        {
            this.Delete();
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateOutputBinElement(data));
        }

        public void Delete()
        {
            DeletePskFeature(PageOutputBinSchema.PAGEOUPUTBIN_FEATURE);
        }

        private string GetOutputBinNamespace()
        {
            string where;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOutputBinSchema.PAGEOUPUTBIN_FEATURE, out where);
            KeyValuePair<string, string> keyValuePair;
            SplitQualifiedName(where, out keyValuePair);
            return keyValuePair.Key;
        }

        private string GetOutputBinOption()
        {
            string where;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageOutputBinSchema.PAGEOUPUTBIN_FEATURE, out where);
            StripNamespacePrefix(ref where);
            return where;
        }

        private XmlElement CreateOutputBinElement(PageOutputBinData data)
        {
            XmlElement outputBinFeature;
            XmlElement outputBinRef;
            ElteVikTicketSchema.EKeywordNamespaceEnum keyword;
            // The stored namespace chooses the keyword namespace the option is written under; the
            // option string itself is written without being checked against any table.
            GetKeywordNamespaceEnum(data.Namespace, out keyword);
            CreatePublicNamedFeature(PageOutputBinSchema.PAGEOUPUTBIN_FEATURE, data.PageOutputBin, keyword, out outputBinFeature, out outputBinRef);
            return outputBinFeature;
        }
    }
}
