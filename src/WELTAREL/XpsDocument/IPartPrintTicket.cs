using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IPartPrintTicket
    //    This is the interface for PrintTicket-specific "Parts".
    //    The IPartPrintTicket interface is designed for manipulating binary
    //    print ticket data.  There are separate methods for retrieving print
    //    ticket parts as "Streams", "XmlDOM", or XML "Text".
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("4A0F50F6-F9A2-41F0-99E7-5AE955BE8E9E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IPartPrintTicket : IPartBase
    {
        /// <summary>
        /// Only the inherited base slots are declared. Ticket data is read through GetStream; the
        /// other access forms named above are not declared.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        /// <summary>
        /// Redeclaring these with new is required so the derived interface vtable starts with the
        /// IPartBase layout.
        /// </summary>
        new void SetPartCompression(EXpsCompressionOptions compression);
    }
}
