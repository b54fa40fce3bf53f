using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IPartFont
    //    This is the interface for Font-specific "Parts".
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("E07FE0AB-1124-43D0-A865-E8FFB6A3EA82")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IPartFont : IPartBase
    {
        /// <summary>
        /// The four base slots are redeclared to keep vtable alignment, because interop does not
        /// inherit them.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        new void SetPartCompression(EXpsCompressionOptions compression);

        /// <summary>
        /// Content type comes back as a BSTR. Font options come back through the EXpsFontOptions
        /// enum.
        /// </summary>
        void GetFontProperties([MarshalAs(UnmanagedType.BStr)] out String pContentType, out EXpsFontOptions pFontOptions);
        /// <summary>
        /// Takes a null-terminated wide string. The native side does not take ownership of it.
        /// </summary>
        void SetFontContent([MarshalAs(UnmanagedType.LPWStr)] String pContentType);
        void SetFontOptions(EXpsFontOptions options);
    }
}
