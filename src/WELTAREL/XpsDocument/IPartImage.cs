using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IPartImage
    // This is the interface for Image-specific "Parts".
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("725F2E3C-401A-4705-9DE0-FE6F1353B87F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IPartImage : IPartBase
    {
        /// <summary>
        /// The base slots are repeated first so the image-specific slots land at the correct vtable
        /// offsets.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        new void SetPartCompression(EXpsCompressionOptions compression);

        /// <summary>
        /// Returns the image content type, such as one of the XpsContentType image values.
        /// </summary>
        void GetImageProperties([MarshalAs(UnmanagedType.BStr)] out String pContentType);
        /// <summary>
        /// Takes a wide-string content type, marshalled as LPWStr rather than BSTR.
        /// </summary>
        void SetImageContent([MarshalAs(UnmanagedType.LPWStr)] String pContentType);
    }
}
