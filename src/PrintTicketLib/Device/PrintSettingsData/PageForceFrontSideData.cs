/*
 * Holds the page force-front-side option and moves it between this object and a print ticket
 * XmlDocument. Each read, write or remove creates a new PageForceFrontSidePTHandler on the given
 * document and calls its Get, Set or Delete. The overloads without a result argument delegate to
 * the ones that have it, and every path reports Success and returns true.
 */
using System;

using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class PageForceFrontSideData : IPrintTicketData
    {
        public PageForceFrontSideSchema.EPageForceFrontSideOption PageForceFrontSide { get; set; }

        /// <summary>
        /// Equality requires exactly the same runtime type, so an instance of a subclass never
        /// equals a base instance. Only PageForceFrontSide is compared, and GetHashCode uses the
        /// same property so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj != null)
                   && (obj.GetType() == this.GetType())
                   && ((obj as PageForceFrontSideData).PageForceFrontSide.Equals(PageForceFrontSide));
        }

        public override int GetHashCode()
        {
            return PageForceFrontSide.GetHashCode();
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler fills a fresh instance, and its value is copied into this object only
            // when the read reports success. On failure this object keeps its previous value.
            PageForceFrontSideData data = new PageForceFrontSideData();
            result = EPrintTicketResult.Success;
            bool check = GetPageForceFrontSideData(data, printTicket, out result);
            if (check)
            {
                this.PageForceFrontSide = data.PageForceFrontSide;
            }
            return check;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);

        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // In a class, this cannot be passed by ref, so it is first copied into a local that
            // refers to the same object.
            PageForceFrontSideData data = this;
            return SetPageForceFrontSideData(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemovePageForceFrontSide(printTicket, out result);
        }    
    	
        private bool GetPageForceFrontSideData(PageForceFrontSideData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPageForceFrontSideItf(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }
        
        private bool SetPageForceFrontSideData(PageForceFrontSideData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPageForceFrontSideItf(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemovePageForceFrontSide(XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPageForceFrontSideItf(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A new handler is built on every call and bound to the given document; no handler is kept
        /// between calls.
        /// </summary>
        private IPrintTicketHandler<PageForceFrontSideData> GetPageForceFrontSideItf(XmlDocument printTicket)
        {
            return (new PageForceFrontSidePTHandler(printTicket));
        }
    }
}
