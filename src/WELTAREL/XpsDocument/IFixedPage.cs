using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IFixedPage
    //
    //    A FixedPage represents a single displayable Page within a "FixedRepresentation".
    //
    //    It is up to the caller to ensure that the following object life rules are
    //    respected when using this interface:
    //    1.  Parts/HierachicalParts obtained from this interface must be released (using Marshal.ReleaseComObject())
    //        before the interface that vended the FixedPage part is released.
    //    2.  Parts/HierachicalParts obtained from another HierarchicalPart must be released
    //        before the vending HierarchicalParts is released.
    //
    //    That is, child parts must be released before parent parts.
    //    The operation of child parts is undefined if their vending parent is released before the child is released.
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("3D9F6448-7E95-4CB5-94FB-0180C2883A57")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IFixedPage : IPartBase
    {
        /// <summary>
        /// COM interop does not carry base interface slots into a derived interface, so the four
        /// IPartBase members are redeclared first, in the same order, to keep the vtable aligned.
        /// </summary>
        new void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        new void GetStream(out IPrintReadStream ppStream);
        new void GetPartCompression(out EXpsCompressionOptions pCompression);
        new void SetPartCompression(EXpsCompressionOptions compression);

        /// <summary>
        /// Members added by IFixedPage start after the inherited slots. Their order must match the
        /// native declaration exactly.
        /// </summary>
        void GetPrintTicket(out IPartPrintTicket ppPrintTicket);
        /// <summary>
        /// Returns a raw IUnknown pointer rather than a wrapper, so the caller must query for the
        /// wanted interface and release the pointer itself.
        /// </summary>
        void GetPagePart([MarshalAs(UnmanagedType.LPWStr)] String uri, out IntPtr ppUnk); // true IUnknown
        void GetWriteStream(out IPrintWriteStream ppWriteStream);
        void SetPrintTicket(IPartPrintTicket ppPrintTicket);
        /// <summary>
        /// Marshalled as a plain IUnknown, so any COM part object can be passed in.
        /// </summary>
        void SetPagePart([MarshalAs(UnmanagedType.IUnknown)] Object pUnk); // true IUnknown
        void DeleteResource([MarshalAs(UnmanagedType.LPWStr)] String uri);
        /// <summary>
        /// The iterator walks this page's parts. Per the rules above, release it before releasing
        /// the page.
        /// </summary>
        void GetXpsPartIterator(out IXpsPartIterator pXpsPartIt);

    }
}
