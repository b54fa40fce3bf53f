using System;
using System.Runtime.InteropServices;

namespace WELTAREL.XpsDocument
{
    // XPSReference19.H
    //    IFixedDocumentSequence
    //
    //    A FixedDocumentSequence is a collection of IFixedDocuments.
    //    This document is typically viewed as a single sequence of PAGES.
    //    The only reason for splitting the document into more than one FixedDocument Part
    //     is to enable storing documents that have varying page sizes or page orientation.

    // Clients of this interface must release the interface (using Marshal.ReleaseComObject()) when 
    // they are no longer using it.
    [ComImport]
    [Guid("8028D181-2C32-4249-8493-1BFB22045574")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFixedDocumentSequence
    {
        /// <summary>
        /// Vtable order matters here as in IFixedDocument. The document sequence exposes the same
        /// three slots, in the same order.
        /// </summary>
        void GetUri([MarshalAs(UnmanagedType.BStr)] out String uri);
        /// <summary>
        /// The caller owns the returned ticket reference and releases it when done.
        /// </summary>
        void GetPrintTicket(out IPartPrintTicket ppPrintTicket);
        /// <summary>
        /// The ticket set here applies at sequence level, above any document or page ticket.
        /// </summary>
        void SetPrintTicket(IPartPrintTicket pPrintTicket);
    }
}
