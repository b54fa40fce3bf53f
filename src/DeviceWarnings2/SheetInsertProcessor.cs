/*
 * Passes a device document's settings straight to the consumer and runs each incoming preview
 * sheet through several processing steps, adding an inserted sheet after it when one is created.
 * The first sheet seen is kept, and it triggers a single call to GetJobPerPageSetsFromDevice.
 * FinalizeDocument may add one more inserted sheet at the very end.
 */
namespace DeviceWarnings2
{
    using global::WELTAREL.DeviceSimulation.Pipeline;
    using global::WELTAREL.XpsDocument;
    using global::WELTAREL.PreviewDocument.Settings;
    using global::WELTAREL.PreviewDocument;
    using global::WELTAREL.PrinterLib;

    using global::PrintTicketLib.Device.PrintSettingsData;
    using global::PrintTicketLib.Device.PrintTicketSchema;
    using global::PrintTicketLib.TalbeDex;
    using global::PrintTicketLib.TalbeDex.Schema;

    internal partial class SheetInsertProcessor : OperatorInfo.IDocumentProcessor
    {
        private IDeviceDocumentConsumer documentConsumer;
        private IXpsDocumentModel xpsDocumentModel;
        private IPrinterDeviceInfo printerDeviceInfo;
        private IWritableSettings documentSettings;
        private IWritablePreviewDocumentSheet firstDocumentSheet;

        IWritablePreviewDocumentSheet currentDocumentSheet;
        /// <summary>
        /// Starts as null. It is filled by the call made on the first sheet and then kept for every
        /// later sheet of this processor.
        /// </summary>
        JobPerPageSetCollectionData jobPerPageSets = null;
        int pageIndex;

        public SheetInsertProcessor(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDeviceInfo printerDeviceInfo)
        {
            this.documentConsumer = consumer;
            this.xpsDocumentModel = xpsDocumentModel;
            this.printerDeviceInfo = printerDeviceInfo;
        }

        public void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // The settings are kept before being forwarded, so the sheet steps that run later can
            // read them.
            this.documentSettings = documentSettings;
            this.documentConsumer.SendDocumentSettings(documentSettings);
        }

        public void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // Only the first sheet for this instance runs this branch. A null sheet leaves the
            // field null, so the branch runs again on the next call.
            if (firstDocumentSheet == null)
            {
                firstDocumentSheet = documentSheet;
                GetJobPerPageSetsFromDevice();
            }

            currentDocumentSheet = documentSheet;

            // The insert sheet is built from the current sheet before that sheet is processed. The
            // consumer therefore gets the current sheet's results first and the inserted sheet's
            // results after them.
            IWritablePreviewDocumentSheet insertDocumentSheet = CreateInsertDocumentSheet(documentSheet);

            ProcessDocument(documentSheet);
            ProcessBackWhiteDocument(documentSheet);

            // Send insert sheet process result
            if (insertDocumentSheet != null)
            {
                ProcessInsertDocument(insertDocumentSheet);
                ProcessBackWhiteDocument(insertDocumentSheet);
            }
        }

        public void FinalizeDocument()
        {
            // A null result means nothing is added after the last sheet.
            IWritablePreviewDocumentSheet lastSheet = CreateInsertLastSheet();

            // Send insert sheet process result
            if (lastSheet != null)
            {
                ProcessInsertDocument(lastSheet);
                ProcessBackWhiteDocument(lastSheet);
            }
        }
    }
}
