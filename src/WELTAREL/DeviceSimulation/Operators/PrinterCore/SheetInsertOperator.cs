namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    using global::WELTAREL.DeviceSimulation.Pipeline;
    using global::WELTAREL.PreviewDocument;
    using global::WELTAREL.PreviewDocument.Settings;
    using global::WELTAREL.PrinterLib;
    using global::WELTAREL.XpsDocument;
    using global::DeviceWarnings2;
    using global::OperatorInfo;

    /// <summary>
    /// Sheet insert operator.
    /// </summary>
    public class SheetInsertOperator : PrinterDeviceOperator
    {
        private IDocumentProcessor documentProcessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="SheetInsertOperator"/> class.
        /// </summary>
        /// <param name="provider">Document provider.</param>
        /// <param name="consumer">Document consumer.</param>
        /// <param name="xpsDocumentModel">XPS document.</param>
        /// <param name="pipelineControl">Printer device pipeline control.</param>
        /// <param name="printerDeviceInfo">printer device information.</param>
        public SheetInsertOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo)
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
        }

        /// <summary>
        /// Process the document settings.
        /// </summary>
        /// <param name="documentSettings">Document settings.</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // A new processor is made each time settings arrive. Sheets that arrive before this
            // call are dropped, because documentProcessor is still null.
            documentProcessor = new SheetInsertProcessor(documentConsumer, documentModel, deviceInfo);
            if (documentProcessor != null)
            {
                documentProcessor.ProcessDocumentPart(documentSettings);
            }
        }

        /// <summary>
        /// Process the document sheet.
        /// </summary>
        /// <param name="documentSheet">Document sheet.</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            if (documentProcessor != null)
            {
                documentProcessor.ProcessDocumentPart(documentSheet);
            }
        }

        /// <summary>
        /// Finalize the document.
        /// </summary>
        protected override void FinalizeDocument()
        {
            if (documentProcessor != null)
            {
                documentProcessor.FinalizeDocument();
            }

            // The processor finishes first, so its trailing sheets go out before the base class
            // ends the document.
            base.FinalizeDocument();
        }
    }
}
