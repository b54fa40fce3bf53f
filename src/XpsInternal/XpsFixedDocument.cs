/*
 * Holds a fixed document's URI and an optional print ticket behind IFixedDocument. Its
 * out-parameter methods follow a COM-style calling shape, with the URI marshalled as a BStr.
 */
using WELTAREL.XpsDocument;
using System.Runtime.InteropServices;

namespace XpsInternal
{
    internal class XpsFixedDocument : IFixedDocument
    {
        public XpsFixedDocument(string uri, IPartPrintTicket printticket)
        {
            pt = printticket;
            this.uri = uri;

        }

        public XpsFixedDocument(string uri)
        {
            pt = null;
            this.uri = uri;
        }

        public void GetUri([MarshalAs(UnmanagedType.BStr)]out string uri)
        {
            uri = this.uri;
        }

        /// <summary>
        /// A missing ticket is reported by throwing E_ElementNotFound rather than returning null.
        /// The out value is already null when it throws.
        /// </summary>
        public void GetPrintTicket(out IPartPrintTicket ppPrintTicket)
        {
            ppPrintTicket = pt;
            if (ppPrintTicket == null)
            {
                throw new E_ElementNotFound();
            }
        }

        /// <summary>
        /// Passing null here makes later GetPrintTicket calls throw.
        /// </summary>
        public void SetPrintTicket(IPartPrintTicket pPrintTicket)
        {
            pt = pPrintTicket;
        }

        private IPartPrintTicket pt;
        private string uri;
    }
}
