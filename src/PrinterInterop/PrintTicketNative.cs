/*
 * Binds the Print Ticket functions of prntvpt.dll so callers can open a provider for a printer,
 * convert a DEVMODE buffer to a Print Ticket stream or back, and free returned memory. A handle
 * from PTOpenProvider feeds both conversions and is closed with PTCloseProvider; each call returns
 * an HRESULT as an int instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using WELTAREL.PrinterLib.Native;

namespace PrinterInterop
{
    internal static class PrintTicketNative
    {
        [DllImport("prntvpt.dll", EntryPoint = "PTOpenProvider")]
        public static extern int PTOpenProvider([MarshalAs(UnmanagedType.LPWStr)] 
            string pszPrinterName, int version, out IntPtr phProvider);

        [DllImport("prntvpt.dll", EntryPoint = "PTCloseProvider")]
        public static extern int PTCloseProvider(IntPtr phProvider);

        [DllImport("prntvpt.dll", EntryPoint = "PTConvertDevModeToPrintTicket")]
        public static extern int PTConvertDevModeToPrintTicket(IntPtr hProvider, uint cbDevMode,
            IntPtr pDevMode, EPrintTicketScope scope, IStream pPrintTicket);

        /// <summary>
        /// The DEVMODE returned through ppDevmode is allocated by the provider and must be freed
        /// with PTReleaseMemory.
        /// </summary>
        [DllImport("prntvpt.dll", EntryPoint = "PTConvertPrintTicketToDevMode")]
        public static extern int PTConvertPrintTicketToDevMode(IntPtr hProvider, IStream pPrintTicket,
            EDefaultDevmodeType baseDevmodeType, EPrintTicketScope scope,
            IntPtr pcbDevmode, out IntPtr ppDevmode,
            [MarshalAs(UnmanagedType.BStr)] out string pbstrErrorMessage);

        [DllImport("prntvpt.dll", EntryPoint = "PTReleaseMemory")]
        public static extern int PTReleaseMemory(IntPtr pBuffer);
    }
}
