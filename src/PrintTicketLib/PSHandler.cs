using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.TalbeDex.Schema;


namespace PrintTicketLib
{
    /// <summary>
    /// Shared base functionlity between PT Handler classes
    /// </summary>
    public class PSHandler 
    {
#region Private
        /// <summary>
        /// Fallback prefixes used when the document does not declare the namespace. Unlike
        /// looked-up prefixes they carry no trailing colon.
        /// </summary>
        private static string ADDED_KEYWORDS_PREFIX_INIT = "ns0";
        private static string KEYWORDS_PREFIX_INIT = "ns8";
#endregion

#region Protected Data
        protected XmlNamespaceManager namespaceManager;
        protected XmlDocument document;

        protected string documentType;
        protected string frameworkPrefix;
        protected string keywordsPrefix;
        protected string schemaInstPrefix;
        protected string schemaDefPrefix;
        protected string msKeywordsPrefix;
        protected string addedKeywordsPrefix;
        /// <summary>
        /// Must be initialised from the field initializer before the constructor runs, because
        /// subclasses read it in their own paths.
        /// </summary>
        protected string pathPrefix = ElteVikTicketSchema.FEATURE_NAMESPACE;
#endregion

#region Protected Methods

        /// <summary>
        /// Make a handler to a Print Ticket Document
        /// </summary>
        /// <param name="documentType">Ticket type: should be PrintTicket,  PrintDeviceCapablities, PrintCapabilties,PrintSchemaCapablities</param>
        /// <param name="printDocument">PT Xml Document - ElteVikToicket Constructor</param>
        public PSHandler(string documentType, ref XmlDocument printDocument)
        {
            this.documentType = documentType;
            document = printDocument;

            namespaceManager = new XmlNamespaceManager(document.NameTable);

            XmlAttributeCollection xmlAC = document.SelectSingleNode(ElteVikTicketSchema.XPATH_ROOT_NAMESPACE).Attributes;
            // Registers every namespace declaration on the root (attributes carrying the
            // declaration prefix) so XPath queries can use the document's own prefixes.
            foreach (XmlAttribute xmlAtt in xmlAC)
            {
                if (xmlAtt.Prefix == ElteVikTicketSchema.XPATH_ROOT_NAMESPACE_PREFIX)
                {
                    namespaceManager.AddNamespace(xmlAtt.LocalName, xmlAtt.Value);
                }
            }

            // Instead of hardcoding the namespace- determine the prefix by lookup
            frameworkPrefix = namespaceManager.LookupPrefix(ElteVikTicketSchema.FRAMEWORK_URI);
            keywordsPrefix = namespaceManager.LookupPrefix(ElteVikTicketSchema.KEYWORDS_URI);
            schemaInstPrefix = namespaceManager.LookupPrefix(ElteVikTicketSchema.SCHEMA_INST_URI);
            schemaDefPrefix = namespaceManager.LookupPrefix(ElteVikTicketSchema.SCHEMA_DEF_URI);
            addedKeywordsPrefix = namespaceManager.LookupPrefix(KMPrintTicketSchema.ADDED_KEYWORDS_URI);
            msKeywordsPrefix = namespaceManager.LookupPrefix(ElteVikTicketSchema.MS_KEYWORDS_URI);

            // LookupPrefix returns null for an undeclared URI; appending ":" turns that into ":",
            // never an empty string.
            frameworkPrefix += ":";
            keywordsPrefix += ":";
            schemaInstPrefix += ":";
            schemaDefPrefix += ":";
            addedKeywordsPrefix += ":";
            msKeywordsPrefix += ":";

            // An undeclared keyword namespace leaves only the appended ":", so the fallback prefix
            // takes its place.
            if (addedKeywordsPrefix == ":")
            {
                addedKeywordsPrefix = ADDED_KEYWORDS_PREFIX_INIT + ":";
            }

            if (keywordsPrefix == ":")
            {
                keywordsPrefix = KEYWORDS_PREFIX_INIT + ":";
            }
        }

        /// <summary>
        /// An empty path or a path with no match leaves the document unchanged.
        /// </summary>
        protected void RemoveSelectedNode(string xPath)
        {
            if (xPath.Length > 0)
            {
                XmlNode node = null;
                SelectNode(xPath, ref node);

				if (node != null)
				{
					DeleteNode(ref node);
				}
            }
        }

		/// <summary>
		/// Throws if the node has no parent, such as the document element or a detached node.
		/// </summary>
		public void DeleteNode(ref XmlNode node)
		{
			node.ParentNode.RemoveChild(node);
		}

        /// <summary>
        /// With an empty path the ref node is left as the caller passed it. Callers pass null, so
        /// they can check for null.
        /// </summary>
        protected void SelectNode(string xPath, ref XmlNode node)
        {
            if (xPath.Length > 0)
            {
                node = document.SelectSingleNode(xPath, namespaceManager);
            }
        }

        /// <summary>
        /// Returns "" when the node is null, the name is empty or the attribute is missing, so
        /// callers cannot tell a missing attribute from an empty one.
        /// </summary>
        protected void GetAttributeValue(XmlNode node, string attrName, out string value)
        {
            value = "";

            if ((node != null) &&
                (attrName.Length > 0))
            {
                XmlAttributeCollection attrCollection = node.Attributes;

                XmlAttribute attr = attrCollection[attrName] as XmlAttribute;

                if (attr != null)
                {
                    value = attr.Value;
                }
            }
        }

        /// <summary>
        /// The path is appended to the root path and framework prefix as a child step, so pass only
        /// the element's local name, for example PARAM_INIT_ELEMENT_NAME.
        /// </summary>
        protected void SelectNodes(string xPath, out XmlNodeList _nodes)
        {
            string newPath = ElteVikTicketSchema.XPATH_ROOT_NAMESPACE + "/" + frameworkPrefix + xPath;

            _nodes = document.SelectNodes(newPath, namespaceManager);
        }

        /// <summary>
        /// Finds the value of a value xpath node
        /// </summary>
        /// <param name="xPath">XPath to a "Value" node</param>
        /// <param name="value">The string value found in the Value node</param>
        protected void GetNodeValue(string xPath, out string value)
        {
            value = "";
            XmlNode node = null;
            SelectNode(xPath, ref node);
            if (node != null)
            {
                //Determine if this is pointing at a feature that uses param_ref for it's value
                string valueNodeName = frameworkPrefix + ElteVikTicketSchema.VALUE_ELEMENT_NAME;
                string paramRefNodeName = frameworkPrefix + ElteVikTicketSchema.PARAM_REF_ELEMENT_NAME;
                XmlNode valueNode = node.SelectSingleNode(valueNodeName, namespaceManager);
                XmlNode paramRefNode = node.SelectSingleNode(paramRefNodeName, namespaceManager);

                if (valueNode != null)
                {
                    if (valueNode.LastChild != null)
                    {
                        value = valueNode.LastChild.Value;
                    }
                }
                else if (paramRefNode != null)
                {
                    //This node uses a param_ref value - find the value and return it.
                    string refValue = "";
                    GetAttributeValue(paramRefNode, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, out refValue);

                    // A ParameterRef without a name attribute leaves the value as "".
                    if (refValue.Length > 0)
                    {
                        XmlNodeList paramInits = null;
                        SelectNodes(ElteVikTicketSchema.PARAM_INIT_ELEMENT_NAME, out paramInits);

                        // SelectNodes never returns null here, so the check only guards an empty
                        // list. An empty list simply skips the loop.
                        if (paramInits != null || paramInits.Count > 0)
                        {
                            // Only the first ParameterInit with a matching name is used, whether
                            // or not it holds a value, because both branches break.
                            foreach (XmlNode paramInit in paramInits)
                            {
                                if (paramInit.Attributes[ElteVikTicketSchema.NAME_ATTRIBUTE_NAME] != null &&
                                    paramInit.Attributes[ElteVikTicketSchema.NAME_ATTRIBUTE_NAME].Value == refValue)
                                {
                                    if (paramInit.LastChild == null || paramInit.LastChild.LastChild == null)
                                    {
                                        break;
                                    }
                                    // The value is the text under the init's last child element,
                                    // two levels down.
                                    value = paramInit.LastChild.LastChild.Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create an Xml node for the printer driver
        /// </summary>
        /// <param name="qName">Fully qualified name for the node</param>
        /// <param name="nameSpace">Namespace for the node</param>
        /// <param name="node">The created node</param>
        protected void CreateElement(string qName, string nameSpace, out XmlElement node)
        {
            node = document.CreateElement(qName, nameSpace);
        }

        /// <summary>
        /// Add an Xml attribute to a node
        /// </summary>
        /// <param name="node">The Xml node to which the attribute will be added</param>
        /// <param name="qName">The qualified name of the attribute</param>
        /// <param name="nameSpace">The namespace to which the attribute belongs</param>
        /// <param name="value">The value of the attribute</param>
        protected void AddAttribute(ref XmlElement node, string qName, string nameSpace, string value)
        {
            XmlAttribute newAttr = document.CreateAttribute(qName, nameSpace);
            newAttr.Value = value;
            node.SetAttributeNode(newAttr);
        }

        /// <summary>
        /// Create a scored property node with the given name
        /// </summary>
        /// <param name="featureName">The name of the property, without the keywords prefix</param>
        /// <param name="PropertyNode">The created Xml node</param>
        protected void CreateNamedElement(string featureName, out XmlElement PropertyNode)
        {
            PropertyNode = null;
            if (featureName.Length > 0)
            {
                string qName = frameworkPrefix + ElteVikTicketSchema.SCORED_PROP_ELEMENT_NAME;
                string propertyName = keywordsPrefix + featureName;
                XmlElement PropertyNodePtr = null;

                CreateElement(qName, ElteVikTicketSchema.FRAMEWORK_URI, out PropertyNodePtr);
                if (PropertyNodePtr != null)
                {
                    AddAttribute(ref PropertyNodePtr, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, "", propertyName);
                }

                PropertyNode = PropertyNodePtr;
            }
        }

        /// <summary>
        /// Creates a scored property node holding a typed value
        /// </summary>
        /// <param name="xPath">The name of the property node to create</param>
        /// <param name="type">The schema type of the value</param>
        /// <param name="value">The value</param>
        /// <param name="node">The Xml created node</param>
        protected void AppendTypedValue(string xPath, string type, string value, out XmlElement node)
        {
            node = null;
            XmlElement parentNode = null;

            CreateNamedElement(xPath, out parentNode);

            if (parentNode != null)
            {
                string valueQName = frameworkPrefix + ElteVikTicketSchema.VALUE_ELEMENT_NAME;
                string attrQName = schemaInstPrefix + ElteVikTicketSchema.SCHEMA_TYPE;
                // Sets xsi:type to an XSD type with the schema-definition prefix, for example
                // "xsd:" plus SCHEMA_STRING.
                string attrValue = schemaDefPrefix + type;

                XmlElement valueNode = null;

                CreateElement(valueQName, ElteVikTicketSchema.FRAMEWORK_URI, out valueNode);

                if (value != null)
                {
                    AddAttribute(ref valueNode, attrQName, ElteVikTicketSchema.SCHEMA_INST_URI, attrValue);

                    valueNode.AppendChild(document.CreateTextNode(value));

                    parentNode.AppendChild(valueNode);

                    node = parentNode;
                }
            }
        }

        /// <summary>
        /// Empty strings are refused, so a blank string value cannot be written with this method.
        /// </summary>
        protected void CreateStringElement(string xPath, string value, out XmlElement node)
        {
            node = null;
            if ((xPath != null) &&
                (xPath.Length > 0) &&
                (value != null) &&
                (value.Length > 0))
            {
                AppendTypedValue(xPath, ElteVikTicketSchema.SCHEMA_STRING, value, out node);
            }
        }

        protected void CreateIntegerElement(string xPath, int value, out XmlElement node)
        {
            node = null;
            if ((xPath != null) &&
                (xPath.Length > 0))
            {
                AppendTypedValue(xPath, ElteVikTicketSchema.SCHEMA_INTEGER, value.ToString(), out node);
            }
        }

        protected void CreateDecimalElement(string xPath, double value, out XmlElement node)
        {
            node = null;
            if ((xPath != null) &&
                (xPath.Length > 0))
            {
                // Uses the invariant culture so that 2.5 is written as "2.5" and not "2,5" under a
                // comma-decimal locale.
                AppendTypedValue(xPath, ElteVikTicketSchema.SCHEMA_DECIMAL, value.ToString(System.Globalization.CultureInfo.InvariantCulture), out node);
            }
        }

        /// <summary>
        /// Create a scored property node and append the given option node to it
        /// </summary>
        /// <param name="xPath">The name of the property node to create</param>
        /// <param name="optionNode">Xml node of the option to add</param>
        /// <param name="node">The created Xml node</param>
        protected void CreateElementWithNode(string xPath, XmlNode optionNode, out XmlElement node)
        {
            node = null;
            if ((xPath != null) &&
                (xPath.Length > 0) &&
                (optionNode != null))
            {
                CreateNamedElement(xPath, out node);
                if (node != null)
                {
                    node.AppendChild(optionNode);
                }
            }
        }

        /// <summary>
        /// Converts a print ticket namespace enum to its namespace prefix
        /// </summary>
        /// <param name="nameSpaceEnum">The enum to convert</param>
        /// <param name="nameSpaceURI">The output string containing the namespace prefix</param>
        protected void GetKeywordNamespaceUri(
            ElteVikTicketSchema.EKeywordNamespaceEnum nameSpaceEnum,
            out string nameSpaceURI)
        {

            // Values outside Min to Max yield "". The in-range enum values with no case below also
            // yield "".
            nameSpaceURI = "";

            //Protect indexes less than 0 or higher than Max
            if ((int)nameSpaceEnum >= (int)ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMin &&
                (int)nameSpaceEnum < (int)ElteVikTicketSchema.EKeywordNamespaceEnum.EKeywordNamespaceEnumMax)
            {
                switch (nameSpaceEnum)
                {
                    case ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaFramework:
                        nameSpaceURI = frameworkPrefix;
                        break;
                    case ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords:
                        nameSpaceURI = msKeywordsPrefix;
                        break;
                    case ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode:
                        nameSpaceURI = keywordsPrefix;
                        break;
                    case ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor:
                        nameSpaceURI = addedKeywordsPrefix;
                        break;
                }
            }
        }

        /// <summary>
        /// Splits a string by the colon character into a key value pair where
        /// key: namespace
        /// value: value (name)
        /// </summary>
        /// <param name="optionString">Option string from PT to be split by namespace</param>
        /// <param name="kvPair">A KeyValuePair consisting of a namespace and value</param>
        protected void SplitQualifiedName(string optionString, out System.Collections.Generic.KeyValuePair<string, string> kvPair)
        {
            // Text without a colon is treated as framework-qualified. With a colon, only the first
            // two parts are used, so "a:b:c" keeps only "b".
            string[] tempArray = optionString.Split(':');
            if (tempArray.Length < 2)
            {
                ElteVikTicketSchema.EKeywordNamespaceEnum frameworkNS;
                // The framework prefix is looked up so the result is the framework namespace.
                this.GetKeywordNamespaceEnum(frameworkPrefix, out frameworkNS);
                string tmpNS = this.GetNamespaceUri(frameworkNS);
                kvPair = new System.Collections.Generic.KeyValuePair<string, string>(tmpNS, tempArray[0]);
            }
            else
            {
                ElteVikTicketSchema.EKeywordNamespaceEnum tmpNsEnum;
                this.GetKeywordNamespaceEnumOfName(optionString, out tmpNsEnum);
                string tmpNS = this.GetNamespaceUri(tmpNsEnum);
                kvPair = new System.Collections.Generic.KeyValuePair<string, string>(tmpNS, tempArray[1]);
            }
        }

        /// <summary>
        /// Returns the namespace uri for a PT Keyword Namespace enum
        /// </summary>
        /// <param name="nameSpaceEnum">A PT Keyword Namespace enum</param>
        protected string GetNamespaceUri(ElteVikTicketSchema.EKeywordNamespaceEnum nameSpaceEnum)
        {
			switch (nameSpaceEnum)
			{
				case ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaFramework:
					return ElteVikTicketSchema.FRAMEWORK_URI;
				case ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords:
					return ElteVikTicketSchema.MS_KEYWORDS_URI;
				case ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode:
					return ElteVikTicketSchema.KEYWORDS_URI;
				case ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor:
					return KMPrintTicketSchema.ADDED_KEYWORDS_URI;
			}
           

            return ElteVikTicketSchema.MS_KEYWORDS_URI;
        }

        /// <summary>
        /// Converts a namespace prefix into the matching PT Keyword Namespace enum
        /// </summary>
        /// <param name="nameSpaceString">The namespace string representation</param>
        /// <param name="nameSpaceEnum">The output enum corresponding to the string namespace</param>
        protected void GetKeywordNamespaceEnum(string nameSpaceString, out ElteVikTicketSchema.EKeywordNamespaceEnum nameSpaceEnum)
        {
            // An unknown prefix maps to the public keywords namespace. The checks run in order, so
            // if prefixes coincide the first match wins.
            nameSpaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords;
            if (nameSpaceString == frameworkPrefix)
            {
                nameSpaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaFramework;
            }
            else if (nameSpaceString == msKeywordsPrefix)
            {
                nameSpaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords;
            }
            else if (nameSpaceString == keywordsPrefix)
            {
                nameSpaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode;
            }
            else if (nameSpaceString == addedKeywordsPrefix)
            {
                nameSpaceEnum = ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor;
            }
        }

        /// <summary>
        /// Converts the prefix of a qualified name into the matching PT Keyword Namespace enum: the
        /// text up to and including the first colon, so "psk:Foo" is looked up as "psk:". A name
        /// without a colon is looked up as "", which matches no prefix.
        /// </summary>
        /// <param name="qualifiedName">A name of the form prefix:Name</param>
        /// <param name="nameSpaceEnum">The output enum corresponding to the name's prefix</param>
        protected void GetKeywordNamespaceEnumOfName(string qualifiedName, out ElteVikTicketSchema.EKeywordNamespaceEnum nameSpaceEnum)
        {
            GetKeywordNamespaceEnum(qualifiedName.Substring(0, qualifiedName.IndexOf(':') + 1), out nameSpaceEnum);
        }
        #endregion

    }
}
