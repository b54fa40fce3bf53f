/*
 * Declares winspool.drv entry points for opening a printer handle, reading or writing its DEVMODE
 * through DocumentPropertiesW, and closing the handle. A handle from OpenPrinter is passed to
 * DocumentProperties and then released with ClosePrinter.
 */
using System;
using System.Runtime.InteropServices;

namespace PrintTicketInterop
{
    internal class PrinterNativeMethods
    {
        // API signatures:
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
        public static extern int OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        public static extern int ClosePrinter(IntPtr hPrinter);
        
        /// <summary>
        /// ExactSpelling with the W name binds the Unicode export directly, matching the LPWStr
        /// device name.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW",
            SetLastError = true, ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter,
                [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName,
                IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);
    }
}
