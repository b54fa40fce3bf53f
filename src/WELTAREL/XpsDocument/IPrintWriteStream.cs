using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    IPrintWriteStream
    //
    //    Write stream handed between the filters of the XPSDrv filter pipeline.
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("65BB7F1B-371E-4571-8AC7-912F510C1A38")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrintWriteStream
    {
        void WriteBytes(IntPtr pvBuffer, UInt32 cbBuffer, out UInt32 pcbWritten);
        /// <summary>
        /// Returns void natively, not an HRESULT.
        /// </summary>
        [PreserveSig]
        void Close();
    }
}
