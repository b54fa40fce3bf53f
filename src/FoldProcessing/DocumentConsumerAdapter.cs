/*
 * Forwards document parts to the next consumer. For a sheet, ProcessSheet runs on it and on each
 * child reached through GetChildSheet until null. Settings pass through unchanged, and finalizing
 * does nothing.
 */
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.XpsDocument;
using OperatorInfo;

namespace FoldProcessing
{
    /// <summary>
    /// Processes every sheet of a document sheet chain and passes the document on to the next consumer
    /// </summary>
    internal partial class DocumentConsumerAdapter : IDocumentProcessor
    {
        private const double ScaleFactor = 100d;
        private IDeviceDocumentConsumer m_consumer;
        private IXpsDocumentModel m_xpsDocumentModel;

        public DocumentConsumerAdapter(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel)
        {
            m_consumer = consumer;
            m_xpsDocumentModel = xpsDocumentModel;
        }

        public void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // A null starting sheet processes nothing but is still passed to the consumer.
            for (IWritablePreviewDocumentSheet sheet = documentSheet; sheet != null; sheet = sheet.GetChildSheet())
            {
                ProcessSheet(sheet);
            }
            // Only the first sheet of the chain is sent, and only after every sheet in the chain
            // has been processed.
            m_consumer.SendDocumentSheet(documentSheet);
        }

        public void FinalizeDocument()
        {
        }

        public void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            m_consumer.SendDocumentSettings(documentSettings);
        }
    }
}
