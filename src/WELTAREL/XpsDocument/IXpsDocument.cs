using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IXpsDocument
    //
    //    Represents an XPS Document.
    //    Every XPS Document SHOULD have a Thumbnail Part so this interface provides
    //    accessors to, and manipulators for, an optional Thumbnail Part.
    //    Hint:  you may discover that some applications use only the first page of the document for a thumbnail.
    //    Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    //    they are no longer using it.

    [ComImport]
    [Guid("E8D907DB-62A9-4A95-ABE7-E01763DD30F8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXpsDocument
    {
        /// <summary>
        /// May return null when the optional thumbnail is absent. A returned thumbnail must be
        /// released by the caller.
        /// </summary>
        void GetThumbnail(out IPartThumbnail ppThumbnail);
        /// <summary>
        /// Sets the document thumbnail part. The vtable order of these two methods must match the
        /// native declaration.
        /// </summary>
        void SetThumbnail(IPartThumbnail pThumbnail);
    }
}
