/*
 * Pipeline stage that, going by the preview capability data, either delegates rotation to
 * DeviceWarnings2.RotatingPrinterOperator or passes settings and sheets on unchanged. The choice
 * is made when document settings arrive, so settings must come before sheets and finalisation for
 * delegation to apply to them. The static GetImageRotateTable applies the same test and returns
 * null unless the capability type is Type1.
 */
#region Using directives

using System.Timers;

using System.Xml.Serialization;

using WELTAREL.DeviceSimulation;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions;
using WELTAREL.XpsDocument;

using WELTAREL.PrinterLib.Customize;

using OperatorInfo;
#endregion

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore {
	public class DeviceRotateOperator : PrinterDeviceOperator {
		/// <summary>
		/// Set only when the capability type is Type1, and replaced with a fresh instance each time
		/// settings are processed.
		/// </summary>
		private IDocumentProcessor existingRotateOperator;

		public DeviceRotateOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo) : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
		{
		}

		protected override void ProcessDocumentPart(IWritableSettings documentSettings)
		{
			if (IsExistingRotateOperator()) {
				existingRotateOperator = new DeviceWarnings2.RotatingPrinterOperator(documentConsumer, deviceInfo);
			} else {
				IsNewRotateOperator();
			}
			// Stays null unless the capability data selects the existing operator; then settings
			// and sheets pass through unrotated.
			if (existingRotateOperator != null) {
				existingRotateOperator.ProcessDocumentPart(documentSettings);
			} else {
				documentConsumer.SendDocumentSettings(documentSettings);
			}
		}

		protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
		{
			if (existingRotateOperator != null) {
				existingRotateOperator.ProcessDocumentPart(documentSheet);
			} else {
				documentConsumer.SendDocumentSheet(documentSheet);
			}
		}

		protected override void FinalizeDocument()
		{
			if (existingRotateOperator != null) {
				existingRotateOperator.FinalizeDocument();
			}
			// Base finalisation runs after the delegate's, whether or not a delegate exists.
			base.FinalizeDocument();
		}

		private static bool IsExistingRotateOperator()
		{
			// Capability data is fetched anew on each call, so the answer follows whatever
			// PrvCapFactory returns at that moment.
			PrvCap result = PrvCapFactory.GetPrvCapData();
			return result.Functions.DeviceRotateType.name == deviceRotateType.Type1;
		}

		private static bool IsNewRotateOperator()
		{
			PrvCap result = PrvCapFactory.GetPrvCapData();
			return result.Functions.DeviceRotateType.name == deviceRotateType.Type2;
		}

		public static IImageRotateTable GetImageRotateTable()
		{
			IImageRotateTable result = null;
			if (IsExistingRotateOperator()) {
				result = DeviceWarnings2.RotatingPrinterOperator.GetImageRotateTable();
			} else {
				IsNewRotateOperator();
			}
			return result;
		}
	}
}
