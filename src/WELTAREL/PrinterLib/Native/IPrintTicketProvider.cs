/*
 * Mirrors the Print Ticket API as an interface whose signatures match the prntvpt.dll bindings, so
 * DEVMODE and Print Ticket conversion can go through an injectable provider. The scope enum
 * chooses page, document or job settings. The default DEVMODE type chooses whether the user or the
 * printer default is the base when a ticket is converted back.
 */
using System;
using System.Runtime.InteropServices;

using System.Runtime.InteropServices.ComTypes;

namespace WELTAREL.PrinterLib.Native
{
    public enum EPrintTicketScope
    {
        kPTPageScope = 0,
        kPTDocumentScope = 1,
        kPTJobScope = 2
    }

    public enum EDefaultDevmodeType
    {
        kUserDefaultDevmode,
        kPrinterDefaultDevmode
    }

    public interface IPrintTicketProvider
    {
        int PTOpenProvider([MarshalAs(UnmanagedType.LPWStr)] 
            string pszPrinterName, int version, out IntPtr phProvider);

        int PTCloseProvider(IntPtr phProvider);

        int PTConvertDevModeToPrintTicket(IntPtr hProvider, uint cbDevMode,
            IntPtr pDevMode, EPrintTicketScope scope, IStream pPrintTicket);

        int PTConvertPrintTicketToDevMode(IntPtr hProvider, IStream pPrintTicket,
            EDefaultDevmodeType baseDevmodeType, EPrintTicketScope scope,
            IntPtr pcbDevmode, out IntPtr ppDevmode,
            [MarshalAs(UnmanagedType.BStr)] out string pbstrErrorMessage);

        int PTReleaseMemory(IntPtr pBuffer);
    }
}
