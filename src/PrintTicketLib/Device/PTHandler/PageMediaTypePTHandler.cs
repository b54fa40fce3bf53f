/*
 * Reads and writes the page media type feature of a print ticket, together with the namespace
 * prefix of its selected option and an optional pre-punched property. Get reads the option three
 * times: stripped of its prefix for the media type name, split to obtain the prefix, and once more
 * for the pre-punched property nested under it. Set deletes the feature and converts the stored
 * prefix back into a keyword namespace for the new option. It attaches the pre-punched property
 * only when it has a value, then appends the feature to the print ticket root.
 */
using System.Collections.Generic;
using System.Xml;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PTHandler
{
    public class PageMediaTypePTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageMediaTypeData>
    {
        public PageMediaTypePTHandler(XmlDocument printTicket) : base(ref printTicket)
        {
        }

        #region IPrintTicketHandler<PageMediaTypeData> Members
        public void Get(ref PageMediaTypeData data)
        {
            data.PageMediaType = GetPageMediaTypeOption();
            data.Namespace = GetPrefixForPageMediaType();
            data.PrePunched = GetPrePunchedProperty();
        }

        public void Set(ref PageMediaTypeData data)
        {
            Delete();
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, 
                    CreatePageMediaTypeNode(data));
         
        }
        
        public void Delete()
        {
            DeletePskFeature(PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE);
        }
        #endregion
      
        #region helper methods
        private string GetPrefixForPageMediaType()
        {
            string option;
            // Here the option is split rather than stripped, and the Key of the split pair is
            // returned; Get stores it as Namespace, and CreatePageMediaTypeNode converts it back
            // into a keyword namespace.
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE,
                                false,
                                out option);

            KeyValuePair<string, string> pair;
            SplitQualifiedName(option, out pair);
            return pair.Key;
        }

        private string GetPageMediaTypeOption()
        {
            string ptProp;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                  PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE,
                                  out ptProp);
            // Stripping keeps only the local option name, which is why the prefix has to travel
            // separately in Namespace.
            StripNamespacePrefix(ref ptProp);
            return ptProp;
        }
        private string GetPrePunchedProperty()
        {
            return GetPageMediaType(PageMediaTypeSchema.PAGEMEDIATYPE_PROP_PREPUNCHED);
        }
        private string GetPageMediaType(string propName)
        {
            string ptProp;
            // Looks up the named property under the feature's selected option, with both in the
            // public keywords namespace, and strips the prefix of the value as is done for the
            // option itself.
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                                PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE,
                                                ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                                                propName,
                                                out ptProp);
            StripNamespacePrefix(ref ptProp);
            return ptProp;
        }

        private XmlElement CreatePageMediaTypeNode(PageMediaTypeData data)
        {
            XmlElement featureElement, optionElement;
            ElteVikTicketSchema.EKeywordNamespaceEnum ns;
            // The new option is created in whatever namespace the stored prefix converts to,
            // rather than always in the public one.
            GetKeywordNamespaceEnum(data.Namespace, out ns);
            CreatePublicNamedFeature(PageMediaTypeSchema.PAGEMEDIATYPE_FEATURE,
                                                data.PageMediaType,
                                                ns,
                                                out featureElement,
                                                out optionElement);
            // The pre-punched property is added to the option only when PrePunched holds a value.
            if (!string.IsNullOrEmpty(data.PrePunched))
                optionElement.AppendChild(CreatePageMediaTypeProperty(data.PrePunched));

            return featureElement;
        }

        private XmlElement CreatePageMediaTypeProperty(string propOption)
        {
            return CreatePageMediaType(PageMediaTypeSchema.PAGEMEDIATYPE_PROP_PREPUNCHED, propOption); 
        }

        private XmlElement CreatePageMediaType(string propName, string propOption)
        {
            XmlElement featureElement;
            // The property becomes a parameter initializer in the MS_KEYWORDS_URI namespace,
            // carrying propOption as its value.
            CreateParamInitWithValue(propName, 
                                            ElteVikTicketSchema.MS_KEYWORDS_URI,
                                            propOption,                                              
                                            out featureElement);
            return featureElement;
        }
        #endregion
       
    }
}
