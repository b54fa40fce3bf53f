/*
 * Holds a fixed document sequence's URI and its optional print ticket, and hands them to the
 * package writer.
 */
using System.Printing;
using System.Runtime.InteropServices;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    #region FixedDocumentSequencePart
    internal class FixedDocumentSequencePart : IFixedDocumentSequence
    {
        private IPartPrintTicket _mPtBase;
        private string _mStrUri;

        public FixedDocumentSequencePart(string uri, IPartPrintTicket printticket)
        {
            _mPtBase = printticket;
            _mStrUri = uri;
        }
        public void GetUri([MarshalAs(UnmanagedType.BStr)]out string uri)
        {
            uri = this._mStrUri;
        }

        public void GetPrintTicket(out IPartPrintTicket ppPrintTicket)
        {
            // A null print ticket is reported by throwing E_ElementNotFound, which
            // XpsPackagePartWriter catches and treats as having no print ticket.
            ppPrintTicket = this._mPtBase;
            if (ppPrintTicket == null)
                throw new E_ElementNotFound();
        }

        public void SetPrintTicket(IPartPrintTicket pPrintTicket)
        {
            // Accepts null, after which GetPrintTicket throws again.
            _mPtBase = pPrintTicket;
        }
    }
    #endregion



}
