using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    IPartColorProfile
    //    This is the interface for ColorProfile-specific "Parts". It adds no members to IPartBase.
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("63CCA95B-7D18-4762-B15E-98658693D24A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartColorProfile : IPartBase
    {
        /// <summary>
        /// The base slots are redeclared in IPartBase order, because interop does not inherit them.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        new void SetPartCompression(EXpsCompressionOptions compression);
    }
}
