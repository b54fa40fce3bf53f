using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IPartBase
    //
    //    This is the base interface for every "Part".
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("36D51E28-369E-43BA-A666-9540C62C3F58")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartBase
    {
        /// <summary>
        /// First slots after IUnknown. Every derived part interface repeats these four members in
        /// this order.
        /// </summary>
        void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        /// <summary>
        /// The read stream is a COM object owned by the caller.
        /// </summary>
        void GetStream(out IPrintReadStream ppStream);
        /// <summary>
        /// Compression is exchanged as the EXpsCompressionOptions enum, which must match the native
        /// enum values.
        /// </summary>
        void GetPartCompression(out EXpsCompressionOptions pCompression);
        void SetPartCompression(EXpsCompressionOptions compression);
    }
}
