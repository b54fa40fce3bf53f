using System;
using System.Printing;
using System.Printing.Interop;
using WELTAREL.XpsDrv.Interop.Imports;
using System.Runtime.InteropServices.ComTypes;
using PrintTicketInterop;

namespace PrinterInterop
{
    /// <summary>
    /// This class is used to acess the PTConvertDevModeToPrintTicket and
    /// PTConvertPrintTicketToDevMode functions of the printer driver.
    /// </summary>
    internal partial class PrintTicketProvider : IDisposable
    {
        /// <summary>
        /// A readonly variable to store print spooler name
        /// </summary>
        private readonly string mPrinterName;
        /// <summary>
        /// A variable to store Print spooler handle.
        /// </summary>
        private IntPtr mPtHandle;
        /// <summary>
        /// A variable to store whether disposed or not.
        /// </summary>
        private bool mbIsDisposed;
        /// <summary>
        /// A variable to store last error code.
        /// </summary>
        private int mLastError;
        /// <summary>
        /// The class C tor accepts the print spooler name
        /// </summary>
        /// <param name="printerName">
        /// Print spooler name
        /// </param>
        public PrintTicketProvider(String printerName)
        {
            // Only the name is stored. Open must succeed before converting, and the handle stays
            // zero until then.
            this.mPrinterName = printerName;
        } // PrintTicketProvider

        /// <summary>
        /// Finalizer. This is used to free unmanaged resources
        /// </summary>
        ~PrintTicketProvider()
        {
            // Also closes an open provider handle, because Dispose(false) still calls Close.
            this.Dispose(false);
        } // destructor

        /// <summary>
        ///  Public interface method to dispose the resources allocated
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Close has already run, so the finalizer is skipped and cannot close a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method opens the spooler provider using the printer name 
        /// </summary>
        /// <returns>True if provider opened successfully, otherwise False</returns>
        public Boolean Open()
        {
            // The HRESULT is kept for LastError. Version 1 is the provider version requested.
            this.mLastError = NativePrintTicketMethods.PTOpenProvider(this.mPrinterName, 1, out mPtHandle);
            return IsSuccessHr(this.mLastError);
        } // Open

        /// <summary>
        /// This method closes the opened spooler
        /// </summary>
        /// <returns>True if provider closed successfully</returns>
        public Boolean Close()
        {
            this.mLastError = NativePrintTicketMethods.PTCloseProvider(this.mPtHandle);
            // The handle is cleared whatever the result, so Dispose never closes it twice.
            this.mPtHandle = IntPtr.Zero;
            return IsSuccessHr(this.mLastError);
        } // Close

        /// <summary>
        /// This method converts the print ticket to devmode
        /// </summary>
        /// <param name="printTicket">Ticket stream that can be converted to DevMode</param>
        /// <param name="baseDevModeType">Default devmode type</param>
        /// <param name="scope">Print ticket scope</param>
        /// <param name="devModeSize">Size of the devmode structure pointed to by devMode</param>
        /// <param name="devMode">Pointer to the device mode structure</param>
        /// <param name="errMsg">Ticket validation errors</param>
        /// <returns></returns>
        public bool ConvertToDevMode(IStream printTicket, EDefaultDevmodeType baseDevModeType, EPrintTicketScope scope, out uint devModeSize, out IntPtr devMode, out string errMsg)
        {
            unsafe
            {
                uint result;
                // The size is written through a pointer to a local and then copied out. The
                // returned devmode is owned by the provider and is freed with ReleaseMemory.
                this.mLastError = NativePrintTicketMethods.PTConvertPrintTicketToDevMode(this.mPtHandle, printTicket, baseDevModeType, scope, new IntPtr(&result), out devMode, out errMsg);
                devModeSize = result;
                return IsSuccessHr(this.mLastError); 
            }
        }

        /// <summary>
        /// This method convert the devmode to PrintTicket
        /// </summary>
        /// <param name="devModeSize">Size of the devmode structure pointed to by devMode</param>
        /// <param name="devMode">Pointer to the device mode structure</param>
        /// <param name="scope">Print ticket scope</param>
        /// <param name="ptStream">Ticket stream that can be converted to DevMode</param>
        /// <returns>True if conversion successful, false if not.</returns>
        public Boolean ConvertToPrintTicket(UInt32 devModeSize, IntPtr devMode, EPrintTicketScope scope, out IStream ptStream)
        {
            IStream streamPrintTicket;
            Int32 hr;
            // A null HGLOBAL with delete-on-release set makes COM allocate new memory, which is
            // freed when the stream is released.
            if (IsSuccessHr(hr = ComStreamHelper.CreateStreamOnHGlobal(IntPtr.Zero, true, out streamPrintTicket)))
            {
                if (IsSuccessHr(hr = NativePrintTicketMethods.PTConvertDevModeToPrintTicket(this.mPtHandle, devModeSize, devMode, scope, streamPrintTicket)))
                {
                    ptStream = streamPrintTicket;
                    return IsSuccessHr(hr);
                }
            }

            // On failure the stream is null and the result follows hr. This method never updates
            // LastError.
            ptStream = null;
            return IsSuccessHr(hr);
        } // ConvertToPrintTicket

        /// <summary>
        /// This method is used to release the spooler memory
        /// </summary>
        /// <param name="buffer">Pointer to the spooler memory</param>
        /// <returns></returns>
        public Boolean ReleaseMemory(IntPtr buffer)
        {
            // Frees buffers the provider returned, such as the devmode from ConvertToDevMode.
            this.mLastError = NativePrintTicketMethods.PTReleaseMemory(buffer);
            return IsSuccessHr(this.mLastError);
        } // ReleaseMemory

        /// <summary>
        /// Get the last error code
        /// </summary>
        public int LastError
        {
            get
            {
                return mLastError;
            }
        }

        /// <summary>
        /// Dispose the interop resources
        /// </summary>
        /// <param name="isDisposing">
        /// True, if the Dispose function is the first call.
        /// </param>
        public virtual void Dispose(bool isDisposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.mbIsDisposed)
            {
                // Cleanup is the same whether isDisposing is true or false; only the native handle
                // is held.
                if (this.mPtHandle != IntPtr.Zero)
                {
                    // Close the handle, if the stream handle isnt closed
                    Close();
                }
                // This is set even if Close failed, so cleanup runs once at most.
                this.mbIsDisposed = true; // Dispose called.
            }
        }
    }
}
