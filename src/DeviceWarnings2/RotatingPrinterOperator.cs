/*
 * Builds a sheet orientation processor that always uses a Type1ImageRotateTable. The static
 * GetImageRotateTable hands out a fresh table of that same type to code that has no operator
 * instance.
 */
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.PrinterLib;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument.Settings;

namespace DeviceWarnings2
{
    internal class RotatingPrinterOperator : SheetOrientationProcessor
    {
        public RotatingPrinterOperator(IDeviceDocumentConsumer consumer, IPrinterDeviceInfo printerDeviceInfo)
            : base(consumer, printerDeviceInfo, new Type1ImageRotateTable())
        {
        }

        public static IImageRotateTable GetImageRotateTable()
        {
            return new Type1ImageRotateTable();
        }
    } // class RotatingPrinterOperator
} // namespace DeviceWarnings2
