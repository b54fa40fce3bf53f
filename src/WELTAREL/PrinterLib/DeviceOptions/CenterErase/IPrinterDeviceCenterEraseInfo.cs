/*
 * Reports the device's center erase width as a single integer.
 */
using WELTAREL.PrinterLib.Customize;

namespace WELTAREL.PrinterLib.DeviceOptions.CenterErase
{
    public interface IPrinterDeviceCenterEraseInfo
    {
        int CenterEraseWidth { get;}
    }

}
