using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IXpsPartIterator
    //
    // This interface iterates the set of relationship Parts defined by the Pages of a FixedDocument
    //
    //    It is up to the caller to ensure that objects passed to methods of this class
    //    are not released until by the caller until the caller is no longer using this interface. 
    //
    //    This interface will addref and manage its own strong reference to the parent HierarchicalPart, 
    //    so clients of this interface should release the interfaces using Marshal.ReleaseComObject().
    [ComImport]
    [Guid("0021D3CD-AF6F-42AB-9999-14BC82A62D2E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXpsPartIterator
    {
        /// <summary>
        /// Iterator vtable order: Reset, Current, IsDone, Next. Do not reorder.
        /// </summary>
        void Reset();
        /// <summary>
        /// ppXpsPart is a raw interface pointer that the caller must wrap or release itself.
        /// </summary>
        void Current([MarshalAs(UnmanagedType.BStr)] out String pUri, out IntPtr ppXpsPart);    // really pointer
        /// <summary>
        /// PreserveSig passes the native return value straight back instead of turning it into an
        /// exception. Boolean marshals as a 4-byte BOOL.
        /// </summary>
        [PreserveSig]
        Boolean IsDone();
        /// <summary>
        /// Call IsDone before Current. Reading Current past the end is not defined here.
        /// </summary>
        void Next();
    }
}
