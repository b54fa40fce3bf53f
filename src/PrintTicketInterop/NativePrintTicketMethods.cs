/*
 * Declares P/Invoke entry points into the Windows print ticket library prntvpt.dll. They open and
 * close a print ticket provider, convert between DEVMODE and print ticket streams, and release
 * memory the library allocated. Each returns the native HRESULT as an int, so callers must check
 * it themselves.
 */
using System;
using PrintTicketInterop;
using Localization;

namespace PrintTicketInterop
{
    internal class NativePrintTicketMethods
    {
        /// <summary>
        /// The handle written to phProvider must later be passed to PTCloseProvider.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("prntvpt.dll", EntryPoint = "PTOpenProvider")]
        public static extern int PTOpenProvider([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pszPrinterName, int version, out IntPtr phProvider);

        [global::System.Runtime.InteropServices.DllImport("prntvpt.dll", EntryPoint = "PTCloseProvider")]
        public static extern int PTCloseProvider(IntPtr phProvider);

        [global::System.Runtime.InteropServices.DllImport("prntvpt.dll", EntryPoint = "PTConvertDevModeToPrintTicket")]
        public static extern int PTConvertDevModeToPrintTicket(IntPtr hProvider, uint cbDevMode, IntPtr pDevMode, WELTAREL.XpsDrv.Interop.Imports.EPrintTicketScope scope, global::System.Runtime.InteropServices.ComTypes.IStream pPrintTicket);

        /// <summary>
        /// The DEVMODE buffer returned in ppDevmode is allocated by the library and is freed with
        /// PTReleaseMemory. pbstrErrorMessage is marshalled as a BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("prntvpt.dll", EntryPoint = "PTConvertPrintTicketToDevMode")]
        public static extern int PTConvertPrintTicketToDevMode(IntPtr hProvider, global::System.Runtime.InteropServices.ComTypes.IStream pPrintTicket, WELTAREL.XpsDrv.Interop.Imports.EDefaultDevmodeType baseDevmodeType, WELTAREL.XpsDrv.Interop.Imports.EPrintTicketScope scope, IntPtr pcbDevmode, out IntPtr ppDevmode, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrErrorMessage);

        [global::System.Runtime.InteropServices.DllImport("prntvpt.dll", EntryPoint = "PTReleaseMemory")]
        public static extern int PTReleaseMemory(IntPtr pBuffer);
    }
}
