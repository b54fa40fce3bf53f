using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PreviewDocument;
using WELTAREL.PrinterLib;

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    /// <summary>
    /// This Operator inserts a blank sheet between sheets that have OHP media selected.
    /// </summary>
    public class OHPInterleaveOperator : PrinterDeviceOperator
    {
        /// <summary>
        /// Created again for every document's settings, so sheet state never carries over from one
        /// document to the next.
        /// </summary>
        private OperatorInfo.IDocumentProcessor ohpPrinterOperator;

        public OHPInterleaveOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, 
            IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo)
            : base(provider, consumer, 
                xpsDocumentModel, pipelineControl,
                printerDeviceInfo)
        {
            
        }

        protected override void ProcessDocumentPart(WELTAREL.PreviewDocument.Settings.IWritableSettings documentSettings)
        {
            // Must happen here, because the sheet and finalize overloads only work once a
            // processor exists; sheets arriving before any settings are skipped.
            this.ohpPrinterOperator = new DeviceWarnings2.OhpInterleaveSheetProcessor(this.documentConsumer, this.documentModel, this.deviceInfo);
            // Give the document settings to the wrapped operator first
            if (this.ohpPrinterOperator != null)
            {
                this.ohpPrinterOperator.ProcessDocumentPart(documentSettings);
            }
        }

        /// <summary>
        /// Sheets are forwarded in arrival order, which the processor needs to see adjacent
        /// transparency sheets.
        /// </summary>
        protected override void ProcessDocumentPart(WELTAREL.PreviewDocument.IWritablePreviewDocumentSheet documentSheet)
        {
            // Give the document sheet to the wrapped operator first
            if (this.ohpPrinterOperator != null)
            {
                this.ohpPrinterOperator.ProcessDocumentPart(documentSheet);
            }
        }

        /// <summary>
        /// The wrapped processor finalizes before the base class so any sheet it still holds is
        /// sent before this operator closes its output.
        /// </summary>
        protected override void FinalizeDocument()
        {
            // Let the wrapped operator finalize first
            if (this.ohpPrinterOperator != null)
            {
                this.ohpPrinterOperator.FinalizeDocument();
            }
            // ...then call the base class operator to finalize us
            base.FinalizeDocument();
        }
    }
}
