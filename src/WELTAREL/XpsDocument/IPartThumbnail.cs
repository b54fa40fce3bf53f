using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IPartThumbnail
    //    This is the interface for Thumbnail-specific "Parts".
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("027ED1C9-BA39-4CC5-AA55-7EC3A0DE171A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IPartThumbnail : IPartBase
    {
        /// <summary>
        /// Base slots are redeclared in IPartBase order so the thumbnail slots follow at the right
        /// offsets.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        new void SetPartCompression(EXpsCompressionOptions compression);

        /// <summary>
        /// Content type is returned as a BSTR freed by the marshaler.
        /// </summary>
        void GetThumbnailProperties([MarshalAs(UnmanagedType.BStr)] out String pContentType);
        void SetThumbnailContent([MarshalAs(UnmanagedType.LPWStr)] String pContentType);
    }
}
