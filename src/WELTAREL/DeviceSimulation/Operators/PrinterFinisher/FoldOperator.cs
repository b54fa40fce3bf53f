using FoldProcessing;
using OperatorInfo;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.XpsDocument;
using WELTAREL.PrinterLib;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    using global::PrintTicketLib.Device.PrintSettingsData;
    using static global::PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema;

    /// <summary>
    /// Class defined the Fold operator class method.
    /// </summary>
    public class FoldOperator : PrinterDeviceOperator
    {
        /// <summary>
        /// The printer device warnings.
        /// </summary>
        private IPrinterDevicePipelineWarnings printerDeviceWarnings;

        /// <summary>
        /// The document processor of Fold operator class.
        /// </summary>
        private IDocumentProcessor foldOperatorPart;

        /// <summary>
        /// Initializes a new instance of the <see cref="FoldOperator"/> class.
        /// </summary>
        /// <param name="provider">The printer device provider
        /// to pull data from upstream.</param>
        /// <param name="consumer">The printer device consumer
        /// to push data to downstream.</param>
        /// <param name="xpsDocumentModel">The Xps Document Model instance.</param>
        /// <param name="pipelineControl">The Pipeline Control.</param>
        /// <param name="printerDeviceInfo">The device Info</param>
        /// <param name="printerDeviceWarnings">The printer device warnings.</param>
        public FoldOperator(
            IDeviceDocumentProvider provider, 
            IDeviceDocumentConsumer consumer, 
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings)

            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
            this.printerDeviceWarnings = printerDeviceWarnings;
        }

        /// <summary>
        /// Create the Fold operator based on settings.
        /// </summary>
        /// <param name="documentSettings">The document settings.</param>
        /// <returns>An instance of <see cref="IDocumentProcessor"/>.</returns>
        private IDocumentProcessor CreateFoldOperator(IWritableSettings documentSettings)
        {
            // Stays null when the folding option matches none of the branches below, which makes
            // the operator pass data through unchanged.
            IDocumentProcessor operatorPart = null;

            JobFoldingData foldingData;
            // Folding and feed direction are read from the document sequence settings, not from
            // the documentSettings argument.
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out foldingData);

            JobFeedDirectionData directionData;
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out directionData);

            // Selection is by fold mode first, then fold type; any fold type other than PageUnit or
            // OnePage falls to the last branch of each group.
            if (foldingData.JobFolding == EJobFoldingOption.CenterFoldIn
                || foldingData.JobFolding == EJobFoldingOption.CenterFoldOut)
            {
                if (foldingData.JobFoldingType == EJobFoldingTypeOption.PageUnit)
                {
                    operatorPart = new BufferedLimitFoldProcessor(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
                else if (foldingData.JobFoldingType == EJobFoldingTypeOption.OnePage)
                {
                    operatorPart = new BasicFoldOperator2(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
                else
                {
                    operatorPart = new FoldOperator3(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
            }
            else if (foldingData.JobFolding == EJobFoldingOption.ZFold
                        || foldingData.JobFolding == EJobFoldingOption.ZigzagIn
                        || foldingData.JobFolding == EJobFoldingOption.ZigZagOut
                        || foldingData.JobFolding == EJobFoldingOption.ZAccordionBothSidesFold)
            {
                if (foldingData.JobFoldingType == EJobFoldingTypeOption.PageUnit)
                {
                    operatorPart = new FoldingDocumentPipeline(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
                else if (foldingData.JobFoldingType == EJobFoldingTypeOption.OnePage)
                {
                    operatorPart = new BasicFoldOperator(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
                else
                {
                    operatorPart = new FoldOperator2(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
                }
            }
            else if (foldingData.JobFolding == EJobFoldingOption.SingleSheetCenterFold)
            {
                // Single sheet center fold uses one processor whatever the fold type.
                operatorPart = new FoldValidator(this.documentConsumer, this.documentModel, this.deviceInfo, this.printerDeviceWarnings);
            }

            return operatorPart;
        }

        /// <summary>
        /// Must be implemented in derived classes to process the document.
        /// This method will be called from ProcessDocument.
        /// </summary>
        /// <param name="documentSettings">The document settings.</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // The processor is rebuilt on each settings pass, so a settings change can switch or
            // drop folding for the sheets that follow.
            this.foldOperatorPart = CreateFoldOperator(documentSettings);

            if (this.foldOperatorPart != null)
            {
                // Once a processor exists it owns forwarding to the consumer; returning here keeps
                // the settings from being sent twice.
                this.foldOperatorPart.ProcessDocumentPart(documentSettings);
                return;
            }

            // With no fold processor, settings go downstream unchanged.
            this.documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// Must be implemented in derived classes to process the document.
        /// This method will be called from ProcessDocument.
        /// </summary>
        /// <param name="documentSheet">The document sheet.</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // Uses the processor chosen by the latest settings pass; before any such pass it is
            // null and sheets are forwarded as is.
            if (this.foldOperatorPart != null)
            {
                this.foldOperatorPart.ProcessDocumentPart(documentSheet);
                return;
            }

            this.documentConsumer.SendDocumentSheet(documentSheet);
        }

        /// <summary>
        /// Method to process the data after process the document.
        /// </summary>
        protected override void FinalizeDocument()
        {
            if (this.foldOperatorPart != null)
            {
                // The fold processor is finalized before the base class so anything it still holds
                // reaches the consumer first.
                this.foldOperatorPart.FinalizeDocument();
            }

            base.FinalizeDocument();
        }

        /// <summary>
        /// Convert micron value to Xps value.
        /// </summary>
        /// <param name="microns">The micron value.</param>
        /// <returns>The result value.</returns>
        public static double ConvertMicronToXps(double microns)
        {
            // Both overloads delegate to HundredthsToPixels, so the input is treated in the units
            // that method expects.
            return PrinterDeviceOperator.HundredthsToPixels(microns);
        }

        /// <summary>
        /// Convert micron value to Xps value.
        /// </summary>
        /// <param name="microns">The micron value.</param>
        /// <returns>The result value.</returns>
        public static double ConvertMicronToXps(int microns)
        {
            return PrinterDeviceOperator.HundredthsToPixels(microns);
        }
    }
}
