using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    IPartResourceDictionary
    //    This is the interface for ResourceDictionary-specific "Parts". It adds no members to IPartBase.
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("16CFCE6D-E744-4FB3-B474-F1D54F024A01")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartResourceDictionary : IPartBase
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
