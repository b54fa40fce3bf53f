/*
 * Opens a named printer through a printer handle and a print-ticket provider, then either shows
 * the printer's document-properties dialog or validates an XML print ticket without one. Both
 * paths convert the ticket into a device-mode buffer and let DocumentProperties fill a second
 * buffer of the same size. That buffer is converted back into a ticket, and both buffers are
 * freed. Open creates the handle and provider together, and Dispose(true) disposes them together.
 * A separate helper copies an XmlDocument into a COM stream.
 */
namespace PrinterInterop
{
    using Localization;

    using System;
    using System.IO;
    using System.Xml;
    using System.Windows;
    using System.Windows.Interop;

    internal partial class PrinterSession
    {
        /// <summary>
        /// Mode flags are OR'ed for DocumentProperties. Both calls request the output buffer and
        /// supply the input buffer. Only ShowDialog adds DM_IN_PROMPT and passes a real window
        /// handle.
        /// </summary>
        private const int DM_OUT_BUFFER = 2;
        private const int DM_IN_PROMPT  = 4;
        private const int DM_IN_BUFFER  = 8;

        private readonly string printerName;
        private PrinterHandle        printerHandle  = null;
        private PrintTicketProvider  ticketProvider = null;
        private bool                 isDisposed     = false;

        public PrinterSession(string printerName)
        {
            this.printerName = printerName;
        }

        public PrinterSession(string printerName, string serverName)
        {
            // Joins the server name, a separator taken from the resource strings and the printer
            // name into the single name used for opening.
            this.printerName = serverName + StringResources.Η() + printerName;
        }

        ~PrinterSession()
        {
            // With false, only the disposed flag is set; the handle and provider are disposed only
            // through Dispose().
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Open()
        {
            // Both objects are assigned before either is opened, so Dispose reaches them even when
            // opening fails. Because && short-circuits, the provider is not opened if the handle
            // fails, and Open returns false.
            printerHandle  = new PrinterHandle(printerName);
            ticketProvider = new PrintTicketProvider(printerName);

            bool isOpen = printerHandle.Open() && ticketProvider.Open();
            return isOpen;
        }

        public string PrinterName
        {
            get { return printerName; }
        }

        public bool ShowDialog(Window window, XmlDocument initialPrintTicket, out XmlDocument resultingPt)
        {
            var helper = new WindowInteropHelper(window);
            // Converts the WPF window to its native handle and forwards to the handle-based
            // overload.
            return ShowDialog(helper.Handle, initialPrintTicket, out resultingPt);
        }

        public bool ValidatePrintTicket(XmlDocument initialPrintTicket, out XmlDocument resultingPt)
        {
            if (initialPrintTicket == null) { throw new InvalidOperationException(StringResources.Ε()); }

            EnsureOpen();

            DevModeBuffer initialPtStruct = ToDevMode(initialPrintTicket);
            // The output buffer gets the same size as the converted input, because
            // DocumentProperties writes the merged settings into it.
            DevModeBuffer finalPtStruct = DevModeBuffer.Allocate(initialPtStruct.size);

            PrinterHandle.DocumentPropertiesResult result;
            if (!printerHandle.DocumentProperties(
                System.IntPtr.Zero,
                finalPtStruct.data,
                initialPtStruct.data,
                DM_OUT_BUFFER | DM_IN_BUFFER, // We want to set the docprops.
                out result
            ))
            {
                throw new InvalidDataException(StringResources.Ζ());
            }

            // Conversion reads the output buffer, so it must run before Free. The buffers have
            // different owners: the output one came from DevModeBuffer.Allocate, and the input one
            // from ToDevMode goes back to the ticket provider.
            resultingPt = ToPrintTicket(finalPtStruct);

            DevModeBuffer.Free(finalPtStruct);
            ticketProvider.ReleaseMemory(initialPtStruct.data);

            return true;
        }

        public bool ShowDialog(System.IntPtr hWnd, XmlDocument initialPrintTicket, out XmlDocument resultingPt)
        {
            if (initialPrintTicket == null) { throw new InvalidOperationException(StringResources.Ε()); }

            EnsureOpen();

            DevModeBuffer initialPtStruct = ToDevMode(initialPrintTicket);
            DevModeBuffer finalPtStruct   = DevModeBuffer.Allocate(initialPtStruct.size);

            PrinterHandle.DocumentPropertiesResult result;
            if (!printerHandle.DocumentProperties(
                hWnd, 
                finalPtStruct.data, 
                initialPtStruct.data, 
                DM_OUT_BUFFER | DM_IN_PROMPT | DM_IN_BUFFER,
                out result
            ))
            {
                throw new InvalidDataException(StringResources.Ζ());
            }

            // On cancel the caller gets a null ticket and false, and both buffers are still
            // released.
            if (result == PrinterHandle.DocumentPropertiesResult.kCancel)
            {
                resultingPt = null;
                DevModeBuffer.Free(finalPtStruct);
                ticketProvider.ReleaseMemory(initialPtStruct.data);
                return false;
            }

            resultingPt = ToPrintTicket(finalPtStruct);

            DevModeBuffer.Free(finalPtStruct);
            ticketProvider.ReleaseMemory(initialPtStruct.data);

            return true;
        }

        virtual public void Dispose(bool isDisposing)
        {
            // Once the flag is set, later calls do nothing.
            if (isDisposed) { return; }

            if (isDisposing)
            {
                printerHandle.Dispose();
                ticketProvider.Dispose();
            }
            isDisposed = true;
        }

        private partial struct DevModeBuffer
        {
            public IntPtr data;
            /// <summary>
            /// The length of the native block; it is reused to allocate an output buffer of equal
            /// size.
            /// </summary>
            public uint size;
        }
    }
}

namespace PrintTicketInterop
{
    using Localization;

    using System;
    using System.IO;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal class ComStreamHelper
    {
        [DllImport("ole32.dll", EntryPoint = "CreateStreamOnHGlobal")]
        public static extern int CreateStreamOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease, out IStream ppstm);

        public static unsafe IStream ToComStream(XmlDocument doc)
        {
            IStream iStr;

            // A null handle with fDeleteOnRelease true makes the stream own new global memory,
            // which is freed when the stream is released. A negative HRESULT means failure.
            int hr = CreateStreamOnHGlobal(IntPtr.Zero, true, out iStr);
            if (hr < 0) { throw new InvalidOperationException(StringResources.Α()); }

            MemoryStream buffer = new MemoryStream();
            doc.Save(buffer);

            int bytesWritten;
            // GetBuffer can return an array longer than the saved data, so Length bounds the
            // write. The local receives the count actually written through a pointer, which is why
            // the method is unsafe.
            iStr.Write(buffer.GetBuffer(), (int)buffer.Length, new IntPtr(&bytesWritten));

            if (bytesWritten != buffer.Length) { throw new InvalidDataException(StringResources.Β()); }

            // Origin 0 is STREAM_SEEK_SET, so the returned stream is read from its first byte.
            iStr.Seek(0, 0, IntPtr.Zero); // Set the position back to the start.

            return iStr;
        }
    }
}
