/*
 * Lists the operators that make up the device pipeline and builds an operator instance for a given
 * list entry. The list order is the chain order used by
 * PrinterDevicePipelineManager.StartPipeline, which links each operator's output queues to the
 * next operator's input. SimplexOperator is built by the overload that takes the fixed page
 * provider and a package writer delegate. Every other entry is built by InitFrom, with a provider
 * that reads from queues.
 */
using System.Collections.ObjectModel;

using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;
using DeviceWarnings2;
using FoldProcessing;
using OperatorInfo;

namespace WELTAREL.DeviceSimulation.Operators
{
    public class PrinterDeviceOperatorFactory : IPrinterDeviceOperatorFactory, IPrinterDeviceOperatorsConfig
    {
        //define the available operators here
        readonly ReadOnlyCollection<IPrinterDeviceOperatorInfo> operatorInfoList = InitOperatorList();

        public PrinterDeviceOperatorFactory()
        {
        }

        #region public members

        /// <remarks>
        /// Use this method only for operators which use providers other than FixedPageProvider
        /// </remarks>
        public IPrinterDeviceOperator GetOperator(IPrinterDeviceOperatorInfo operatorInfo,
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings)
        {
             // Delegates to InitFrom, which returns null for SimplexOperator and for any enum
             // value that has no case.
             return InitFrom(operatorInfo, provider, consumer,  xpsDocumentModel,  pipelineControl, printerDeviceInfo, printerDeviceWarnings);
        }
        /// <remarks>
        /// Use this method only for the SimplexOperator
        /// </remarks>
        public IPrinterDeviceOperator GetOperator(IPrinterDeviceOperatorInfo operatorInfo,
            IXpsFixedPageProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings,
            GetXpsPackageWriterDelegate getWriter)
        {
            // operatorInfo is not read here: whatever info is passed, the result is a
            // SimplexOperator.
            return new SimplexOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo,printerDeviceWarnings,getWriter);
        }

        public ReadOnlyCollection<IPrinterDeviceOperatorInfo> GetOperatorInfoList()
        {
            return operatorInfoList;
        }

        #endregion 

        #region private members

        private static ReadOnlyCollection<IPrinterDeviceOperatorInfo> InitOperatorList()
        {
            // SimplexOperator comes first and reads from the fixed page provider. Each later entry
            // reads what the entry above it produces. The output of the last entry, PunchOperator,
            // is what the pipeline manager adds to the preview document. Example: a sheet leaves
            // SimplexOperator, then passes KaiSheet, OHP interleave, sheet insert and the rest in
            // turn, with Punch last.
            return new ReadOnlyCollection<IPrinterDeviceOperatorInfo>(
                new Collection<IPrinterDeviceOperatorInfo>{
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.SimplexOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.KaiSheetOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.OHPInterleaveOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.SheetInsertOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.PICoverOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.TabOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.BookletOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.DeviceRotateOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.CenterEraseOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.ImageShiftOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.PrintableAreaOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.StapleOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.FoldOperator),
                    new PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum.PunchOperator)
                }
                );
        }

        private static IPrinterDeviceOperator InitFrom(IPrinterDeviceOperatorInfo operatorInfo,
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings)
        {
            // Stays null when no case matches, including for SimplexOperator, which has to come
            // from the other GetOperator overload.
            IPrinterDeviceOperator op = null;
            switch (operatorInfo.OperatorName)
            {
                case PrinterDeviceOperatorEnum.KaiSheetOperator:
                    op = new KaiSheetOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.TabOperator:
                    op = new TabPageSettingsOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.DeviceRotateOperator:
                    op = new DeviceRotateOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.SheetInsertOperator:
                    op = new SheetInsertOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                // PICoverOperator builds SheetPassThroughOperator, which passes the sheets on and adds
                // the post inserter's front and back covers the job asks for around them.
                case PrinterDeviceOperatorEnum.PICoverOperator:
                    // Unlike most entries, the class built here carries a name different from the
                    // enum value it serves.
                    op = new SheetPassThroughOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.FoldOperator:
                    // Only the Fold, Staple, Punch and Booklet cases receive the warnings sink.
                    op = new FoldOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo, printerDeviceWarnings);
                    break;
                case PrinterDeviceOperatorEnum.OHPInterleaveOperator:
                    op = new OHPInterleaveOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.StapleOperator:
                    op = new StapleOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo, printerDeviceWarnings);
                    break;
                case PrinterDeviceOperatorEnum.CenterEraseOperator:
                    // The CenterEraseOperator entry is built as CenterEraseOperator2.
                    op = new CenterEraseOperator2(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.PrintableAreaOperator:
                    // The PrintableAreaOperator entry is served by PassthroughOperator.
                    op = new PassthroughOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.ImageShiftOperator:
                    // The ImageShiftOperator entry is served by FoldPipelineOperator.
                    op = new FoldPipelineOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo);
                    break;
                case PrinterDeviceOperatorEnum.PunchOperator:
                    op = new PunchOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo, printerDeviceWarnings);
                    break;
                case PrinterDeviceOperatorEnum.BookletOperator:
                    op = new BookletOperator(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo, printerDeviceWarnings);
                    break;
                default :
                    break;
            }
            return op;
        }

        #endregion 
   }
}
