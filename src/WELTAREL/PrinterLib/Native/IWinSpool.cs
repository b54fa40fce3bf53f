/*
 * Mirrors the winspool.drv printer calls as an interface with the same signatures as the spooler
 * bindings. This lets handle management, driver queries and DocumentProperties be reached through
 * an injectable object.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTAREL.PrinterLib.Native
{
    public interface IWinSpool
    {
        int OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        int ClosePrinter(IntPtr hPrinter);

        int GetPrinterDriver(IntPtr hPrinter, string pEnvironment, uint Level, 
            IntPtr pDriverInfo, uint cbBuf, out uint pcbNeeded);

        int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, 
            [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, 
            IntPtr pDevModeInput, int fMode);
    }
}
