/*
 * Pipeline operator that hands booklet processing to a DeviceBookletSubOperator. A new sub
 * operator is created each time a document settings part arrives, and that part is passed to it.
 * Sheets and the final call go to whichever sub operator is current. Sheets that arrive before any
 * settings part are dropped, because no sub operator exists yet.
 */
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using OperatorInfo;

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    public class BookletOperator : PrinterDeviceOperator
    {
        private IPrinterDevicePipelineWarnings _printerDeviceWarnings;
        private IDocumentProcessor _bookletSubOperator;

        public BookletOperator
            (
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl, 
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings
            ):base (provider,consumer,xpsDocumentModel,pipelineControl,printerDeviceInfo)
        {
            _printerDeviceWarnings = printerDeviceWarnings;
        }

        protected override void ProcessDocumentPart(WELTAREL.PreviewDocument.Settings.IWritableSettings documentSettings)
        {
            // The sub operator is built from the base class's consumer, model and device info,
            // plus the warnings sink given to the constructor.
            _bookletSubOperator = new DeviceBookletSubOperator(documentConsumer, documentModel, deviceInfo, _printerDeviceWarnings);
            if (_bookletSubOperator != null)
            {
                _bookletSubOperator.ProcessDocumentPart(documentSettings);
            }
        }

        protected override void ProcessDocumentPart(WELTAREL.PreviewDocument.IWritablePreviewDocumentSheet documentSheet)
        {
            if (_bookletSubOperator != null)
            {
                _bookletSubOperator.ProcessDocumentPart(documentSheet);
            }
        }

        /// <summary>
        /// Lets the sub operator finish its document before the base class's finalization runs.
        /// </summary>
        protected override void FinalizeDocument()
        {
            if (_bookletSubOperator != null)
            {
                _bookletSubOperator.FinalizeDocument();
            }
            base.FinalizeDocument();
        }
    }
}
