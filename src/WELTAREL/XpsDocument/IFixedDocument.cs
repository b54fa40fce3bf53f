using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IFixedDocument
    //
    //    A FixedDocument is a collection of Pages.
    //    Normally there would be an IFixedDocument Part for every adjustment of page size or page orientation.
    //    But a FixedDocument could theoretically be empty, or could have a single page all by itself.
    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("F222CA9F-9968-4DB9-81BD-ABAEBF15F93F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFixedDocument
    {
        /// <summary>
        /// Method order fixes the COM vtable slot layout, so do not reorder, insert or remove
        /// members. The URI comes back as a BSTR that the marshaler frees after converting it.
        /// </summary>
        void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        /// <summary>
        /// The returned ticket is a COM object the caller must release with
        /// Marshal.ReleaseComObject.
        /// </summary>
        void GetPrintTicket(out IPartPrintTicket ppPrintTicket);
        /// <summary>
        /// The caller keeps its own reference to the ticket passed in and still releases it.
        /// </summary>
        void SetPrintTicket(IPartPrintTicket pPrintTicket);
    }
}
