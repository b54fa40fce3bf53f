/*
 * Holds a copy count and moves it between this object and a print ticket through a
 * PageCopiesHandler made for each call, whose Get, Set and Delete do the work. The count starts at
 * 0 and is stored as given. No range is checked here, so zero or negative counts reach the handler
 * unchanged. Each method without a result forwards to the overload that has one.
 */
using System.Xml;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class PageCopiesData : IPrintTicketData
    {
        /// <summary>
        /// 0 is the value before any retrieval, and also what a fresh read instance holds until the
        /// handler fills it.
        /// </summary>
        private int mCopies = 0;
        public int PageCopies
        {
            get
            {
                return mCopies;
            }
            set
            {
                mCopies = value;
            }
        }

        public PageCopiesData()
        {
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
                return false;
            // Two objects are equal when they are of exactly the same type and hold the same
            // count, for example two instances that both hold 3.
            return ((obj as PageCopiesData).PageCopies == PageCopies);
        }

        public override int GetHashCode()
        {
            // The hash uses only PageCopies, matching Equals.
            return PageCopies.GetHashCode();
        }

        // Interface method
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RetrieveFrom(printTicket, out ret);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a separate object keeps this count unchanged if the handler throws;
            // when the internal step returns true, the count that was read replaces it.
            PageCopiesData copiesData = new PageCopiesData();
            // RetrieveFromInternal assigns result again, so this first value is replaced before it
            // is returned.
            result = EPrintTicketResult.Success;
            bool bValid = RetrieveFromInternal(copiesData, printTicket, out result);
            if (bValid)
            {
                this.PageCopies = copiesData.PageCopies;
            }
            return bValid;
        }

        // Interface method
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return ApplyTo(printTicket, out ret);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler's Set works on this object's current count.
            PageCopiesData copiesData = this;
            return ApplyToInternal(copiesData, printTicket, out result);
        }

        // Interface method
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RemoveFrom(printTicket, out ret);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemoveFromInternal(printTicket, out result);
        }

        bool RetrieveFromInternal(PageCopiesData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and Copies is not modified
        }

        bool ApplyToInternal(PageCopiesData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and Copies is not applied to PrintTicket
        }

        bool RemoveFromInternal(XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and Copies is not deleted in PrintTicket
        }

        IPrintTicketHandler<PageCopiesData> getSpecificPTHandler(XmlDocument printTicket)
        {
            return new PageCopiesHandler(printTicket);
        }
    }
}
