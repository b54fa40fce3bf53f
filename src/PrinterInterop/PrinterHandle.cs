/*
 * Wraps a native printer handle for one named printer. Open gets the handle through OpenPrinter
 * and Close releases it and zeroes the field. The DocumentProperties methods pass the handle and
 * the printer name to the native DocumentProperties call, so Open should succeed before they are
 * used. Dispose, whether explicit or from the finalizer, closes a still-open handle once.
 */
namespace PrinterInterop
{
    using System;

    internal partial class PrinterHandle : IDisposable
    {
        private readonly string printerName;
        /// <summary>
        /// Zero means not open. Close resets it to zero even when ClosePrinter fails, so Dispose
        /// never closes the same handle twice.
        /// </summary>
        private IntPtr handle;
        private bool disposed;

        public PrinterHandle(string printerName)
        {
            this.printerName = printerName;
        }

        ~PrinterHandle()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Open()
        {
            int num = PrintTicketInterop.PrinterNativeMethods.OpenPrinter(this.printerName, out this.handle, IntPtr.Zero);
            return (num > 0);
        }

        public bool Close()
        {
            int num = PrintTicketInterop.PrinterNativeMethods.ClosePrinter(this.handle);
            this.handle = IntPtr.Zero;
            return (num > 0);
        }

        public bool DocumentProperties(IntPtr hWnd, IntPtr outputDevMode, IntPtr inputDevMode, int fMode, out DocumentPropertiesResult action)
        {
            int num = PrintTicketInterop.PrinterNativeMethods.DocumentProperties(hWnd, this.handle, this.printerName, outputDevMode, inputDevMode, fMode);
            // Native results other than 0, 1 or 2, such as a negative value, become kNone rather
            // than an undefined enum value.
            if (Enum.IsDefined(typeof(DocumentPropertiesResult), num))
            {
                action = (DocumentPropertiesResult) num;
            }
            else
            {
                action = DocumentPropertiesResult.kNone;
            }
            return this.jb(num);
        }

        public int GetDevModeSize()
        {
            // Passing fMode 0 and zero buffer pointers asks only for the required size. A negative
            // result throws InvalidOperationException.
            int num = PrintTicketInterop.PrinterNativeMethods.DocumentProperties(IntPtr.Zero, this.handle, this.printerName, IntPtr.Zero, IntPtr.Zero, 0);
            if (num < 0)
            {
                throw new InvalidOperationException(Localization.StringResources.bgz());
            }
            return num;
        }

        public virtual void Dispose(bool isDisposing)
        {
            if (!this.disposed)
            {
                if (this.handle != IntPtr.Zero)
                {
                    this.Close();
                }
                this.disposed = true;
            }
        }

        public enum DocumentPropertiesResult
        {
            kNone = 0,
            Ok = 1,
            kCancel = 2
        }
    }
}
