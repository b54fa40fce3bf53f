using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //
    //    IPartDiscardControl
    //    This is the interface for DiscardControl-specific "Parts".
    //
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("CC350C00-095B-42A5-BF0F-C8780EDADB3C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartDiscardControl
    {
        /// <summary>
        /// Both URIs are marshalled as BSTR outputs, so the values come back to the
        /// caller through them.
        /// </summary>
        void GetDiscardProperties([MarshalAs(UnmanagedType.BStr)] out String uriSentinelPage, [MarshalAs(UnmanagedType.BStr)] out String uriPartToDiscard);
    }
}
