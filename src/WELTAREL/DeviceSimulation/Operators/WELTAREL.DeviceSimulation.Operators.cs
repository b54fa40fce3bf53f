/*
 * Contracts for device simulation operators. A config lists operator infos, each naming one
 * PrinterDeviceOperatorEnum value. A factory turns an info, pipeline endpoints, the document
 * model, pipeline control, device info and warnings into an operator that can be started and shut
 * down.
 */
using System.Collections.ObjectModel;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.XpsDocument;
using WELTAREL.PrinterLib;

namespace WELTAREL.DeviceSimulation.Operators
{
	public interface IPrinterDeviceOperator
	{
		void StartOperation();

		void ShutdownOperation();
	}
	public interface IPrinterDeviceOperatorFactory
	{
		/// <summary>
		/// The two overloads differ on the input side. One reads from an IDeviceDocumentProvider;
		/// the other reads from an IXpsFixedPageProvider and also takes a
		/// GetXpsPackageWriterDelegate.
		/// </summary>
		IPrinterDeviceOperator GetOperator(IPrinterDeviceOperatorInfo operatorInfo, IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings);

		IPrinterDeviceOperator GetOperator(IPrinterDeviceOperatorInfo operatorInfo, IXpsFixedPageProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings, GetXpsPackageWriterDelegate getWriter);
	}
	public interface IPrinterDeviceOperatorInfo
	{
		PrinterDeviceOperatorEnum OperatorName
		{
			get;
			set;
		}
	}
	public interface IPrinterDeviceOperatorsConfig
	{
		/// <summary>
		/// Returned as a ReadOnlyCollection, so callers cannot add or remove entries through it.
		/// </summary>
		ReadOnlyCollection<IPrinterDeviceOperatorInfo> GetOperatorInfoList();
	}
	public enum PrinterDeviceOperatorEnum
	{
		SimplexOperator,
		KaiSheetOperator,
		DeviceRotateOperator,
		OHPInterleaveOperator,
		FoldOperator,
		SheetInsertOperator,
		PICoverOperator,
		StapleOperator,
		CenterEraseOperator,
		ImageShiftOperator,
		PrintableAreaOperator,
		PunchOperator,
		BookletOperator,
		TabOperator
	}
}
