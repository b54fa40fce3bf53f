/*
 * Returns the center-erase info for the one device name it recognizes, built by
 * GetCenterEraseInfoC2080; any other name yields null.
 */
using WELTAREL.PrinterLib.DeviceOptions.CenterErase;

namespace CenterEraseLookup
{
    internal partial class CenterEraseInfoProvider
    {

        public static IPrinterDeviceCenterEraseInfo GetCenterEraseInfo(string deviceName)
        {
            if (deviceName == WELTAREL.PrinterLib.Strings.C2080)
            {
                return GetCenterEraseInfoC2080();
            }
            return null;
        }
    }
}
