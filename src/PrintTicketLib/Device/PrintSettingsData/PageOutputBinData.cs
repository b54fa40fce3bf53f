/*
 * Carries a page output bin name and its namespace, and moves both to and from a print ticket XML
 * document through PageOutputBinPTHandler. RetrieveFrom fills a fresh instance through the
 * handler's Get and copies both strings across. ApplyTo passes this instance to Set, and
 * RemoveFrom calls Delete. Every call makes its own handler, and the one-argument overloads drop
 * the result code.
 */
using System;
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.Device.PTHandler;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class PageOutputBinData : IPrintTicketData
    {
        private string m_Namespace;
        public string Namespace
        {
            get { return this.m_Namespace; }
            set { this.m_Namespace = value; }
        }

        private string m_PageOutputBin;
        public string PageOutputBin
        {
            get { return this.m_PageOutputBin; }
            set { this.m_PageOutputBin = value; }
        }

        public override bool Equals(object obj)
        {
            // Both strings are compared ordinally with null-safe String.Equals, so a null and an
            // empty bin name differ.
            return
                (obj == null || obj.GetType() != this.GetType()) ? false :
                    (
                        String.Equals((obj as PageOutputBinData).PageOutputBin, this.PageOutputBin)
                    && String.Equals((obj as PageOutputBinData).Namespace, this.Namespace)
                    );
        }

        public override int GetHashCode()
        {
            // Combines the hashes of both strings, so equal instances share a hash code.
            return (PageOutputBin == null ? 0 : PageOutputBin.GetHashCode())
                ^ (Namespace == null ? 0 : Namespace.GetHashCode());
        }
        #region IPrintTicketData Members
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a separate instance keeps this object unchanged unless getData reports
            // success.
            PageOutputBinData data = new PageOutputBinData();

            bool bResult = getData(data, printTicket, out result);
            if (bResult)
            {
                this.Namespace = data.Namespace;
                this.PageOutputBin = data.PageOutputBin;
            }

            return bResult;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Set gets this instance itself, so the values written are exactly the current
            // properties.
            PageOutputBinData data = this;

            return setData(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return removeData(printTicket, out result);
        }

        private bool getData(PageOutputBinData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The result is Success whenever the handler returns normally; exceptions are not
            // caught.
            handlerUnit(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool setData(PageOutputBinData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool removeData(XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Delete();
            result = EPrintTicketResult.Success;

            return true;
        }

        private IPrintTicketHandler<PageOutputBinData> handlerUnit(XmlDocument printTicket)
        {
            // Each call gets a new handler on the document it was given.
            return new PageOutputBinPTHandler(printTicket);
        }
        #endregion
    }
}
