/*
 * Moves paper size data between PageMediaSizeData and the print ticket XML: the named size option,
 * the namespace prefix of that option, and its width and height. Get reads the same feature four
 * times: once for the bare option name, once for its prefix, and once each for the width and
 * height properties. Set clears the feature and both size ParamInits, then builds the feature
 * again. For a standard size the width and height go inside the option as values; for a custom
 * size the option holds references, and the actual numbers are written as separate ParamInits at
 * the ticket root.
 */
using System.Collections.Generic;
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;



namespace PrintTicketLib.Device.PTHandler
{
    /// <summary>
    /// Class Info : Device 
    ///              Go[Tỉ
    /// </summary>
    public class PageMediaSizePTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<PageMediaSizeData>
    {
        #region Constructor
        /// <summary>
        /// RXgN^
        /// </summary>
        public PageMediaSizePTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }
        #endregion

        #region Interface
        /// <summary>
        /// v`P[g̎擾
        /// </summary>
        /// <param name="data">y[WTCYCvΏۃf[^</param>
        public void Get(ref PageMediaSizeData data)
        {
            data.PageMediaSize = GetMediaSize();
            // Namespace keeps the prefix that GetMediaSize strips, so Set can write the option
            // back under the same namespace.
            data.Namespace = GetNamespace();
            data.PageMediaSizeWidth = GetWidth();
            data.PageMediaSizeHeight = GetHeight();
        }

        /// <summary>
        /// v`P[gɒl
        /// </summary>
        /// <param name="data">y[WTCYCvΏۃf[^</param>
        public void Set(ref PageMediaSizeData data)
        {
            Delete();
            XmlElement prettyElement = CreatePrintTicket(data);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
        }

        /// <summary>
        /// Ώۃf[^̃v`P[gݒl폜
        /// </summary>
        public void Delete()
        {
            DeletePskFeature(PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE);
            // Both ParamInits are removed even when the ticket held a standard size, so switching
            // from a custom size to a standard one leaves no old values behind.
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PARAMREF);
            DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZHEIGHT_PARAMREF);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// PrintTicket̓[õ̎擾
        /// </summary>
        /// <returns>̎Ԃ̒l</returns>
        private string GetNamespace()
        {
            string featureValue;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE, false, out featureValue);
            KeyValuePair<string, string> prefixValue;
            SplitQualifiedName(featureValue, out prefixValue);
            // Only the Key half of the split name is returned; GetMediaSize supplies the bare
            // option name separately.
            return prefixValue.Key;
        }

        /// <summary>
        /// PrintTicket̓Tq[̎擾
        /// </summary>
        /// <returns>̎Ԃ̒l</returns>
        private string GetMediaSize()
        {
            string featureValue;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE, out featureValue);
            StripNamespacePrefix(ref featureValue);
            return featureValue;
        }

        /// <summary>
        /// PrintTicket̓y[WTCY̕擾
        /// </summary>
        /// <returns>̎Ԃ̒l</returns>
        private int GetWidth()
        {
            int propertyValue;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE, ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PROPERTY, out propertyValue);
            return propertyValue;
        }

        /// <summary>
        /// PrintTicket̓y[WTCYc̎擾
        /// </summary>
        /// <returns>̎Ԃ̒l</returns>
        private int GetHeight()
        {
            int propertyValue;
            GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE, ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, PageMediaSizeSchema.PAGEMEDIASIZEHEIGHT_PROPERTY, out propertyValue);
            return propertyValue;
        }

        /// <summary>
        /// v`P[g̍쐬
        /// </summary>
        /// <param name="pageMediaSizeData">Ώۃf[^</param>
        private XmlElement CreatePrintTicket(PageMediaSizeData pageMediaSizeData)
        {
            XmlElement prettyElement, optionElement;
            ElteVikTicketSchema.EKeywordNamespaceEnum value;
            // Turns the stored prefix string back into a keyword namespace, so the option is
            // written with the prefix that Get found.
            GetKeywordNamespaceEnum(pageMediaSizeData.Namespace, out value);
            CreatePublicNamedFeature(PageMediaSizeSchema.PAGEMEDIASIZE_FEATURE, pageMediaSizeData.PageMediaSize, value, out prettyElement, out optionElement);

            // IsCustomSize picks the form: integer values placed inside the option, or
            // ScoredProperty references whose values live in ParamInits.
            if (!pageMediaSizeData.IsCustomSize)
            {
                optionElement.AppendChild(CreatePropertyWidth(pageMediaSizeData.PageMediaSizeWidth));
                optionElement.AppendChild(CreatePropertyHeight(pageMediaSizeData.PageMediaSizeHeight));
            }
            else
            {
                optionElement.AppendChild(CreatePageMediaSizeWidthRef());
                optionElement.AppendChild(CreatePageMediaSizeHeightRef());

                // These ParamInits are added to the ticket here, inside CreatePrintTicket, so
                // building the element already changes the document before Set appends the
                // returned feature.
                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreateParamRef(pageMediaSizeData.PageMediaSizeWidth));
                AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, CreatePageMediaSizeHeightRef(pageMediaSizeData.PageMediaSizeHeight));
            }

            return prettyElement;
        }

        /// <summary>
        /// y[WTCYv̓v^[hnuɏ]ݒ
        /// </summary>
        /// <param name="value">y[WTCYv̓v^[hnu</param>
        private XmlElement CreatePropertyWidth(int value)
        {
            XmlElement option;
            CreateIntParamInitWithValue(PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PROPERTY, value, out option);
            return option;
        }

        /// <summary>
        /// y[WTCYc̓v^[hnuɏ]ݒ
        /// </summary>
        /// <param name="value">y[WTCYc̓v^[hnu</param>
        private XmlElement CreatePropertyHeight(int value)
        {
            XmlElement option;
            CreateIntParamInitWithValue(PageMediaSizeSchema.PAGEMEDIASIZEHEIGHT_PROPERTY, value, out option);
            return option;
        }

        /// <summary>
        /// Llۂ̏ݒ
        /// </summary>
        private XmlElement CreatePageMediaSizeWidthRef()
        {
            XmlElement option;
            CreateScoredPropertyElement(PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PROPERTY, out option);
            XmlElement propertyValue;
            // The reference names the same PAGEMEDIASIZEWIDTH_PARAMREF ParamInit that
            // CreateParamRef writes, which ties the property to its value.
            CreatePskParamRefElement(PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PARAMREF, out propertyValue);
            option.AppendChild(propertyValue);
            return option;
        }

        /// <summary>
        /// Llۂ̏c̐ݒ
        /// </summary>
        private XmlElement CreatePageMediaSizeHeightRef()
        {
            XmlElement option;
            CreateScoredPropertyElement(PageMediaSizeSchema.PAGEMEDIASIZEHEIGHT_PROPERTY, out option);
            XmlElement propertyValue;
            // The reference names the same PAGEMEDIASIZHEIGHT_PARAMREF ParamInit that the integer
            // overload of CreatePageMediaSizeHeightRef writes.
            CreatePskParamRefElement(PageMediaSizeSchema.PAGEMEDIASIZHEIGHT_PARAMREF, out propertyValue);
            option.AppendChild(propertyValue);
            return option;
        }

        /// <summary>
        /// y[WTCYv̓p^[[hnuɏ]ݒ
        /// </summary>
        /// <param name="value">y[WTCYv̓p^[[hnu</param>
        private XmlElement CreateParamRef(int value)
        {
            XmlElement paramRef;
            CreateIntPublicParamInit(PageMediaSizeSchema.PAGEMEDIASIZEWIDTH_PARAMREF, value, out paramRef);
            return paramRef;
        }

        /// <summary>
        /// y[WTCYc̓p^[[hnuɏ]ݒ
        /// </summary>
        /// <param name="value">y[WTCYc̓p^[[hnu</param>
        private XmlElement CreatePageMediaSizeHeightRef(int value)
        {
            XmlElement paramRef;
            CreateIntPublicParamInit(PageMediaSizeSchema.PAGEMEDIASIZHEIGHT_PARAMREF, value, out paramRef);
            return paramRef;
        }
        #endregion
    }
}
