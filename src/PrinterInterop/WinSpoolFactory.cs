/*
 * Passes each IWinSpool call unchanged to the matching SpoolerNative function and returns its
 * integer result as is, so callers must read success or size from that value themselves. Code that
 * holds an IWinSpool can be given another implementation, while this one reaches the native
 * spooler. One shared instance is created when the class is first used and is reached through
 * Instance, and the private constructor keeps other code from creating more.
 */
using System;
using System.Runtime.InteropServices;
using WELTAREL.PrinterLib.Native;

namespace PrinterInterop
{
	/// <summary>
	/// Guts of singleton implementation that provides winspool interop functionality of the printer handle.
	/// </summary>
	internal sealed class WinSpoolFactory : IWinSpool
	{
		// Singleton implementation
		private WinSpoolFactory( )
		{
		}

		/// <summary>
		/// Static readonly initialisation creates exactly one instance per application domain,
		/// without any locking.
		/// </summary>
		private static readonly WinSpoolFactory instance = new WinSpoolFactory();

		public static WinSpoolFactory Instance
		{
			get { return instance; }
		}

		#region IWinSpool Members

        public int OpenPrinter(string pPrinterName, out System.IntPtr phPrinter, System.IntPtr pDefault)
        {
            return SpoolerNative.OpenPrinter(pPrinterName, out phPrinter, pDefault);
        }

        public int ClosePrinter(System.IntPtr hPrinter)
        {
            return SpoolerNative.ClosePrinter(hPrinter);
        }

		public int GetPrinterDriver(System.IntPtr hPrinter, string pEnvironment, uint Level, System.IntPtr pDriverInfo, uint cbBuf, out uint pcbNeeded)
		{
			return SpoolerNative.GetPrinterDriver(hPrinter, pEnvironment, Level, pDriverInfo, cbBuf, out pcbNeeded);
		}

		public int DocumentProperties(System.IntPtr hwnd, System.IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName,
			System.IntPtr pDevModeOutput, System.IntPtr pDevModeInput, int fMode)
		{
			return SpoolerNative.DocumentProperties(hwnd, hPrinter, pDeviceName, pDevModeOutput, pDevModeInput, fMode);
		}

		#endregion
	}
}
