/*
 * Stores which printer device operator an instance describes; the constructor sets it, and
 * OperatorName reads and replaces it without checks.
 */
using WELTAREL.DeviceSimulation.Operators;

namespace OperatorInfo
{
    internal class PrinterDeviceOperatorInfo : IPrinterDeviceOperatorInfo
    {
        private PrinterDeviceOperatorEnum m_operatorType;

        public PrinterDeviceOperatorInfo(PrinterDeviceOperatorEnum operatorName)
        {
            m_operatorType = operatorName;
        }

        public PrinterDeviceOperatorEnum OperatorName
        {
            get { return m_operatorType; }
            set { m_operatorType = value; }
        }
    }
}
