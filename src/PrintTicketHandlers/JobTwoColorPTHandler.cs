/*
 * Reads, writes and removes the public-schema document collation feature of an XML print ticket,
 * and declares the option table for a job-level collate-all-documents feature. Get finds the
 * feature's option string and turns its position in the options array into an enum value. Set
 * removes any existing feature, builds a new feature element from the enum value's array entry and
 * appends it under the print ticket root. Enum values and array positions stand for each other, so
 * their orders must match.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketHandlers;

namespace PrintTicketHandlers
{
    internal partial class DocumentCollatePTHandler : PrintTicketLib.PTHandler, PrintTicketLib.IPrintTicketHandler<PrintTicketLib.Device.PrintSettingsData.DocumentCollateData>
    {
        public DocumentCollatePTHandler(System.Xml.XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        public void Get(ref PrintTicketLib.Device.PrintSettingsData.DocumentCollateData data)
        {
            data.DocumentCollate = this.getDocumentCollate();
        }

        public void Set(ref PrintTicketLib.Device.PrintSettingsData.DocumentCollateData data)
        {
            // Clearing the feature first means a repeated Set leaves one collation feature rather
            // than adding a second beside the old one.
            this.Delete();
            System.Xml.XmlElement documentCollateNode = this.buildDocumentCollateNode(data.DocumentCollate);
            this.AppendNodeToFeature(PrintTicketLib.ElteVikTicketSchema.PRINTTICKET_NAME, documentCollateNode);
        }

        public void Delete()
        {
            this.DeletePskFeature(PrintTicketLib.Device.PrintTicketSchema.DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE);
        }

        /// <summary>
        /// Reads the option of the public schema feature; a missing or unknown option gives the Min
        /// value.
        /// </summary>
        private DocumentCollateSchema.EDocumentCollateOption getDocumentCollate()
        {
            string strOption;
            GetOptionOfFeature(PrintTicketLib.ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords, DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE, out strOption);
            // The position found in DOCUMENTCOLLATE_OPTIONS is cast straight to the enum, so the
            // array order must follow the enum's declared order.
            return (DocumentCollateSchema.EDocumentCollateOption)GetOptionIndex(strOption, DocumentCollateSchema.DOCUMENTCOLLATE_OPTIONS);
        }

        private XmlElement buildDocumentCollateNode(DocumentCollateSchema.EDocumentCollateOption option)
        {
            XmlElement featureElement, optionElement;
            // The enum value picks its option string by position, so only values below the array
            // length are valid arguments.
            CreatePskNamedFeature(DocumentCollateSchema.DOCUMENTCOLLATE_FEATURE, DocumentCollateSchema.DOCUMENTCOLLATE_OPTIONS[(int)option], out featureElement, out optionElement);
            return featureElement;
        }
    }
}


namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobCollateAllDocumentsSchema
    {
        public static string JOBCOLLATEALLDOCUMENTS_FEATURE = StringTable.JobCollateAllDocumentsFeature();
        /// <summary>
        /// Option strings in EJobCollateAllDocumentsOption order: index 0 is Uncollated and index 1
        /// is Collated.
        /// </summary>
        public static string[] JOBCOLLATEALLDOCUMENTS_OPTIONS = new string[]
        {
            StringTable.JobCollateAllDocumentsUncollated(),
            StringTable.JobCollateAllDocumentsCollated()
        };

        public enum EJobCollateAllDocumentsOption
        {
            EJobCollateAllDocumentsOptionMin = 0,
            Uncollated = EJobCollateAllDocumentsOptionMin,
            Collated,
            /// <summary>
            /// Max equals 2, the option count, and has no entry in the options array; it marks the
            /// end of the valid range.
            /// </summary>
            EJobCollateAllDocumentsOptionMax
        }
    }
}
