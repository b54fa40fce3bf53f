/*
 * Holds the MIME content-type strings for the parts of an XPS package, grouped as image, font,
 * document hierarchy, printing and structure types, followed by package-level types. The values
 * are compared as exact strings, so changing any text breaks matching against a part's content
 * type.
 */
using System;

namespace WELTAREL.XpsDocument
{
    public struct XpsContentType
    {
        // http://en.wikipedia.org/wiki/Content_type
        // http://en.wikipedia.org/wiki/MIME_type
        public const String Jpeg = "image/jpeg";
        /// <summary>
        /// Together with Jpeg, these are candidate values for the content-type strings that image
        /// and thumbnail part interfaces get and set.
        /// </summary>
        public const String Png = "image/png";
        public const String Tiff = "image/tiff";
        public const String MsPhoto = "image/vnd.ms-photo";

        /// <summary>
        /// A font part carries one of these two types, and IPartFont reports it through
        /// GetFontProperties.
        /// </summary>
        public const String Opentype = "application/vnd.ms-opentype";
        public const String Obfuscated = "application/vnd.ms-package.obfuscated-opentype";

        /// <summary>
        /// These three types name the document hierarchy levels that IFixedDocumentSequence,
        /// IFixedDocument and IFixedPage represent.
        /// </summary>
        public const String FixedDocumentSequence =
            "application/vnd.ms-package.xps-fixeddocumentsequence+xml";

        public const String FixedDocument = "application/vnd.ms-package.xps-fixeddocument+xml";
        public const String FixedPage = "application/vnd.ms-package.xps-fixedpage+xml";
        public const String PrintTicket = "application/vnd.ms-printing.printticket+xml";
        public const String DiscardControl = "application/vnd.ms-package.xps-discard-control+xml";

        public const String DocumentStructure = "application/vnd.ms-package.xps-documentstructure+xml";
        public const String ColorProfile = "application/vnd.ms-color.iccprofile";
        public const String ResourceDictionary = "application/vnd.ms-package.xps-resourcedictionary+xml";
        public const String StoryFragment = "application/vnd.ms-package.xps-storyfragments+xml";

        /// <summary>
        /// Open Packaging Conventions types for core properties, signature parts and the
        /// relationship parts themselves.
        /// </summary>
        public const String CoreProperties = "application/vnd.openxmlformats-package.core-properties+xml";
        public const String DigitalCertificate = "application/vnd.openxmlformats-package.digital-signature-certificate";
        public const String DigitalOrigin = "application/vnd.openxmlformats-package.digital-signature-origin";
        public const String DigitalSignature = "application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml";
        public const String Relationship = "application/vnd.openxmlformats-package.relationships+xml";
    }
}
