/*
 * Passes document settings and sheets on to the next operator, giving the first sheet and a
 * held-back final sheet extra edge handling. Settings are stored and forwarded at once. Every
 * sheet is buffered and then sent, and at document end any sheet the buffer returns is
 * edge-processed and sent before the base finalization runs.
 */
using WELTAREL.PrinterLib;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators;

namespace DeviceWarnings2
{
	partial class SheetPassThroughOperator : PrinterDeviceOperator
	{
		IWritablePreviewDocumentSheet firstSheet, lastSheet;
		IWritableSettings currentSettings;
		int sheetIndex = 0;

		public SheetPassThroughOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer,
			WELTAREL.XpsDocument.IXpsDocumentModel xpsDocumentModel,
			IPrinterDevicePipelineManagerControl pipelineControl,
			IPrinterDeviceInfo printerDeviceInfo)
			: base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo) { }
		protected override void ProcessDocumentPart( IWritableSettings documentSettings )
		{
			currentSettings = documentSettings;
			// Send document settings immediately
			documentConsumer.SendDocumentSettings(documentSettings);
		}
		protected override void ProcessDocumentPart( IWritablePreviewDocumentSheet documentSheet )
		{
			// Keep a copy of the first sheet of the document.
			if (firstSheet == null)
			{
				firstSheet = documentSheet;
				// Runs only once, when the first sheet arrives, and before that sheet is buffered
				// or sent.
				ProcessEdgeSheet();
			}
			lastSheet = documentSheet;
			BufferSheet(documentSheet);
			// When processing is done send the sheet to the next operator.
			documentConsumer.SendDocumentSheet(documentSheet);
		}
		protected override void FinalizeDocument() {
			// A null result means there is no held sheet left to flush.
			IWritablePreviewDocumentSheet sheet = BufferSheet();
			if (sheet != null)
			{
				ProcessEdgeSheet(sheet);
				documentConsumer.SendDocumentSheet(sheet);
			}
			// Call base class.
			base.FinalizeDocument();
		}
	}
}
