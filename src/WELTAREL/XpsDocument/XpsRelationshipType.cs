/*
 * Holds the relationship-type URIs that link the parts of an XPS package: first XPS-specific types
 * such as print ticket, required resource and restricted font, then package-level metadata and
 * signature types. These strings act as identifiers only and are never fetched, so their exact
 * text is the key.
 */
using System;

namespace WELTAREL.XpsDocument
{
    public struct XpsRelationshipType
    {
        public const String Annotations = "http://schemas.microsoft.com/xps/2005/06/annotations";
        public const String Signature = "http://schemas.microsoft.com/xps/2005/06/signature-definitions";
        public const String DiscardControl = "http://schemas.microsoft.com/xps/2005/06/discard-control";
        public const String DocumentStructure = "http://schemas.microsoft.com/xps/2005/06/documentstructure";
        public const String PrintTicket = "http://schemas.microsoft.com/xps/2005/06/printticket";
        public const String Resource = "http://schemas.microsoft.com/xps/2005/06/required-resource";
        public const String Font = "http://schemas.microsoft.com/xps/2005/06/restricted-font";
        /// <summary>
        /// Relationship from the package root to the part whose content type is
        /// XpsContentType.FixedDocumentSequence.
        /// </summary>
        public const String FixedDocumentSequence = "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation";
        public const String StoryFragment = "http://schemas.microsoft.com/xps/2005/06/storyfragments";

        public const String Core = "http://schemas.openxmlformats.org/_Package/2006/relationships/metadata/core-properties";
        public const String DigitalSignature = "http://schemas.openxmlformats.org/_Package/2006/relationships/digital-signature/signature";
        public const String DigitalCertificate = "http://schemas.openxmlformats.org/_Package/2006/relationships/digital-signature/certificate";
        public const String DigitalOrigin = "http://schemas.openxmlformats.org/_Package/2006/relationships/digital-signature/origin";

        /// <summary>
        /// Relationship through which the optional thumbnail part that IXpsDocument gets and sets
        /// would be reached.
        /// </summary>
        public const String Thumbnail = "http://schemas.openxmlformats.org/_Package/2006/relationships/metadata/thumbnail";

    }
}
