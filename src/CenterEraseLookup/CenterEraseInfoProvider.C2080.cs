using WELTAREL.PrinterLib.DeviceOptions.CenterErase;

namespace CenterEraseLookup
{
    internal partial class CenterEraseInfoProvider
    {
        /// <summary>
        /// Center erase information of the device named by Strings.C2080. The device's erase
        /// width is not in the tree, so the width is 0 (no area is erased).
        /// </summary>
        private static IPrinterDeviceCenterEraseInfo GetCenterEraseInfoC2080()
        {
            return new PrinterDeviceCenterEraseInfo(WELTAREL.PrinterLib.Strings.C2080, 0);
        }
    }
}
