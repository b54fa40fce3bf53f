/*
 * Forwards the document settings unchanged to the next consumer. For each incoming sheet, calls
 * ProcessSheet on that sheet and on every child sheet in its chain, then sends the root sheet on.
 */
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.XpsDocument;
using WELTAREL.PrinterLib;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;

namespace FoldProcessing
{
    partial class PassthroughOperator : PrinterDeviceOperator
    {
        private const ulong DEFAULT_SHEETLIST_LIMIT = 100;
        private const int DEFAULT_POINTLIST_LIMIT = 600;

        public PassthroughOperator(
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo
            )
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
        }

        #region PrinterDeviceOperator implementation

        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            //attach sheet to next module
            documentConsumer.SendDocumentSettings(documentSettings);
        }

        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {  
              // Walks the chain through GetChildSheet until it returns null, so a sheet with no
              // children is handled once. Only the root is sent below; the children are reached
              // from it through GetChildSheet.
              for (IWritablePreviewDocumentSheet sheet = documentSheet; sheet != null; sheet = sheet.GetChildSheet())
              {
                  ProcessSheet(sheet);
              }

              //attach modified sheet to virtual printer
              documentConsumer.SendDocumentSheet(documentSheet);
        }

        #endregion //PrinterDeviceOperator implementation
    }
}
