/*
 * Reads and writes the public-schema page input bin feature of a print ticket while keeping the
 * namespace of the selected option. Get fills both the namespace and the bare option name from the
 * same option string. Set rebuilds the feature from both values, so a value read by Get can be
 * written back.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PTHandler
{
    public class PageInputBinPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageInputBinData>
    {
        public PageInputBinPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {

        }

        public void Get(ref PageInputBinData data)
        {
            data.Namespace = 
                GetPageInputBinNamespace();
            data.PageInputBin = 
                GetPageInputBin();
        }

        public void Set(ref PageInputBinData data)
        {
            // Removing the existing feature first means Set replaces the input bin instead of
            // adding a second one.
            Delete();
            XmlElement pageInputBin =
                GetPageInputBin(data);
            AppendNodeToFeature(
                ElteVikTicketSchema.PRINTTICKET_NAME, pageInputBin);        }
        
        public void Delete()
        {
            DeletePskFeature(
                PageInputBinSchema.PAGEINPUTBIN_FEATURE);
        }
        
        private string GetPageInputBinNamespace()
        {
            string text;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageInputBinSchema.PAGEINPUTBIN_FEATURE, out text);
            KeyValuePair<string, string> pair;
            // Only the Key of the pair produced by SplitQualifiedName is kept here.
            // GetPageInputBin reads the same option and strips its prefix to get the name part.
            SplitQualifiedName(text, out pair);
            return pair.Key;
        }

        private string GetPageInputBin()
        {
			string text;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageInputBinSchema.PAGEINPUTBIN_FEATURE, out text);
            StripNamespacePrefix( ref text ) ;
            return text;
        }

        private XmlElement GetPageInputBin(PageInputBinData data)
        {
            XmlElement pDstParentElement; 
             XmlElement pDstElement;
            ElteVikTicketSchema.EKeywordNamespaceEnum psfNamespace;
            // The namespace string stored in the data is turned back into the keyword namespace
            // enum that CreatePublicNamedFeature needs.
            GetKeywordNamespaceEnum(data.Namespace, out psfNamespace);

            CreatePublicNamedFeature(
                PageInputBinSchema.PAGEINPUTBIN_FEATURE,
                data.PageInputBin,
                psfNamespace,
                out   pDstParentElement, 
                out   pDstElement);
            return pDstParentElement;
        }
    }
}
