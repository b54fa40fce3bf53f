/*
 * Reads, writes and removes the print quality resolution devmode feature for a
 * KMPrintQualityResolutionData object. It implements no handler interface and takes the data
 * object by plain reference. GetData updates the object in place, and SetData replaces any
 * existing feature with a new one appended to the ticket root.
 */
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;



namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    /// <summary>
    /// Class Info : 掿hnh
    /// </summary>
    public class KMPrintQualityResolutionPthndlr : PTHandler
    {
        /// <summary>
        /// RXgN^
        /// </summary>
        public KMPrintQualityResolutionPthndlr(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }

        #region Implemetation of Interface
        /// <summary>
        /// f[^擾
        /// </summary>
        public void GetData(KMPrintQualityResolutionData pPrintQualityResolutionData)
        {
            // A null data object is ignored and nothing is read.
            if (pPrintQualityResolutionData != null)
            {
                string featureOptionValue;
                GetFeatureOptionValue(KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_FEATURE, out featureOptionValue);

                // The raw feature value is compared with the first two option names in enum order;
                // on no match, qualityResolution keeps the value it already had.
                for (KMPrintQualityResolutionSchema.EPrintQualityResolutionOption index = KMPrintQualityResolutionSchema.EPrintQualityResolutionOption.DPI_600; (int)index < 2; ++index)
                {
                    if (featureOptionValue == KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_OPTIONS[(int)index])
                    {
                        pPrintQualityResolutionData.qualityResolution = index;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// f[^ݒ
        /// </summary>
        public void SetData(KMPrintQualityResolutionData pPrintQualityResolutionData)
        {
            string firstFeatureName = KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_FEATURE;
            DeleteFeature(firstFeatureName);

            XmlElement prettyElement = null;
            XmlElement optionElement = null;
            // The enum value indexes PRINT_QUALITY_RESOLUTION_OPTIONS, so it must lie inside that
            // table.
            CreateDevmodeNamedFeature(KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_FEATURE, KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_OPTIONS[(int)pPrintQualityResolutionData.qualityResolution], out prettyElement, out optionElement);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
        }

        /// <summary>
        /// f[^폜
        /// </summary>
        public void DeleteData()
        {
            DeleteFeature(KMPrintQualityResolutionSchema.PRINT_QUALITY_RESOLUTION_FEATURE);
        }
        #endregion
    }
}
