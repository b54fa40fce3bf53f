/*
 * Binds winspool.drv calls that open and close a printer handle, read driver information and get
 * or change a DEVMODE through DocumentProperties. The handle from OpenPrinter feeds the other
 * calls and is released with ClosePrinter.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinterInterop
{
    internal static class SpoolerNative
    {
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter")]
        public static extern int OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
        public static extern int ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// If cbBuf is too small the call fails and reports the required size in pcbNeeded, so a
        /// buffer can be sized and the call repeated.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "GetPrinterDriver", CharSet = CharSet.Auto)]
        public static extern int GetPrinterDriver(IntPtr hPrinter, string pEnvironment, uint Level, 
            IntPtr pDriverInfo, uint cbBuf, out uint pcbNeeded);

        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true
            , ExactSpelling = true,
             CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, 
            [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, 
            IntPtr pDevModeInput, int fMode);
    }
}
