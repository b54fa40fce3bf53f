/*
 * Implements IPrintTicketProvider as one shared instance whose methods pass their arguments
 * straight to PrintTicketNative (aliased PrintTicketAPI) and return its int result unchanged.
 * PrintingPreferences uses this instance by default, and callers can swap in another
 * IPrintTicketProvider through its PrintTicketProviderImport setter.
 */
namespace PrinterInterop
{
	using System;
	using System.Runtime.InteropServices;
	using WELTAREL.PrinterLib.Native;
	using System.Runtime.InteropServices.ComTypes;

	using PrintTicketAPI = PrinterInterop.PrintTicketNative;

    sealed internal class NativePrintTicketProvider : IPrintTicketProvider
    {
		/// <summary>
		/// Created once when the type is initialized; because the constructor is private, this is
		/// the only instance.
		/// </summary>
		private static readonly NativePrintTicketProvider instance = new NativePrintTicketProvider();

		private NativePrintTicketProvider(){}

		public static NativePrintTicketProvider Instance
		{
			get { return instance; }
		}

        /// <summary>
        /// The printer name is marshalled as a UTF-16 string pointer, and phProvider receives the
        /// handle that PTCloseProvider later takes.
        /// </summary>
        public int PTOpenProvider ([MarshalAs(UnmanagedType.LPWStr)] string pszPrinterName,
            int version, out System.IntPtr phProvider)
        {
            return PrintTicketAPI.PTOpenProvider(pszPrinterName, version, out phProvider);
        }

        public int PTCloseProvider (System.IntPtr phProvider)
        {
            return PrintTicketAPI.PTCloseProvider(phProvider);
        }

        public int PTConvertDevModeToPrintTicket 
            (System.IntPtr hProvider, uint cbDevMode, System.IntPtr pDevMode, 
            EPrintTicketScope scope, IStream pPrintTicket)
        {
            return PrintTicketAPI.PTConvertDevModeToPrintTicket(hProvider, cbDevMode, 
                pDevMode, scope, pPrintTicket);
        }

        /// <summary>
        /// pcbDevmode is passed on as a raw pointer rather than an out value, and the error message
        /// comes back as a BSTR marshalled into a .NET string.
        /// </summary>
        public int PTConvertPrintTicketToDevMode(IntPtr hProvider, IStream pPrintTicket, 
            EDefaultDevmodeType baseDevmodeType, EPrintTicketScope scope, IntPtr pcbDevmode, 
            out IntPtr ppDevmode, [MarshalAs(UnmanagedType.BStr)] out string pbstrErrorMessage)
        {
            return PrintTicketAPI.PTConvertPrintTicketToDevMode(hProvider, pPrintTicket, 
                baseDevmodeType, scope, pcbDevmode, out ppDevmode, out pbstrErrorMessage);
        }

        public int PTReleaseMemory (IntPtr pBuffer)
        {
            return PrintTicketAPI.PTReleaseMemory(pBuffer);
        }
    }
}
