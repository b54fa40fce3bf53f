using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    IPrintReadStream
    //
    //    Read stream handed between the filters of the XPSDrv filter pipeline.
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("4D47A67C-66CC-4430-850E-DAF466FE5BC4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrintReadStream
    {
        /// <summary>
        /// plibNewPosition points to a ULONGLONG that receives the new position; it may be null.
        /// </summary>
        void Seek(Int64 dlibMove, UInt32 dwOrigin, IntPtr plibNewPosition);
        /// <summary>
        /// pbEndOfFile is a Win32 BOOL.
        /// </summary>
        void ReadBytes(IntPtr pvBuffer, UInt32 cbRequested, out UInt32 pcbRead, [MarshalAs(UnmanagedType.Bool)] out Boolean pbEndOfFile);
    }
}
