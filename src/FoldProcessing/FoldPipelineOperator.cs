/*
 * Forwards settings and sheets to a DocumentConsumerAdapter built over the downstream consumer and
 * the document model. A new adapter is made each time document settings arrive. Sheets that come
 * before any settings are dropped, because no adapter exists yet.
 */
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators;
using OperatorInfo;

namespace FoldProcessing
{
	class FoldPipelineOperator : PrinterDeviceOperator
	{
		IDocumentProcessor documentProcessor;
		public FoldPipelineOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer,
			IXpsDocumentModel xpsDocumentModel,
			IPrinterDevicePipelineManagerControl pipelineControl,
			IPrinterDeviceInfo printerDeviceInfo)
			: base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo) { }
		protected override void ProcessDocumentPart( IWritableSettings documentSettings )
		{
			documentProcessor = new DocumentConsumerAdapter(documentConsumer, documentModel);
			if (documentProcessor != null)
				documentProcessor.ProcessDocumentPart(documentSettings);
		}
		protected override void ProcessDocumentPart( IWritablePreviewDocumentSheet documentSheet )
		{
			if (documentProcessor != null)
				documentProcessor.ProcessDocumentPart(documentSheet);
		}

		/// <summary>
		/// Both overloads hand the value straight to HundredthsToPixels, with no scaling of their
		/// own.
		/// </summary>
		public static double ConvertMicronToXps(double microns)
		{
			return PrinterDeviceOperator.HundredthsToPixels(microns);
		}

		public static double ConvertMicronToXps(int microns)
		{
			return PrinterDeviceOperator.HundredthsToPixels(microns);
		}
	}
}
