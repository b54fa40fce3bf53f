/*
 * Maps the preview option of PrintPreviewData to and from the print ticket XML, where it is kept
 * in two devmode features that carry the same option name. Get reads only the filter feature and
 * falls back to OFF on an exception. Set removes both features, builds them from the enum and
 * appends the returned element to the ticket root.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;



namespace PrintTicketLib
{
    /// <summary>
    /// Class Info : v`P[gnh
    ///              vr[L̊eʂɂࡂ
    /// </summary>
    public class PrintPreviewPTHandler : PTHandler, IPrintTicketHandler<PrintPreviewData>
    {
        #region Constructor
        /// <summary>
        /// RXgN^
        /// </summary>
        public PrintPreviewPTHandler(XmlDocument printTicket)
            : base(ref printTicket)
        {
        }
        #endregion

        #region Interface
        /// <summary>
        /// v`P[g擾
        /// </summary>
        /// <param name="data">vr[L^CvΏۃf[^</param>
        public void Get(ref PrintPreviewData data)
        {
            try
            {
                data.PreviewOption = GetPrintPreview();
            }
            catch (Exception)
            {
                // An exception thrown while reading the option is swallowed, and the preview is
                // read as OFF.
                data.PreviewOption = PrintPreviewSchema.EPrintPreviewOption.OFF;
            }
        }

        /// <summary>
        /// v`P[gɒl
        /// </summary>
        /// <param name="data">vr[L^CvΏۃf[^</param>
        public void Set(ref PrintPreviewData data)
        {
            Delete();
            XmlElement prettyElement = CreatePrintPreview(data.PreviewOption);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, prettyElement);
        }

        /// <summary>
        /// Ώۃf[^̃v`P[gݒl폜
        /// </summary>
        public void Delete()
        {
            // Both features are removed, so neither copy outlives a new Set.
            DeleteFeature(PrintPreviewSchema.PRINT_PREVIEW_FEATURE);
            DeleteFeature(PrintPreviewSchema.PRINT_PREVIEW_FEATURE_FILTER);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// PrintTicket̎擾
        /// </summary>
        /// <returns>̎Ԃ̒l</returns>
        private PrintPreviewSchema.EPrintPreviewOption GetPrintPreview()
        {
            PrintPreviewSchema.EPrintPreviewOption operationResult = PrintPreviewSchema.EPrintPreviewOption.OFF;

            string featureValue;

            GetFeatureOptionValue(PrintPreviewSchema.PRINT_PREVIEW_FEATURE_FILTER, out featureValue);
            StripNamespacePrefix(ref featureValue);
            // Only the first two entries of PRINT_PREVIEW_OPTIONS are compared; the matching index
            // is cast to the enum, and an unmatched value leaves OFF.
            for (int index = 0; index < 2; index++)
            {
                if (featureValue == PrintPreviewSchema.PRINT_PREVIEW_OPTIONS[index])
                {
                    operationResult = (PrintPreviewSchema.EPrintPreviewOption)index;
                    break;
                }
            }
            return operationResult;
        }

        /// <summary>
        /// v`P[g̍쐬
        /// </summary>
        /// <param name="printpreview">vr[L̋ݒl</param>
        private XmlElement CreatePrintPreview(PrintPreviewSchema.EPrintPreviewOption printpreview)
        {
            XmlElement prettyElement, optionElement;

            CreateDevmodeNamedFeature(PrintPreviewSchema.PRINT_PREVIEW_FEATURE, PrintPreviewSchema.PRINT_PREVIEW_OPTIONS[(int)printpreview], out prettyElement, out optionElement);
            // The filter feature is built with the same option string, and its element is the one
            // returned; it is also the feature Get reads.
            CreateDevmodeNamedFeature(PrintPreviewSchema.PRINT_PREVIEW_FEATURE_FILTER, PrintPreviewSchema.PRINT_PREVIEW_OPTIONS[(int)printpreview], out prettyElement, out optionElement);

            return prettyElement;
        }
        #endregion
    }
}
