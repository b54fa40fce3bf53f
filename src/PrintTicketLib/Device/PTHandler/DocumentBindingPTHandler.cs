/*
 * Converts the document binding edge feature of a print ticket to and from an enum value. Get
 * reads the selected option string, strips its namespace prefix and looks it up in
 * DOCUMENTBINDING_OPTIONS, taking the matching index as the enum value. Set removes the feature
 * and appends a new named feature whose option is the table entry at the enum's index. The enum
 * order and the table order must therefore agree for a value to survive a write followed by a
 * read.
 */
using System.Xml;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PTHandler
{
    public class DocumentBindingPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<DocumentBindingEdgeData>
    {
        public DocumentBindingPTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        public void Get(ref DocumentBindingEdgeData data)
        {
            data.BindingEdge = GetDocumentBindingEdge();
        }

        public void Set(ref DocumentBindingEdgeData data)
        {
            Delete();
            XmlElement docBindingEdgeElement = CreateDocumentBindingEdge(data.BindingEdge);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, docBindingEdgeElement); 
        }

        public void Delete()
        {
            DeletePskFeature(DocumentBindingEdgeSchema.DOCUMENTBINDING_FEATURE);           
        }

        private DocumentBindingEdgeSchema.EDocumentBindingOption GetDocumentBindingEdge()
        {
            // Left is the result whenever the stored option matches none of the compared table
            // entries.
            DocumentBindingEdgeSchema.EDocumentBindingOption option = DocumentBindingEdgeSchema.EDocumentBindingOption.Left;
            string optionString;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                  DocumentBindingEdgeSchema.DOCUMENTBINDING_FEATURE,
                                  ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor,
                                  out optionString);
            StripNamespacePrefix(ref optionString);
            // Only indices 0 to 3 are compared; an option equal to DOCUMENTBINDING_OPTIONS[2], for
            // example, gives (EDocumentBindingOption)2.
            for (int i = 0; i < 4; ++i)
            {
                if (optionString == DocumentBindingEdgeSchema.DOCUMENTBINDING_OPTIONS[i])
                {
                    option = (DocumentBindingEdgeSchema.EDocumentBindingOption)i;
                    break;
                }
            }
            return option;
        }

        private XmlElement CreateDocumentBindingEdge(DocumentBindingEdgeSchema.EDocumentBindingOption option)
        {
            XmlElement featureElement, optionElement;
            // The enum is cast to int and used directly as a table index, so it must lie within
            // the table's bounds.
            CreatePublicNamedFeature(DocumentBindingEdgeSchema.DOCUMENTBINDING_FEATURE,
                                        DocumentBindingEdgeSchema.DOCUMENTBINDING_OPTIONS[(int)option],
                                        ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor,
                                        out featureElement,
                                        out optionElement);
            return featureElement;
        }
    }
}
