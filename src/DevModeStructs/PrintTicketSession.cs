/*
 * Wraps a print-ticket provider handle for one named printer and converts device-mode buffers to
 * print-ticket streams and back through it. Open puts the handle into mPrinter, both conversion
 * methods hand that handle to the provider, and Close or Dispose releases it and resets it to
 * zero, so Open must succeed before any conversion. Open, Close and ReleaseMemory store the
 * provider's result in LastError, while the conversions keep theirs local.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using WELTAREL.PrinterLib.Native;

namespace DevModeStructs
{
    internal partial class PrintTicketSession : IDisposable
    {
        private readonly string mPrinterName;
        /// <summary>
        /// Provider handle; zero means no open session, and Dispose checks for zero before calling
        /// Close.
        /// </summary>
        private IntPtr mPrinter = IntPtr.Zero;
        private bool disposed = false;
        private int mLastError = 0;
        public int LastError
        {
            get { return mLastError; }
        }

        // Instance variable for the native interface.
        public IPrintTicketProvider PrintTicketProviderImport
        {
            // Replaces the default provider; set it before Open, because the handle and every
            // later call go through whichever provider is current.
            set { this.provider = value; }
        }
        public IOle32 Ole32Import
        {
            set { this.ole32 = value; }
        }
        private IPrintTicketProvider provider = PrinterInterop.NativePrintTicketProvider.Instance;
        private IOle32 ole32 = PrinterInterop.Ole32Adapter.Instance;

        public PrintTicketSession(string printerName)
        {
            mPrinterName = printerName;
        }
        ~PrintTicketSession()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public bool Open()
        {
            // The provider writes the new handle straight into mPrinter; the fixed value 1 is
            // passed as given.
            mLastError = provider.PTOpenProvider(
                this.mPrinterName
                , 1
                , out this.mPrinter
                );
            return this.CheckResult(mLastError);
        }
        public bool Close()
        {
            mLastError = provider.PTCloseProvider(this.mPrinter);
            // The handle is cleared even when closing fails, so Dispose will not try to close it
            // again.
            this.mPrinter = IntPtr.Zero;
            return this.CheckResult(mLastError);
        }
        public bool ReleaseMemory(IntPtr buffer)
        {
            mLastError = provider.PTReleaseMemory(
                buffer
                );

            return this.CheckResult(mLastError);
        }
        public bool ConvertToPrintTicket(uint devModeSize, IntPtr devMode, EPrintTicketScope scope, out IStream ptStream)
        {
            IStream stream = null;

            int lastError;

            // The stream is requested first; if that fails, the provider is never called and
            // ptStream is null.
            lastError = this.ole32.CreateStreamOnHGlobal(IntPtr.Zero, true, out stream);

            if (this.CheckResult(lastError))
            {
                lastError = provider.PTConvertDevModeToPrintTicket(this.mPrinter
                    , devModeSize
                    , devMode
                    , scope
                    , stream
                    );
                if (CheckResult(lastError))
                {
                    ptStream = stream;
                }
                else
                {
                    ptStream = null;
                }
            }
            else
            {
                ptStream = null;
            }
            // CheckResult is applied again to the last result, so the return value reflects
            // whichever step ended the method.
            return this.CheckResult(lastError);
        }
        public bool ConvertToDevMode(IStream printTicket, EDefaultDevmodeType baseDevModeType, EPrintTicketScope scope, out uint devModeSize, out IntPtr devMode, out string errMsg)
        {
            unsafe
            {
                uint DeviceDefaultDevModeSize = 0U;

                // The size comes back through a pointer to a local and is then copied to
                // devModeSize.
                int lastError = provider.PTConvertPrintTicketToDevMode(
                    this.mPrinter
                    , printTicket
                    , baseDevModeType
                    , scope
                    , new IntPtr(&DeviceDefaultDevModeSize)
                    , out devMode
                    , out errMsg
                    );

                devModeSize = DeviceDefaultDevModeSize;

                return CheckResult(lastError);
            }
        }
        public virtual void Dispose(bool isDisposing)
        {
            // Repeated calls return at once, so the handle is closed at most once.
            if(disposed == true)
            {
                return;
            }
            if (this.mPrinter != IntPtr.Zero)
            {
                Close();
            }
            disposed = true;
        }
    }
}
