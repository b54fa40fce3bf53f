/*
 * Builds, merges and edits print ticket XML. The static methods create new XmlDocument tickets:
 * they copy the source root's attributes, then select Feature, ParamInit and Property nodes per
 * declared namespace prefix with a FrameworkQueryBuilder and copy them through the two mergeTicket
 * overloads, which rewrite prefixed names to the target's prefixes. ConvertToColorPT instead loads
 * a ticket from a stream, rewrites two color settings through their data classes and swaps the
 * stream for a new one when something changed. The instance methods work on the ticket held by the
 * PSHandler base. They build a PTQueryBuilder query from frameworkPrefix and a keyword prefix,
 * then read or remove the matching node through the base's SelectNode, GetNodeValue, DeleteNode
 * and RemoveSelectedNode. The Create methods build Feature, Option, Property, ParamInit, ParamRef
 * and ScoredProperty elements and return them without appending them; AppendNodeToFeature attaches
 * a node under a node found by name.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using QueryBuilders;

namespace PrintTicketLib
{
    /// <summary>
    /// Wraps one print ticket document handed to the base class and adds lookups, deletions and
    /// element builders keyed by keyword namespace prefixes. The static methods cannot reach an
    /// instance's ticket and work only on the documents passed to them.
    /// </summary>
    public class PTHandler : PSHandler
    {
        #region Constructors

        /// <summary>
        /// Hands the print ticket root name and the caller's document to the base; the constructor
        /// body itself adds nothing.
        /// </summary>
        public PTHandler(ref XmlDocument printTicket)
            : base(ElteVikTicketSchema.PRINTTICKET_NAME, ref printTicket)
        {
        }

        #endregion
        #region Public static methods

        /// <summary>
        /// Merges the base print ticket into a sanitized copy of the delta print ticket.
        /// Namespaces of the base print ticket that the delta print ticket lacks are added to the result.
        /// </summary>
        public static XmlDocument MergeAndValidatePrintTicket(XmlDocument basePrintTicket, XmlDocument deltaPrintTicket, EPrintTicketScope scope)
        {
            // The base ticket is required and the delta is optional, so a null base throws before
            // any document is built.
            if (basePrintTicket == null)
            {
                throw new ArgumentNullException("basePrintTicket");
            }
            if (deltaPrintTicket == null)
            {
                // Without a delta the result is only the sanitized base, and it is sanitized at
                // job scope whatever scope the caller passed.
                return getSanitizedPrintTicket(basePrintTicket, EPrintTicketScope.JobScope);
            }

            // The delta is sanitized first at the requested scope and becomes the result document;
            // base nodes are merged in afterwards. mergeTicket skips a node whose element name and
            // mapped name attribute already exist under the root, so where both tickets hold the
            // same feature, parameter or property, the delta's version is the one kept.
            XmlDocument sanitizedDeltaPrintTicket = getSanitizedPrintTicket(deltaPrintTicket, scope);
            //
            // Get namespaces from delta, and make sure they're in the sanitizedBasePrintTicket
            XmlNamespaceManager deltaNamespaceManager = new XmlNamespaceManager(sanitizedDeltaPrintTicket.NameTable);
            // Collects every prefix declared on the delta root so that each base declaration can
            // be checked against it both by URI (LookupPrefix) and by prefix (HasNamespace).
            foreach (XmlAttribute attribute in sanitizedDeltaPrintTicket.SelectSingleNode("//psf:PrintTicket", createPsfNamespaceManager(sanitizedDeltaPrintTicket)).Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    deltaNamespaceManager.AddNamespace(attribute.LocalName, attribute.Value);
                }
            }

            // A separate manager on the base document's name table keeps the base's own prefixes,
            // which the base queries and the prefix mapping in mergeTicket need.
            XmlNamespaceManager baseNamespaceManager = new XmlNamespaceManager(basePrintTicket.NameTable);

            foreach (XmlAttribute attribute in basePrintTicket.SelectSingleNode("//psf:PrintTicket", createPsfNamespaceManager(basePrintTicket)).Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    baseNamespaceManager.AddNamespace(attribute.LocalName, attribute.Value);
                }

                // Note that we don't have to worry about the xsi namespace - if its in delta, then it
                // is already in the sanitized delta, if its in base, then it is by base. 
                if (string.IsNullOrEmpty(deltaNamespaceManager.LookupPrefix(attribute.Value)))
                {
                    string sanitizedNameSpace = attribute.Name;
                    string localName = attribute.LocalName;

                    // If this is true, we need to sanitize several name spaces, since both have order dependent names.
                    if (deltaNamespaceManager.HasNamespace(attribute.LocalName) && deltaNamespaceManager.LookupNamespace(attribute.LocalName) != attribute.Value)
                    {
                        // Tries ns0, ns1, ns2 and so on and stops at the first one the delta
                        // manager doesn't know. If the delta already declares ns0 and ns1, the
                        // base URI gets ns2 and the root receives an xmlns:ns2 attribute.
                        for (int sanitizeIndex = 0; sanitizeIndex < int.MaxValue; sanitizeIndex++)
                        {
                            localName = String.Format("ns{0}", sanitizeIndex);
                            if (!deltaNamespaceManager.HasNamespace(localName))
                            {
                                break;
                            }
                        }
                        sanitizedNameSpace = String.Format("{0}:{1}", attribute.Prefix, localName);
                    }
                    // Registering the URI in the delta manager is what later lets mergeTicket turn
                    // a base prefix into the delta's prefix through LookupPrefix; in the
                    // non-colliding case the base's own prefix is reused unchanged.
                    deltaNamespaceManager.AddNamespace(localName, attribute.Value);
                    // The attribute is written to the delta root only when it is not already there
                    // with the same value.
                    if (sanitizedDeltaPrintTicket.DocumentElement.GetAttribute(sanitizedNameSpace) != attribute.Value)
                    {
                        sanitizedDeltaPrintTicket.DocumentElement.SetAttribute(sanitizedNameSpace, attribute.Value);
                    }
                }
            }

            // For each base prefix the ParamInits, then the Properties, then the Features of that
            // namespace are taken from the base and merged under the delta root. The base manager
            // resolves the source prefixes and the delta manager supplies the target ones.
            PTQueryBuilder queryBuilder = new FrameworkQueryBuilder(ElteVikTicketSchema.PRINTTICKET_NAME);
            string query = "";
            foreach (string namespacePrefix in baseNamespaceManager)
            {
                // Clear resets the builder so that each query describes a single node kind in a
                // single namespace; without it the next Add call would extend the previous query.
                queryBuilder.Clear();
                queryBuilder.AddParamInitsOfNamespace(namespacePrefix + ":");
                queryBuilder.GetQuery(out query);
                XmlNodeList kwdBaseParamInitNodes = basePrintTicket.SelectNodes(query, baseNamespaceManager);
                mergeTicket(sanitizedDeltaPrintTicket.DocumentElement, kwdBaseParamInitNodes, deltaNamespaceManager, baseNamespaceManager);

                queryBuilder.Clear();
                queryBuilder.AddPropertiesOfNamespace(namespacePrefix + ":");
                queryBuilder.GetQuery(out query);
                XmlNodeList baseProperties = basePrintTicket.SelectNodes(query, baseNamespaceManager);
                mergeTicket(sanitizedDeltaPrintTicket.DocumentElement, baseProperties, deltaNamespaceManager, baseNamespaceManager);

                queryBuilder.Clear();
                queryBuilder.AddFeaturesOfNamespace(namespacePrefix + ":");
                queryBuilder.GetQuery(out query);
                XmlNodeList baseFeatures = basePrintTicket.SelectNodes(query, baseNamespaceManager);
                mergeTicket(sanitizedDeltaPrintTicket.DocumentElement, baseFeatures, deltaNamespaceManager, baseNamespaceManager);
            }
            // The result holds the delta's nodes first, then the base nodes the delta lacked,
            // under one root that carries both sets of namespace declarations.
            return sanitizedDeltaPrintTicket;
        }

        /// <summary>
        /// Builds a new ticket that holds only the named features and ParamInits of the source
        /// ticket, under a root that receives the source root's attributes so that copied prefixed
        /// names keep their meaning.
        /// </summary>
        public static XmlDocument CreateMinimumFeatureAndParamInitPrintTicket(XmlDocument srcPrintTicket, IEnumerable<string> ptFeatureNames, IEnumerable<string> ptParamInitNames)
        {
            //
            // new print ticket
            XmlDocument dstPrintTicket = new XmlDocument();

            XmlElement dstPrintTicketRoot = dstPrintTicket.CreateElement(ElteVikTicketSchema.PRINTTICKET_VALUE, ElteVikTicketSchema.PRINTTICKET_NAME, ElteVikTicketSchema.FRAMEWORK_URI);
            // One manager on the source's name table serves as both the parent and the children
            // manager in mergeTicket, so copied names and values keep their source prefixes
            // unchanged.
            XmlNamespaceManager xmlNamespaceMgr = new XmlNamespaceManager(srcPrintTicket.NameTable);
            foreach (XmlAttribute attribute in srcPrintTicket.SelectSingleNode("//psf:PrintTicket", createPsfNamespaceManager(srcPrintTicket)).Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    xmlNamespaceMgr.AddNamespace(attribute.LocalName, attribute.Value);
                }

                // Every root attribute is copied to the new root, whether it declares a namespace
                // or not.
                dstPrintTicketRoot.SetAttribute(attribute.Name, attribute.Value);
            }
            dstPrintTicket.AppendChild(dstPrintTicketRoot);

            PTQueryBuilder queryBuilder = new FrameworkQueryBuilder(ElteVikTicketSchema.PRINTTICKET_NAME);
            string query = "";
            // Each requested name is looked up under every declared prefix. A feature name present
            // in two namespaces yields two Feature elements, because their name attributes differ
            // by prefix.
            foreach (string namespacePrefix in xmlNamespaceMgr)
            {
                foreach (string ptFeatureName in ptFeatureNames)
                {
                    // Null or empty names and an empty prefix are skipped, so no query is ever
                    // built from them.
                    if (ptFeatureName != null && ptFeatureName.Length >= 1 && namespacePrefix != null && namespacePrefix.Length >= 1)
                    {
                        queryBuilder.Clear();
                        queryBuilder.AddFeature(namespacePrefix + ":", ptFeatureName);
                        queryBuilder.GetQuery(out query);
                        XmlNodeList kwdNodes = srcPrintTicket.SelectNodes(query, xmlNamespaceMgr);
                        // mergeTicket drops a Feature already copied under the same name, so a
                        // name listed twice in ptFeatureNames is added only once.
                        mergeTicket(dstPrintTicketRoot, kwdNodes, xmlNamespaceMgr, xmlNamespaceMgr);
                    }
                }

                foreach (string ptParamInitName in ptParamInitNames)
                {
                    if (ptParamInitName != null && ptParamInitName.Length >= 1 && namespacePrefix != null && namespacePrefix.Length >= 1)
                    {
                        queryBuilder.Clear();
                        queryBuilder.AddParamInit(namespacePrefix + ":", ptParamInitName);
                        queryBuilder.GetQuery(out query);
                        XmlNodeList kwdNodes = srcPrintTicket.SelectNodes(query, xmlNamespaceMgr);
                        mergeTicket(dstPrintTicketRoot, kwdNodes, xmlNamespaceMgr, xmlNamespaceMgr);
                    }
                }
            }

            // With empty name lists, or no matches, the result holds just the root and its
            // attributes.
            return dstPrintTicket;
        }

        /// <summary>
        /// Sets the ticket's PageOutputColor and JobDriverColorSelect to their OptionMin values and
        /// replaces the caller's stream only when at least one of them had to be changed.
        /// </summary>
        public static void ConvertToColorPT(ref Stream printTicketStream)
        {
            // Safety checks.
            if (null == printTicketStream)
            {
                // A null stream is left as it is and nothing is read.
                return;
            }

            // Open PT as a document.
            XmlDocument printTicket = new XmlDocument();
            // Records whether any setting was rewritten, so an unchanged ticket keeps the caller's
            // original stream.
            bool isConverted = false;
            // Load reads the XML from the stream's current position; malformed XML throws out of
            // this method, since the call sits outside the try blocks.
            printTicket.Load(printTicketStream);

            // convert PageOutputColor
            PageOutputColorData converter1 = new PageOutputColorData();
            try
            {
                // A false result from RetrieveFrom means the setting couldn't be read from the
                // ticket. In that case both the option and DeviceBitsPerPixel 8 are written.
                if (!converter1.RetrieveFrom(printTicket))
                {
                    converter1.PageOutputColor = PrintTicketLib.Device.PrintTicketSchema.PageOutputColorSchema.EPageOutputColorOption.EPageOutputColorOptionMin;
                    converter1.DeviceBitsPerPixel = 8;
                    // Every rewrite here removes the setting from the ticket before applying the
                    // new values.
                    converter1.RemoveFrom(printTicket);
                    converter1.ApplyTo(printTicket);
                    isConverted = true;
                }
                else
                {
                    // When the setting was read, only a value other than OptionMin is rewritten,
                    // and DeviceBitsPerPixel keeps whatever was read rather than being set to 8.
                    if (converter1.PageOutputColor != PrintTicketLib.Device.PrintTicketSchema.PageOutputColorSchema.EPageOutputColorOption.EPageOutputColorOptionMin)
                    {
                        converter1.PageOutputColor = PrintTicketLib.Device.PrintTicketSchema.PageOutputColorSchema.EPageOutputColorOption.EPageOutputColorOptionMin;
                        converter1.RemoveFrom(printTicket);
                        converter1.ApplyTo(printTicket);
                        isConverted = true;
                    }
                }
            }
            catch
            {
                // Any exception while reading or rewriting falls back to the same rewrite as the
                // not-found case, including DeviceBitsPerPixel 8, and counts as a change.
                converter1.PageOutputColor = PrintTicketLib.Device.PrintTicketSchema.PageOutputColorSchema.EPageOutputColorOption.EPageOutputColorOptionMin;
                converter1.DeviceBitsPerPixel = 8;
                converter1.RemoveFrom(printTicket);
                converter1.ApplyTo(printTicket);
                isConverted = true;
            }
            // convert JobDriverColorSelect
            JobDriverColorSelectData converter0 = new JobDriverColorSelectData();
            try
            {
                // The || short-circuits: when RetrieveFrom fails, JobDriverColor is not compared.
                // A missing setting and a non-Min value both lead to the rewrite.
                if (!converter0.RetrieveFrom(printTicket) ||
                    converter0.JobDriverColor != PrintTicketLib.Device.PrintTicketSchema.JobDriverColorSelectSchema.EJobDriverColorSelectOption.EJobDriverColorSelectOptionMin)
                {
                    converter0.JobDriverColor = PrintTicketLib.Device.PrintTicketSchema.JobDriverColorSelectSchema.EJobDriverColorSelectOption.EJobDriverColorSelectOptionMin;
                    converter0.RemoveFrom(printTicket);
                    converter0.ApplyTo(printTicket);
                    isConverted = true;
                }
            }
            catch
            {
                // This fallback mirrors the page color one but has no bits-per-pixel value to set.
                converter0.JobDriverColor = PrintTicketLib.Device.PrintTicketSchema.JobDriverColorSelectSchema.EJobDriverColorSelectOption.EJobDriverColorSelectOptionMin;
                converter0.RemoveFrom(printTicket);
                converter0.ApplyTo(printTicket);
                isConverted = true;
            }
            // save new PT stream if this PT has been converted.
            if (isConverted)
            {
                // The caller's stream is disposed and its variable is pointed at a MemoryStream
                // holding the saved XML, rewound to position 0 for the next reader. When nothing
                // changed, the caller keeps the old stream and this method does not rewind it.
                printTicketStream.Dispose();
                printTicketStream = new MemoryStream();
                printTicket.Save(printTicketStream);
                printTicketStream.Seek(0, SeekOrigin.Begin);
            }
        }
        #endregion

        #region Private static methods
        /// <summary>
        /// Returns a namespace manager that binds the psf prefix of the queries to the framework
        /// namespace.
        /// </summary>
        private static XmlNamespaceManager createPsfNamespaceManager(XmlDocument printTicket)
        {
            // Built on the document's own name table, so the manager can serve the
            // SelectSingleNode queries run against that document.
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(printTicket.NameTable);
            namespaceManager.AddNamespace(ElteVikTicketSchema.PRINTTICKET_VALUE, ElteVikTicketSchema.FRAMEWORK_URI);
            return namespaceManager;
        }

        /// <summary>
        /// Copies a ticket into a new document. The copy keeps the root attributes, all ParamInits
        /// and Properties of each declared namespace, and only those Features whose names start
        /// with one of the values the scope allows.
        /// </summary>
        private static XmlDocument getSanitizedPrintTicket(XmlDocument unsanitizedPrintTicket, EPrintTicketScope scope)
        {
            XmlDocument sanitizedPrintTicket = new XmlDocument();
            List<string> parameters = new List<string>();
            // Job scope allows job, document and page features; document scope drops the job ones;
            // page scope keeps only page ones. Any other scope value leaves the list empty, so no
            // features are copied, while ParamInits and Properties still are.
            switch (scope)
            {
                case EPrintTicketScope.JobScope:
                    parameters.Add(ElteVikTicketSchema.parameterJobValue);
                    parameters.Add(ElteVikTicketSchema.parameterDocumentValue);
                    parameters.Add(ElteVikTicketSchema.parameterPageValue);
                    break;
                case EPrintTicketScope.DocumentScope:
                    parameters.Add(ElteVikTicketSchema.parameterDocumentValue);
                    parameters.Add(ElteVikTicketSchema.parameterPageValue);
                    break;
                case EPrintTicketScope.PageScope:
                    parameters.Add(ElteVikTicketSchema.parameterPageValue);
                    break;
            }

            XmlElement sanitizedPrintTicketRoot = sanitizedPrintTicket.CreateElement(ElteVikTicketSchema.PRINTTICKET_VALUE, ElteVikTicketSchema.PRINTTICKET_NAME, ElteVikTicketSchema.FRAMEWORK_URI);
            // The source prefixes serve both as query prefixes and, through the root attributes
            // copied below, as the prefixes in the new document, which is why one manager can play
            // both roles in mergeTicket.
            XmlNamespaceManager xmlNamespaceMgr = new XmlNamespaceManager(unsanitizedPrintTicket.NameTable);
            foreach (XmlAttribute attribute in unsanitizedPrintTicket.SelectSingleNode("//psf:PrintTicket", createPsfNamespaceManager(unsanitizedPrintTicket)).Attributes)
            {
                if (attribute.Prefix == "xmlns")
                {
                    xmlNamespaceMgr.AddNamespace(attribute.LocalName, attribute.Value);
                }

                // Copies each root attribute, namespace declarations included, onto the new root
                // so every copied prefix stays declared.
                sanitizedPrintTicketRoot.SetAttribute(attribute.Name, attribute.Value);
            }
            sanitizedPrintTicket.AppendChild(sanitizedPrintTicketRoot);

            PTQueryBuilder queryBuilder = new FrameworkQueryBuilder(ElteVikTicketSchema.PRINTTICKET_NAME);
            string query = "";
            // Per prefix, the ParamInits come first, then the Properties, then the features for
            // each allowed start; that is also the order in which they appear under the new root.
            foreach (string namespacePrefix in xmlNamespaceMgr)
            {
                queryBuilder.Clear();
                queryBuilder.AddParamInitsOfNamespace(namespacePrefix + ":");
                queryBuilder.GetQuery(out query);
                XmlNodeList kwdNodes = unsanitizedPrintTicket.SelectNodes(query, xmlNamespaceMgr);
                mergeTicket(sanitizedPrintTicketRoot, kwdNodes, xmlNamespaceMgr, xmlNamespaceMgr);

                queryBuilder.Clear();
                queryBuilder.AddPropertiesOfNamespace(namespacePrefix + ":");
                queryBuilder.GetQuery(out query);
                XmlNodeList properties = unsanitizedPrintTicket.SelectNodes(query, xmlNamespaceMgr);
                mergeTicket(sanitizedPrintTicketRoot, properties, xmlNamespaceMgr, xmlNamespaceMgr);

                foreach (string parameter in parameters)
                {
                    // A null or empty start value, or an empty prefix, is skipped.
                    if (parameter != null && namespacePrefix != null && parameter.Length >= 1 && namespacePrefix.Length >= 1)
                    {
                        queryBuilder.Clear();
                        queryBuilder.AddFeatureThatStartsWith(namespacePrefix + ":", parameter);
                        queryBuilder.GetQuery(out query);
                        XmlNodeList parameterNodes = unsanitizedPrintTicket.SelectNodes(query, xmlNamespaceMgr);
                        // A feature that matches two allowed starts is copied only once, because
                        // mergeTicket skips names already present under the root.
                        mergeTicket(sanitizedPrintTicketRoot, parameterNodes, xmlNamespaceMgr, xmlNamespaceMgr);
                    }
                }
            }
            return sanitizedPrintTicket;
        }

        /// <summary>
        /// Merges the nodes into the parent. Copies every element node whose name the parent doesn't hold yet,
        /// mapping namespace prefixes to those of the parent.
        /// </summary>
        private static void mergeTicket(XmlElement parentNode, XmlNodeList childrenNodes, XmlNamespaceManager parentNamespaceManager, XmlNamespaceManager childrenNamespaceManager)
        {
            // A null or empty node list adds nothing.
            if (childrenNodes != null && childrenNodes.Count > 0)
            {
                foreach (XmlNode childNode in childrenNodes)
                {
                    // ignore comments
                    if (childNode.NodeType == XmlNodeType.Element)
                    {
                        // The name attribute is read from every element, and its prefix is mapped
                        // through the URI: childrenNamespaceManager gives the URI and
                        // parentNamespaceManager gives the prefix the target uses for it. Example:
                        // the source name is ns0:Foo, the source binds ns0 to U and the target
                        // binds p to U, which gives p:Foo.
                        string name = childNode.Attributes.GetNamedItem(ElteVikTicketSchema.NAME_ATTRIBUTE_NAME).Value;
                        if (name.Contains(":"))
                        {
                            // For a name with one colon, names[0] is the prefix and names[1] the
                            // local part; a name without a colon is compared unchanged.
                            string[] names = name.Split(':');
                            string prefix = names[0];
                            string namespaceValue = childrenNamespaceManager.LookupNamespace(prefix);
                            string parentPrefix = parentNamespaceManager.LookupPrefix(namespaceValue);
                            name = String.Format("{0}:{1}", parentPrefix, names[1]);
                        }
                        // Duplicate check: a direct child of the target with the same element name
                        // and the same mapped name attribute counts as already present. Nodes
                        // appended earlier in this same loop count too, so when a list holds two
                        // equal entries, the first one wins.
                        bool nodeAlreadyExists = false;
                        foreach (XmlNode node in parentNode.ChildNodes)
                        {
                            if (node.Name == childNode.Name)
                            {
                                XmlAttribute nameattrib = node.Attributes[ElteVikTicketSchema.NAME_ATTRIBUTE_NAME];
                                if ((nameattrib != null) && (nameattrib.Value == name))
                                {
                                    nodeAlreadyExists = true;
                                    break;
                                }
                            }
                        }
                        if (!nodeAlreadyExists)
                        {
                            // The copy is created in the target's document with the source's
                            // prefix, local name and URI, filled by the element overload and then
                            // appended. The source node itself is only read.
                            XmlElement child = parentNode.OwnerDocument.CreateElement(childNode.Prefix, childNode.LocalName, childNode.NamespaceURI);
                            mergeTicket(child, childNode as XmlElement, parentNamespaceManager, childrenNamespaceManager);
                            parentNode.AppendChild(child);
                        }
                    }
                }
            }
        }

        // Copies the attributes and child nodes of the child node, mapping namespace prefixes to those of the parent
        private static void mergeTicket(XmlElement parentNode, XmlElement childNode, XmlNamespaceManager parentNamespaceManager, XmlNamespaceManager childrenNamespaceManager)
        {
            // Each attribute is copied by local name and namespace URI. A value containing a colon
            // is treated as a prefixed name and remapped like the name attribute above, so a name
            // such as an option in a keyword namespace refers to the target's prefix; a value
            // without a colon is copied as is.
            foreach (XmlAttribute attribute in childNode.Attributes)
            {
                if (attribute.Value.Contains(":"))
                {
                    string[] namespaces = attribute.Value.Split(':');
                    string prefix = namespaces[0];
                    string namespaceValue = childrenNamespaceManager.LookupNamespace(prefix);
                    string parentPrefix = parentNamespaceManager.LookupPrefix(namespaceValue);
                    string parentAttribute = string.Format("{0}:{1}", parentPrefix, namespaces[1]);
                    parentNode.SetAttribute(attribute.LocalName, attribute.NamespaceURI, parentAttribute);
                }
                else
                {
                    parentNode.SetAttribute(attribute.LocalName, attribute.NamespaceURI, attribute.Value);
                }
            }

            // Child elements are copied recursively with the same two managers and text nodes with
            // the same colon remapping. Every other node kind, comments included, is dropped.
            foreach (XmlNode childOfChild in childNode.ChildNodes)
            {
                // ignore comments
                if (childOfChild.NodeType == XmlNodeType.Element)
                {
                    XmlElement child = parentNode.OwnerDocument.CreateElement(childOfChild.Prefix, childOfChild.LocalName, childOfChild.NamespaceURI);
                    mergeTicket(child, childOfChild as XmlElement, parentNamespaceManager, childrenNamespaceManager);
                    parentNode.AppendChild(child);
                }
                else if (childOfChild.NodeType == XmlNodeType.Text)
                {
                    // Text such as a prefixed option value is remapped through the URI; text
                    // without a colon is copied unchanged.
                    if (childOfChild.Value.Contains(":"))
                    {
                        string[] namespaces = childOfChild.Value.Split(':');
                        string prefix = namespaces[0];
                        string namespaceValue = childrenNamespaceManager.LookupNamespace(prefix);
                        string parentPrefix = parentNamespaceManager.LookupPrefix(namespaceValue);
                        string parentText = string.Format("{0}:{1}", parentPrefix, namespaces[1]);
                        XmlNode parentTextNode = parentNode.OwnerDocument.CreateTextNode(parentText);
                        parentNode.AppendChild(parentTextNode);
                    }
                    else
                    {
                        XmlNode text = parentNode.OwnerDocument.CreateTextNode(childOfChild.Value);
                        parentNode.AppendChild(text);
                    }
                }
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Removes the keywords prefix from a name
        /// </summary>
        private void RemoveKeywordsPrefix(ref string name)
        {
            // Removes the first occurrence of keywordsPrefix wherever it sits in the name, not
            // only at the start. An empty name, or one that lacks the prefix, is left as it is.
            if (name.Length > 0)
            {
                int index = name.IndexOf(keywordsPrefix);
                if (index != -1)
                {
                    name = name.Remove(index, keywordsPrefix.Length);
                }
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Remove a feature and child from the print ticket by name and all information that's related to this keyword ( options and parameter reference).
        /// </summary>
        public void DeleteFeatureMain(string keywordPrefix, string feature)
        {
            // Both the prefix and the feature name must be non-empty; otherwise nothing is
            // removed.
            if (keywordPrefix != null && keywordPrefix.Length > 0 && feature != null && feature.Length > 0)
            {
                // The builder takes the instance's frameworkPrefix, so the query names the
                // framework elements the way this ticket declares them.
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                XmlNode featureNode = null;

                queryBuilder.AddFeature(keywordPrefix, feature);
                queryBuilder.GetQuery(out query);
                // An empty query means the builder produced nothing to look for, and the ticket is
                // left untouched.
                if (query.Length > 0)
                {
                    SelectNode(query, ref featureNode);
                    // Deletes one match at a time and selects again after each removal, so every
                    // Feature the query matches is removed, not just the first. featureNode is
                    // reset to null before each selection so the loop can end once SelectNode
                    // yields no node.
                    while (featureNode != null)
                    {
                        DeleteNode(ref featureNode);
                        featureNode = null;
                        SelectNode(query, ref featureNode);
                    }
                }
            }
        }
        /// <summary>
        /// Remove a features and child from the print ticket by name and all information that's related to this keyword ( options and parameter reference).
        /// </summary>
        public void DeleteKmFeature(string feature)
        {
            if (feature != null && feature.Length > 0)
            {
                // The same removal, with the feature looked up under addedKeywordsPrefix.
                DeleteFeatureMain(addedKeywordsPrefix, feature);
            }
        }
        /// <summary>
        /// Remove a features and child from the print ticket by name and all information that's related to this keyword ( options and parameter reference).
        /// </summary>
        public void DeletePskFeature(string feature)
        {
            if (feature != null && feature.Length > 0)
            {
                // The same removal, with the feature looked up under msKeywordsPrefix.
                DeleteFeatureMain(msKeywordsPrefix, feature);
            }
        }
        /// <summary>
        /// Remove a features from the print ticket by name and all information that's related to this keyword ( options and parameter reference)
        /// </summary>
        public void DeleteFeature(string feature)
        {
            if (feature != null && feature.Length > 0)
            {
                // The same removal, with the feature looked up under keywordsPrefix.
                DeleteFeatureMain(keywordsPrefix, feature);
            }
        }
        /// <summary>
        /// Remove a property from the print ticket by name.
        /// </summary>
        public void DeleteProperty(string property)
        {
            if (property != null && property.Length > 0)
            {
                // Builds a Property query under keywordsPrefix and hands it to RemoveSelectedNode;
                // a null or empty name does nothing.
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                queryBuilder.AddProperty(keywordsPrefix, property);
                queryBuilder.GetQuery(out query);
                RemoveSelectedNode(query);
            }
        }
        /// <summary>
        /// Remove a parameter initialization from the print ticket by name.
        /// </summary>
        public void DeleteKMParamInit(string paramInit)
        {
            if (paramInit != null && paramInit.Length > 0)
            {
                // The ParamInit is looked up under addedKeywordsPrefix; a null or empty name does
                // nothing.
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";

                queryBuilder.AddParamInit(addedKeywordsPrefix, paramInit);
                queryBuilder.GetQuery(out query);
                RemoveSelectedNode(query);
            }
        }
        /// <summary>
        /// Remove a parameter initialization from the print ticket by name.
        /// </summary>
        public void DeleteParamInit(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string paramInit)
        {
            // The namespace must lie from KNMSPublicSchemaKeywords through KNKMEmperor in the
            // enum's order. A value outside that range, or an empty name, removes nothing.
            if ((eFeatureNamespace >= ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords) && (eFeatureNamespace <= ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor) && paramInit != null && paramInit.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string prefix = "";

                // The string GetKeywordNamespaceUri gives back is used as the ParamInit's prefix
                // in the query.
                GetKeywordNamespaceUri(eFeatureNamespace, out prefix);
                queryBuilder.AddParamInit(prefix, paramInit);
                queryBuilder.GetQuery(out query);
                RemoveSelectedNode(query);
            }
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// Returns the option of a feature. Each feature can have exactly one option.
        /// </summary>
        protected void GetFeatureOptionValue(string feature, out string option)
        {
            // The output starts empty, so a null or empty feature, or no match, yields an empty
            // string.
            option = "";
            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string result = "";

                // The feature and its option are both looked up under keywordsPrefix, and
                // ReadFeatureValue then strips that prefix from the option name it returns.
                queryBuilder.AddFeature(keywordsPrefix, feature);
                queryBuilder.AddOption(keywordsPrefix);
                queryBuilder.GetQuery(out query);
                ReadFeatureValue(query, out result);
                option = result;
            }
        }

        /// <summary>
        /// Reads the first node the query matches. The result is its name attribute when that is
        /// non-empty, otherwise the value of its last child, such as the text inside a Value
        /// element. When removePrefix is true, keywordsPrefix is then stripped.
        /// </summary>
        protected void ReadNodeValue(string query, bool removePrefix, out string value)
        {
            value = "";

            if (query != null && query.Length > 0)
            {
                string result = "";
                XmlNode node = null;
                SelectNode(query, ref node);
                if (node != null)
                {
                    GetAttributeValue(node, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, out result);
                    // An empty name attribute is the cue to fall back to the node's content.
                    if (result.Length == 0)
                    {
                        result = node.LastChild.Value;
                    }
                    if (removePrefix == true)
                    {
                        RemoveKeywordsPrefix(ref result);
                    }
                    value = result;
                }
            }
        }

        /// <summary>
        /// Always strips keywordsPrefix from what it reads.
        /// </summary>
        protected void ReadFeatureValue(string query, out string value)
        {
            ReadNodeValue(query, true, out value);
        }

        /// <summary>
        /// Returns the option name of a feature, with the feature and option namespaces chosen
        /// separately; keywordsPrefix is removed from the result through ReadFeatureValue.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature, ElteVikTicketSchema.EKeywordNamespaceEnum eOptionNamespace, out string result)
        {
            result = "";

            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strFeatureNamespace = "";
                string strOptionNamespace = "";
                string resultnew = "";

                GetKeywordNamespaceUri(eFeatureNamespace, out strFeatureNamespace);
                GetKeywordNamespaceUri(eOptionNamespace, out strOptionNamespace);
                queryBuilder.AddFeature(strFeatureNamespace, feature);
                queryBuilder.AddOption(strOptionNamespace);
                queryBuilder.GetQuery(out query);
                ReadFeatureValue(query, out resultnew);
                result = resultnew;
            }
        }


        /// <summary>
        /// Passes an empty prefix to AddOption, so the query names no namespace for the option, and
        /// leaves the choice about prefix removal to the caller.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature, bool removePrefix, out string result)
        {
            result = "";

            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strFeatureNamespace = "";
                string resultnew = "";
                GetKeywordNamespaceUri(eFeatureNamespace, out strFeatureNamespace);
                queryBuilder.AddFeature(strFeatureNamespace, feature);
                queryBuilder.AddOption("");
                queryBuilder.GetQuery(out query);
                ReadNodeValue(query, removePrefix, out resultnew);
                result = resultnew;
            }
        }

        /// <summary>
        /// Shorthand for the overload above with removePrefix set to true.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature, out string result)
        {
            GetOptionOfFeature(eFeatureNamespace, feature, true, out result);
        }

        /// <summary>
        /// Returns the option node of a feature. Each feature can have exactly one option.
        /// </summary>
        protected void FindFeatureNode(string feature, ref XmlNode node)
        {
            // Returns the option node itself rather than its name. node is reset to null first, so
            // a null or empty feature, or no match, can leave it null.
            node = null;

            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";

                queryBuilder.AddFeature(keywordsPrefix, feature);
                queryBuilder.AddOption(keywordsPrefix);
                queryBuilder.GetQuery(out query);

                SelectNode(query, ref node);
            }
        }
        /// <summary>
        /// Returns the option of a feature with the added keywords prefix
        /// </summary>
        protected void GetKmFeatureValue(string feature, out string result)
        {
            result = "";

            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strResult = "";

                // The feature and its option are both looked up under addedKeywordsPrefix, and
                // ReadFeatureValue strips keywordsPrefix from the name it reads.
                queryBuilder.AddFeature(addedKeywordsPrefix, feature);
                queryBuilder.AddOption(addedKeywordsPrefix);
                queryBuilder.GetQuery(out query);

                ReadFeatureValue(query, out strResult);

                // Only a non-empty read replaces the empty default.
                if (strResult.Length > 0)
                {
                    result = strResult;
                }

            }
        }
        /// <summary>
        /// Returns the option of a sub feature of a feature.
        /// </summary>
        protected void GetFeatureValueForPair(string feature, string subFeature, out string result)
        {
            result = "";

            if (feature != null && feature.Length > 0 && subFeature != null && subFeature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strResult = "";

                // The second AddFeature adds the sub feature to the same query, followed by its
                // option, all under keywordsPrefix.
                queryBuilder.AddFeature(keywordsPrefix, feature);
                queryBuilder.AddFeature(keywordsPrefix, subFeature);
                queryBuilder.AddOption(keywordsPrefix);
                queryBuilder.GetQuery(out query);
                ReadFeatureValue(query, out strResult);
                result = strResult;
            }
        }
        /// <summary>
        /// Returns the value of a scored property of a feature.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature, ElteVikTicketSchema.EKeywordNamespaceEnum eOptionNamespace,
                                              string scoredProperty, out string result)
        {
            result = "";

            // Needs both a feature and a scored property name. GetNodeValue runs only when the
            // builder produced a non-empty query; otherwise the result stays empty.
            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strFeatureNamespace = "";
                string strOptionNamespace = "";

                GetKeywordNamespaceUri(eFeatureNamespace, out strFeatureNamespace);
                GetKeywordNamespaceUri(eOptionNamespace, out strOptionNamespace);

                queryBuilder.AddFeature(strFeatureNamespace, feature);
                queryBuilder.AddScoredProperty(strOptionNamespace, scoredProperty);
                queryBuilder.GetQuery(out query);
                if (query.Length > 0)
                {
                    GetNodeValue(query, out result);
                }
            }
        }
        /// <summary>
        /// Returns the value of a scored property of a feature.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature,
                                              ElteVikTicketSchema.EKeywordNamespaceEnum eOptionNamespace, string scoredProperty, out int result)
        {
            // int.TryParse follows the current culture's integer rules, so a value like "3.5" or
            // "12a" fails and leaves 0, the same as a missing property.
            result = 0;

            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                string strResult = "";

                GetOptionOfFeature(eFeatureNamespace, feature, eOptionNamespace, scoredProperty, out strResult);
                if (strResult.Length > 0)
                {
                    int.TryParse(strResult, out result);
                }
            }
        }

        /// <summary>
        /// Returns the value of a scored property of a feature.
        /// </summary>
        protected void GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature, ElteVikTicketSchema.EKeywordNamespaceEnum eOptionNamespace,
                                              string scoredProperty, out double result)
        {
            result = 0.0;

            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                string strResult = "";

                GetOptionOfFeature(eFeatureNamespace, feature, eOptionNamespace, scoredProperty, out strResult);
                // An empty string skips parsing. With AllowThousands, "1,234.5" reads as 1234.5.
                if (strResult.Length > 0)
                {
                    // The value is parsed with the invariant culture, so the decimal separator
                    // is always a dot. A value that does not parse gives 0.0.
                    double.TryParse(strResult, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
                }
            }
        }
        /// <summary>
        /// Returns the value of a scored property of a devmode feature.
        /// </summary>
        protected void GetDevmodeValue(string feature, string scoredProperty, out string result)
        {
            result = "";
            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                // Both the feature and the scored property are looked up in the KNKMDevmode
                // namespace.
                GetOptionOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, feature, ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, scoredProperty, out result);
            }
        }
        /// <summary>
        /// Returns the value of a scored property of a devmode feature.
        /// </summary>
        protected void GetDevmodeInt(string feature, string scoredProperty, out int intResult)
        {
            intResult = 0;
            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                string result = "";

                GetDevmodeValue(feature, scoredProperty, out result);
                // A missing value and a value that is no integer both give 0.
                if (result.Length > 0)
                {
                    int.TryParse(result, out intResult);
                }
            }
        }
        /// <summary>
        /// Returns the value of a scored property of a devmode feature.
        /// </summary>
        protected void GetDevmodeDouble(string feature, string scoredProperty, out double doubleResult)
        {
            doubleResult = 0.0;
            if (feature != null && feature.Length > 0 && scoredProperty != null && scoredProperty.Length > 0)
            {
                string result = "";

                GetDevmodeValue(feature, scoredProperty, out result);
                // Parsing is skipped for an empty string; "2,000.25" reads as 2000.25 because of
                // AllowThousands.
                if (result.Length > 0)
                {
                    // A value that does not parse leaves 0.0, and parsing follows the invariant
                    // culture.
                    double.TryParse(result, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out doubleResult);
                }
            }
        }
        /// <summary>
        /// Returns a parameter init value.
        /// </summary>
        protected void GetParamInitValue(string parameter, out string result)
        {
            result = "";

            if (parameter != null && parameter.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";

                // The ParamInit is looked up under addedKeywordsPrefix; its value stays empty when
                // the ParamInit is missing.
                queryBuilder.AddParamInit(addedKeywordsPrefix, parameter);
                queryBuilder.GetQuery(out query);
                GetNodeValue(query, out result);
            }
        }

        /// <summary>
        /// Returns a parameter init value as an integer.
        /// </summary>
        protected void GetKmOptionOfFeatureDefault(string feature, ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, out int intResult)
        {
            intResult = 0;

            if (feature != null && feature.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strFeatureNamespace = "";
                string result = "";

                // Reads the ParamInit with the given name in the given namespace and parses it as
                // an int; a missing or non-numeric value gives 0.
                GetKeywordNamespaceUri(eFeatureNamespace, out strFeatureNamespace);
                queryBuilder.AddParamInit(strFeatureNamespace, feature);
                queryBuilder.GetQuery(out query);
                GetNodeValue(query, out result);

                if (result.Length > 0)
                {
                    int.TryParse(result, out intResult);
                }
            }
        }

        protected void CreatePublicStringElement(string property, string value,
                                                 out XmlElement propertyElementRet)
        {
            propertyElementRet = null;

            // Builds a Property in the KNMSPublicSchemaKeywords namespace with a string-typed
            // value; a null or empty name or value yields null.
            if (property != null && property.Length > 0 && value != null && value.Length > 0)
            {
                this.CreatePropertyElement(
                    ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                    property,
                    ElteVikTicketSchema.SCHEMA_STRING,
                    value,
                    out propertyElementRet);
            }
        }
        /// <summary>
        /// Creates a property element with a typed value element
        /// </summary>
        protected void CreatePropertyElement(
            ElteVikTicketSchema.EKeywordNamespaceEnum propertyNamespace,
            string property,
            string valueType,
            string value,
            out XmlElement propertyElementRet)
        {
            propertyElementRet = null;

            // Every argument must be non-empty, or the output stays null.
            if (property != null && property.Length > 0 &&
                valueType != null && valueType.Length > 0 &&
                value != null && value.Length > 0)
            {
                // The shape built is a Property element named namespace prefix plus property,
                // holding one Value element whose type attribute, in the schema instance
                // namespace, is schemaDefPrefix plus valueType, and whose text is value. The
                // element is returned but appended nowhere.
                string propertyName = "";
                GetKeywordNamespaceUri(propertyNamespace, out propertyName);
                propertyName += property;
                string nodeName = frameworkPrefix + ElteVikTicketSchema.PROPERTY_ELEMENT_NAME;
                XmlElement propertyElement = null;
                CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out propertyElement);
                if (propertyElement != null)
                {
                    AddAttribute(
                        ref propertyElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        propertyName);  // Name attribute

                    XmlElement valueElement = null;
                    nodeName = frameworkPrefix + ElteVikTicketSchema.VALUE_ELEMENT_NAME;
                    string xmlSchemaTypeAttr = schemaInstPrefix + ElteVikTicketSchema.SCHEMA_TYPE;
                    string xmlSchemaTypeValue = schemaDefPrefix + valueType;
                    CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out valueElement);
                    // If the Value element can't be created, the output stays null even though the
                    // Property element was made.
                    if (valueElement != null)
                    {
                        AddAttribute(
                            ref valueElement,
                            xmlSchemaTypeAttr,
                            ElteVikTicketSchema.SCHEMA_INST_URI,
                            xmlSchemaTypeValue);  // Type attribute

                        valueElement.InnerText = value;
                        propertyElement.AppendChild(valueElement);
                        propertyElementRet = propertyElement;
                    }
                }
            }
        }

        protected void CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum paramNamespace, string paramInit,
                                                   string optionType, string childNodeName,
                                                   out XmlElement optionElementRet)
        {
            optionElementRet = null;

            // Every argument must be non-empty, or the output stays null.
            if (paramInit != null && paramInit.Length > 0 &&
                optionType != null && optionType.Length > 0 &&
                childNodeName != null && childNodeName.Length > 0)
            {
                // The same shape as CreatePropertyElement with ParamInit as the outer element;
                // childNodeName becomes the text of the Value element, not the name of an element.
                string paramInitName = "";
                GetKeywordNamespaceUri(paramNamespace, out paramInitName);
                paramInitName += paramInit;
                string nodeName = frameworkPrefix + ElteVikTicketSchema.PARAM_INIT_ELEMENT_NAME;
                XmlElement paramElement = null;
                CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out paramElement);
                if (paramElement != null)
                {
                    AddAttribute(
                        ref paramElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        paramInitName);  // Name attribute

                    XmlElement optionElement = null;
                    nodeName = frameworkPrefix + ElteVikTicketSchema.VALUE_ELEMENT_NAME;
                    string xmlSchemaTypeAttr = schemaInstPrefix + ElteVikTicketSchema.SCHEMA_TYPE;
                    string xmlSchemaTypeValue = schemaDefPrefix + optionType;
                    CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out optionElement);
                    if (optionElement != null)
                    {
                        AddAttribute(
                            ref optionElement,
                            xmlSchemaTypeAttr,
                            ElteVikTicketSchema.SCHEMA_INST_URI,
                            xmlSchemaTypeValue);  // Type attribute

                        optionElement.InnerText = childNodeName;
                        paramElement.AppendChild(optionElement);
                        // The outer ParamInit element, not the inner Value element, is what comes
                        // back through optionElementRet.
                        optionElementRet = paramElement;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the option of a parameter initialization
        /// </summary>
        protected void CreatePublicParamInitElement(string paramInit, string optionType, string childNodeName, out XmlElement optionElementRet)
        {
            optionElementRet = null;

            // Builds the ParamInit in the KNMSPublicSchemaKeywords namespace.
            if (paramInit != null && paramInit.Length > 0 && optionType != null && optionType.Length > 0 && childNodeName != null && childNodeName.Length > 0)
            {
                CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords,
                    paramInit, optionType, childNodeName, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns the option of a parameter initialization
        /// </summary>
        protected void CreateIntPublicParamInit(string paramInit, int intOptionNodeName, out XmlElement optionElementRet)
        {
            optionElementRet = null;

            if (paramInit != null && paramInit.Length > 0)
            {
                // Integer-typed ParamInit whose value text is the int's ToString; for example, 300
                // gives a Value element with the text 300.
                CreatePublicParamInitElement(paramInit, ElteVikTicketSchema.SCHEMA_INTEGER, intOptionNodeName.ToString(), out optionElementRet);
            }
        }
        /// <summary>
        /// Returns the option of a parameter initialization
        /// </summary>
        protected void CreateKmParamInitElement(string paramInit, string optionType, string childNodeName, out XmlElement optionElementRet)
        {
            optionElementRet = null;

            if (paramInit != null && paramInit.Length > 0 && optionType != null && optionType.Length > 0 && childNodeName != null && childNodeName.Length > 0)
            {
                // Builds the ParamInit in the KNKMEmperor namespace.
                CreateParamInitElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor,
                    paramInit, optionType, childNodeName, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns the option of a parameter initialization
        /// </summary>
        protected void CreateStringParamInit(string paramInit, string stringOptionNodeName, out XmlElement optionElementRet)
        {
            optionElementRet = null;

            if (paramInit != null && paramInit.Length > 0 && stringOptionNodeName != null && stringOptionNodeName.Length > 0)
            {
                // String-typed ParamInit in the KNKMEmperor namespace.
                CreateKmParamInitElement(paramInit, ElteVikTicketSchema.SCHEMA_STRING, stringOptionNodeName, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns a node for a feature and an option child of that feature
        /// </summary>
        protected void GetChildOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum eFeatureNamespace, string feature,
                                             out XmlElement featureElementRet, out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0)
            {
                // Builds a Feature named namespace prefix plus feature, with an empty Option child
                // that has no name; the Named callers give the option its name. If either element
                // can't be created, both outputs stay null.
                string featureNodeName = frameworkPrefix + ElteVikTicketSchema.FEATURE_ELEMENT_NAME;
                string strFeatureNamespace = "";
                GetKeywordNamespaceUri(eFeatureNamespace, out strFeatureNamespace);
                string featureName = strFeatureNamespace + feature;
                string optionNodeName = frameworkPrefix + ElteVikTicketSchema.OPTION_ELEMENT_NAME;
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                CreateElement(featureNodeName, ElteVikTicketSchema.FRAMEWORK_URI, out featureElement);
                if (featureElement != null)
                {
                    CreateElement(optionNodeName, ElteVikTicketSchema.FRAMEWORK_URI, out optionElement);
                    if (optionElement != null)
                    {
                        // The name attribute is set only after both elements exist, so a
                        // half-built pair is never returned.
                        AddAttribute(ref featureElement, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, null, featureName);
                        featureElement.AppendChild(optionElement);
                        featureElementRet = featureElement;
                        optionElementRet = optionElement;
                    }
                }
            }
        }
        /// <summary>
        /// Returns a node for a devmode feature and an option child of that feature
        /// </summary>
        protected void CreateDevmodeFeatureElements(string feature, out XmlElement featureElementRet, out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0)
            {
                // The feature is created in the KNKMDevmode namespace.
                this.GetChildOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, feature, out featureElementRet, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns a node for a devmode feature and a named option child of that feature
        /// </summary>
        protected void CreateDevmodeNamedFeature(string feature, string option,
                                                  out XmlElement featureElementRet,
                                                  out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            // The feature goes in KNKMDevmode and the option is named keywordsPrefix plus option.
            // The outputs are assigned even when creation failed, so both may come back null.
            if (feature != null && feature.Length > 0 && option != null && option.Length > 0)
            {
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                this.CreateDevmodeFeatureElements(feature, out featureElement, out optionElement);
                if (featureElement != null && optionElement != null)
                {
                    string optionName = keywordsPrefix + option;
                    AddAttribute(
                        ref optionElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        optionName);
                }

                featureElementRet = featureElement;
                optionElementRet = optionElement;
            }
        }
        /// <summary>
        /// Returns a node for a feature and an option child of that feature
        /// </summary>
        protected void CreateEmperorFeatureElements(string feature, out XmlElement featureElementRet, out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0)
            {
                // The feature is created in the KNKMEmperor namespace.
                this.GetChildOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor, feature, out featureElementRet, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns a node for a feature and a named option child of that feature
        /// </summary>
        protected void CreateKmNamedFeature(string feature, string option,
                                                  out XmlElement featureElementRet,
                                                  out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            // The feature goes in KNKMEmperor and the option is named addedKeywordsPrefix plus
            // option; both outputs may come back null if creation failed.
            if (feature != null && feature.Length > 0 && option != null && option.Length > 0)
            {
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                CreateEmperorFeatureElements(feature, out featureElement, out optionElement);
                if (featureElement != null && optionElement != null)
                {
                    string optionName = addedKeywordsPrefix + option;
                    AddAttribute(ref optionElement, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, null, optionName);
                }

                featureElementRet = featureElement;
                optionElementRet = optionElement;
            }
        }
        /// <summary>
        /// Returns a node for a feature in the public schema keyword namespace and an option child of that feature
        /// </summary>
        protected void CreatePublicFeatureElements(string feature, out XmlElement featureElementRet, out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0)
            {
                // The feature is created in the KNMSPublicSchemaKeywords namespace.
                this.GetChildOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, feature, out featureElementRet, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns a node for a feature in the public schema keyword namespace and a named option child of that feature
        /// </summary>
        protected void CreatePskNamedFeature(string feature, string option,
                                                  out XmlElement featureElementRet,
                                                  out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            // The feature goes in the public namespace and the option is named msKeywordsPrefix
            // plus option; both outputs may come back null if creation failed.
            if (feature != null && feature.Length > 0 && option != null && option.Length > 0)
            {
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                CreatePublicFeatureElements(feature, out featureElement, out optionElement);
                if (featureElement != null && optionElement != null)
                {
                    string optionName = msKeywordsPrefix + option;
                    AddAttribute(ref optionElement, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, null, optionName);
                }

                featureElementRet = featureElement;
                optionElementRet = optionElement;
            }
        }
        /// <summary>
        /// Returns a node for a feature in the public schema keyword namespace and a named option child in the given namespace
        /// </summary>
        protected void CreatePublicNamedFeature(string feature, string option, ElteVikTicketSchema.EKeywordNamespaceEnum eOptionNamespace,
                                                  out XmlElement featureElementRet,
                                                  out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0 && option != null && option.Length > 0)
            {
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                CreatePublicFeatureElements(feature, out featureElement, out optionElement);
                if (featureElement != null && optionElement != null)
                {
                    string optionName = "";
                    // The option prefix comes from eOptionNamespace through
                    // GetKeywordNamespaceUri, independent of the feature's public namespace.
                    GetKeywordNamespaceUri(eOptionNamespace, out optionName);
                    optionName += option;
                    AddAttribute(ref optionElement, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, null, optionName);
                }

                featureElementRet = featureElement;
                optionElementRet = optionElement;
            }
        }
        /// <summary>
        /// Returns a node for a feature and an option child of that feature
        /// </summary>
        protected void CreateEmperorFeatureWithOption(string feature, out XmlElement featureElementRet, out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0)
            {
                // Makes the same GetChildOfFeature call as CreateEmperorFeatureElements.
                this.GetChildOfFeature(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMEmperor, feature, out featureElementRet, out optionElementRet);
            }
        }
        /// <summary>
        /// Returns a node for a feature and a named option child of that feature
        /// </summary>
        protected void CreateEmperorNamedFeature(string feature, string option,
                                                  out XmlElement featureElementRet,
                                                  out XmlElement optionElementRet)
        {
            featureElementRet = null;
            optionElementRet = null;

            if (feature != null && feature.Length > 0 && option != null && option.Length > 0)
            {
                XmlElement featureElement = null;
                XmlElement optionElement = null;
                CreateEmperorFeatureWithOption(feature, out featureElement, out optionElement);
                if (featureElement != null && optionElement != null)
                {
                    // The option takes keywordsPrefix here, whereas CreateKmNamedFeature uses
                    // addedKeywordsPrefix for a feature in the same namespace.
                    string optionName = keywordsPrefix + option;
                    AddAttribute(ref optionElement, ElteVikTicketSchema.NAME_ATTRIBUTE_NAME, null, optionName);
                }

                featureElementRet = featureElement;
                optionElementRet = optionElement;
            }
        }
        /// <summary>
        /// Appends a node to the node of the print ticket with the given name.
        /// </summary>
        protected void AppendNodeToFeature(string nodeName, XmlNode node)
        {
            if (nodeName != null && nodeName.Length > 0 && node != null)
            {
                // The node name with frameworkPrefix in front is used directly as the query. If
                // nothing matches, the node is not appended and no error is raised; AppendChild
                // throws when the node was created by a different document.
                string queryName = frameworkPrefix + nodeName;
                XmlNode targetNode = null;
                SelectNode(queryName, ref targetNode);
                if (targetNode != null)
                {
                    targetNode.AppendChild(node);
                }
            }
        }
        /// <summary>
        /// Return ParamRef element
        /// </summary>
        protected void CreateParamRefElement(string paramRef, out XmlElement paramRefRet)
        {
            paramRefRet = null;

            if (paramRef != null && paramRef.Length > 0)
            {
                // A ParamRef named keywordsPrefix plus paramRef, with no children.
                string nodeName = frameworkPrefix + ElteVikTicketSchema.PARAM_REF_ELEMENT_NAME;
                string paramRefName = keywordsPrefix + paramRef;
                XmlElement paramRefElement = null;

                CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out paramRefElement);
                if (paramRefElement != null)
                {
                    AddAttribute(
                        ref paramRefElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        paramRefName);
                    paramRefRet = paramRefElement;
                }
            }
        }

        /// <summary>
        /// Create ParamRef element in the public schema keyword namespace
        /// </summary>
        protected void CreatePskParamRefElement(string paramRef, out XmlElement paramRefRet)
        {
            paramRefRet = null;

            if (paramRef != null && paramRef.Length > 0)
            {
                // A ParamRef named msKeywordsPrefix plus paramRef, with no children.
                string nodeName = frameworkPrefix + ElteVikTicketSchema.PARAM_REF_ELEMENT_NAME;
                string paramRefName = msKeywordsPrefix + paramRef;
                XmlElement paramRefElement = null;

                CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out paramRefElement);
                if (paramRefElement != null)
                {
                    AddAttribute(
                        ref paramRefElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        paramRefName);
                    paramRefRet = paramRefElement;
                }
            }
        }
        /// <summary>
        /// return scored property element
        /// </summary>
        protected void CreateScoredPropertyElement(string scoredPropertyRefName, out XmlElement paramRefRet)
        {
            paramRefRet = null;

            if (scoredPropertyRefName != null && scoredPropertyRefName.Length > 0)
            {
                // A ScoredProperty named msKeywordsPrefix plus the given name, returned through
                // paramRefRet.
                string nodeName = frameworkPrefix + ElteVikTicketSchema.SCORED_PROP_ELEMENT_NAME;
                string paramRefName = msKeywordsPrefix + scoredPropertyRefName;
                XmlElement paramRefElement = null;

                CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out paramRefElement);
                if (paramRefElement != null)
                {
                    AddAttribute(
                        ref paramRefElement,
                        ElteVikTicketSchema.NAME_ATTRIBUTE_NAME,
                        null,
                        paramRefName);
                    paramRefRet = paramRefElement;
                }
            }
        }
        /// <summary>
        /// Create a scored property element with a typed value element
        /// </summary>
        protected void CreateParamInitWithValue(
            string scoredPropertyRefName, string optionType, string stringRef, out XmlElement scoredPropertyRefRet)
        {
            scoredPropertyRefRet = null;

            if (scoredPropertyRefName != null && scoredPropertyRefName.Length > 0 &&
                optionType != null && optionType.Length > 0 &&
                stringRef != null && stringRef.Length > 0)
            {
                // The outer element comes from CreateScoredPropertyElement, so the result is a
                // ScoredProperty holding one typed Value child whose text is stringRef.
                XmlElement scoredPropertyRefElement = null;
                CreateScoredPropertyElement(scoredPropertyRefName, out scoredPropertyRefElement);
                if (scoredPropertyRefElement != null)
                {
                    XmlElement optionElement = null;
                    string nodeName = frameworkPrefix + ElteVikTicketSchema.VALUE_ELEMENT_NAME;
                    string xmlSchemaTypeAttr = schemaInstPrefix + ElteVikTicketSchema.SCHEMA_TYPE;
                    string xmlSchemaTypeValue = schemaDefPrefix + optionType;

                    CreateElement(nodeName, ElteVikTicketSchema.FRAMEWORK_URI, out optionElement);
                    if (stringRef != null)
                    {
                        AddAttribute(
                            ref optionElement,
                            xmlSchemaTypeAttr,
                            ElteVikTicketSchema.SCHEMA_INST_URI,
                            xmlSchemaTypeValue); // type att

                        optionElement.InnerText = stringRef;
                        scoredPropertyRefElement.AppendChild(optionElement);
                        scoredPropertyRefRet = scoredPropertyRefElement;
                    }
                }
            }
        }
        /// <summary>
        /// Create a scored property element with an integer value element
        /// </summary>
        protected void CreateIntParamInitWithValue(string scoredPropertyRefName,
                                               int intOption, out XmlElement scoredPropertyRefRet)
        {
            scoredPropertyRefRet = null;

            if (scoredPropertyRefName != null && scoredPropertyRefName.Length > 0)
            {
                // Integer-typed value whose text is the int's ToString.
                CreateParamInitWithValue(scoredPropertyRefName, ElteVikTicketSchema.SCHEMA_INTEGER, intOption.ToString(), out scoredPropertyRefRet);
            }
        }
        /// <summary>
        /// Returns the value of a property
        /// </summary>
        protected void GetValueOfProperty(ElteVikTicketSchema.EKeywordNamespaceEnum propertyNamespace, string property, out string value)
        {
            value = "";

            if (property != null && property.Length > 0)
            {
                PTQueryBuilder queryBuilder = new PTQueryBuilder(frameworkPrefix);
                string query = "";
                string strPropertyNamespace = "";
                // The property is looked up in the given namespace; the value stays empty when the
                // builder produces an empty query or the property is missing.
                GetKeywordNamespaceUri(propertyNamespace, out strPropertyNamespace);

                queryBuilder.AddProperty(strPropertyNamespace, property);
                queryBuilder.GetQuery(out query);
                if (query.Length > 0)
                {
                    GetNodeValue(query, out value);
                }
            }
        }

        protected void GetDevmodePropertyValue(string property, out string value)
        {
            value = "";

            if (property != null && property.Length > 0)
            {
                // The property is looked up in the KNKMDevmode namespace.
                GetValueOfProperty(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, property, out value);
            }
        }
        /// <summary>
        /// Removes a name space from the node name
        /// </summary>
        protected void StripNamespacePrefix(ref string name)
        {
            // Drops everything up to and including the first colon: "ns0:Letter" becomes "Letter",
            // "a:b:c" becomes "b:c", and a name without a colon is left unchanged.
            if (name.Length > 0)
            {
                int index = name.IndexOf(":");
                if (index != -1)
                {
                    name = name.Remove(0, index + 1);
                }
            }
        }

        /// <summary>
        /// Index in an option table of an option read from the ticket, its namespace prefix
        /// removed first; 0, the option enums' Min value, when the table does not hold it.
        /// </summary>
        protected int GetOptionIndex(string option, string[] options)
        {
            // Example: with options {"None","Low","High"}, "p:Low" is stripped to "Low" and gives
            // 1, while "p:Max" gives 0, the same as a match at index 0. The match is
            // case-sensitive.
            StripNamespacePrefix(ref option);
            int index = Array.IndexOf(options, option);
            return index < 0 ? 0 : index;
        }
        #endregion
    }
}
