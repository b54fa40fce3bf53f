using System;
using WELTAREL.PrinterLib.Native;
using PrinterInterop;

namespace DevModeStructs
{
	/// <summary>
	/// Manages a handle to a printer. Includes a mechanism to ensure handle validity for any system.
	/// </summary>
	internal partial class PrinterHandle : IDisposable
	{
		#region Computed members

		/// <summary>
		/// Replaces the spooler implementation used by this instance.
		/// </summary>
		public WELTAREL.PrinterLib.Native.IWinSpool WinSpoolImport
		{
			// Assign before Open so that Open, Close and DocumentProperties all go through the
			// same spooler implementation. By default this is the shared WinSpoolFactory instance.
			set { this.winSpool = value; }
		}

		#endregion

		/// <summary>
		/// Device name passed to the DocumentProperties call.
		/// </summary>
		private readonly string documentPropertiesTitle;

		/// <summary>
		/// Name of the printer for which to open properties dialog.
		/// </summary>
		private readonly string printerName;

		/// <summary>
		/// Handle to printer to manage.
		/// </summary>
		private IntPtr printerHandle;

		/// <summary>
		/// If object state has changed to disposed.
		/// </summary>
		private bool isDisposed;
		/// <summary>
		/// Implementation of WinSpool
		/// </summary>
		private IWinSpool winSpool = WinSpoolFactory.Instance;

		/// <summary>
		/// Constructor, assigns values to fields.
		/// </summary>
		/// <param name="printerName">Name of printer to open properties dialog for.</param>
		/// <param name="documentPropertiesTitle">Title as defined in DOCUMENTPROPERTYHEADER.
		/// This parameter is intended for backward compatibility. It is optional for applications.
		/// It is not currently used by the spooler or printer properties dialog box, but you can
		/// use it internally in your application. See DOCUMENTPROPERTYHEADER for more
		/// information.</param>
		public PrinterHandle(string printerName, string documentPropertiesTitle)
		{
			// A null or empty name is rejected here, so Open is never asked to open an unnamed
			// printer.
			if (string.IsNullOrEmpty(printerName)) throw new ArgumentException(ElementNames.EmptyPrinterNameMessage(), ElementNames.PrinterNameParameter());
			this.printerName = printerName;
			this.documentPropertiesTitle = documentPropertiesTitle;
		}

		/// <summary>
		/// Calls Dispose.
		/// </summary>
		~PrinterHandle()
		{
			// The finalizer still closes an open handle, because Dispose(false) does not skip the
			// Close call.
			this.Dispose(false);
		}

		/// <summary>
		/// Suppresses finalization, and disposes of object by calling internal Dispose method.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Opens the printer for changes, and ensures the handle is properly written after successful calls.
		/// </summary>
		/// <returns><C>true</C> if successful; <C>false</C> otherwise.</returns>
		public bool Open()
		{
			//Have the handle written to field
			int hOpenOk = this.winSpool.OpenPrinter(this.printerName, out this.printerHandle, IntPtr.Zero); // Returns TRUE if successful, else FALSE.

			// The spooler returns nonzero on success. Only a positive value is treated as opened.
			return hOpenOk > 0;
		}

		/// <summary>
		/// Closes the printer, and ensures the handle is invalidated.
		/// </summary>
		/// <returns><C>true</C> if successful; <C>false</C> otherwise.</returns>
		public bool Close()
		{
			int hCloseOk = this.winSpool.ClosePrinter(this.printerHandle); // Returns TRUE if successful, else FALSE.
			// The handle is cleared even when ClosePrinter fails. A later Dispose then sees zero
			// and does not close it again.
			this.printerHandle = IntPtr.Zero;
			return hCloseOk > 0;
		}

		/// <summary>
		/// Wrapper to the native call that retrieves or modifies printer initialization information
		/// or that displays a printer-properties dialog box.
		/// </summary>
		/// <param name="hWnd"></param>
		/// <param name="outputDevMode"></param>
		/// <param name="inputDevMode"></param>
		/// <param name="fMode"></param>
		/// <param name="action"></param>
		/// <returns></returns>
		public bool DocumentProperties(IntPtr hWnd, IntPtr outputDevMode, IntPtr inputDevMode, int fMode, out DocumentPropertiesResult action)
		{
			// This call passes documentPropertiesTitle as the device name, while GetDevModeSize
			// passes printerName.
			int dBOk = this.winSpool.DocumentProperties(hWnd, this.printerHandle, this.documentPropertiesTitle, outputDevMode, inputDevMode, fMode);
			// MSDN API specifies exceptions as negative values.
			if (Enum.IsDefined(typeof(DocumentPropertiesResult), dBOk))
				action = (DocumentPropertiesResult)dBOk;
			else
				action = DocumentPropertiesResult.kNone;

			return IsOk(dBOk);
		}

		/// <summary>
		/// Obtains size needed for full DevMode structure.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException">If a driver exception ocurred.</exception>
		public int GetDevModeSize()
		{
			// With no window, no output or input buffer and a mode of 0, DocumentProperties
			// returns the byte size of the full DEVMODE. A negative value means failure.
			int devModeSize = this.winSpool.DocumentProperties(IntPtr.Zero, this.printerHandle, this.printerName, IntPtr.Zero, IntPtr.Zero, 0);
			if (devModeSize < 0)
				throw new InvalidOperationException(ElementNames.DevModeSizeErrorMessage());

			return devModeSize;
		}

		#region Implementation of IDisposable pattern

		/// <summary>
		/// Handles actual disposing.
		/// </summary>
		/// <param name="isDisposing"><C>true</C> if currently disposing; <C>false</C> otherwise.</param>
		public virtual void Dispose(bool isDisposing)
		{
			// A repeated Dispose is a no-op.
			if (this.isDisposed) return;
			// Close only runs while a handle is held, so a printer that was never opened is not
			// closed.
			if (this.printerHandle != IntPtr.Zero) this.Close();
			this.isDisposed = true;
		}

		#endregion

		#region Implementation details

		/// <summary>
		/// Represents return values of the DocumentProperties method.
		/// </summary>
		public enum DocumentPropertiesResult
		{
			/// <summary>
			/// Values 1 and 2 match IDOK and IDCANCEL. Any other return, including negative ones,
			/// is reported as kNone.
			/// </summary>
			kNone = 0,
			IdOk = 1,
			kCancel = 2
		}
		#endregion
	}
}
