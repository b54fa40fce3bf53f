/*
 * Carries horizontal and vertical page resolution as integers and moves them to and from a print
 * ticket XML document through PrintTicketHandlers.PageResolutionPTHandler. RetrieveFrom reads into
 * a fresh instance and copies both values over. ApplyTo hands this instance to the handler's Set,
 * and RemoveFrom calls its Delete. Every call builds its own handler on the document it receives,
 * and the one-argument overloads discard the result code.
 */
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PrintTicketLib.Device.PrintSettingsData;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class PageResolutionData : IPrintTicketData
    {
        /// <summary>
        /// Both resolutions are 0 until set or retrieved.
        /// </summary>
        private int m_PageResolutionX;
        public int PageResolutionX
        {
            get { return this.m_PageResolutionX; }
            set { this.m_PageResolutionX = value; }
        }

        private int m_PageResolutionY;
        public int PageResolutionY
        {
            get { return this.m_PageResolutionY; }
            set { this.m_PageResolutionY = value; }
        }

        public override bool Equals(object obj)
        {
            // Both values must match exactly. 600 by 600 and 600 by 1200 are unequal, and so are
            // 600 by 1200 and 1200 by 600.
            return
                (obj == null || obj.GetType() != this.GetType()) ? false :
                    (
                        ((obj as PageResolutionData).PageResolutionX == this.PageResolutionX)
                    && ((obj as PageResolutionData).PageResolutionY == this.PageResolutionY)
                    );
        }

        public override int GetHashCode()
        {
            // Built from both resolutions only, so equal instances share a hash code.
            return PageResolutionX.GetHashCode() ^ PageResolutionY.GetHashCode();
        }
        #region IPrintTicketData Members
        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            PageResolutionData data = new PageResolutionData();

            // getData assigns result again, so this earlier value is always replaced.
            result = EPrintTicketResult.Success;

            // Values are copied only when getData succeeds, so this instance is otherwise left as
            // it was.
            bool bResult = getData( data, printTicket, out result);
            if (bResult)
            {
                this.PageResolutionX = data.PageResolutionX;
                this.PageResolutionY = data.PageResolutionY;
            }

            return bResult;
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            // The handler's Set receives this instance, so it writes the current X and Y.
            PageResolutionData data = this;

            return setData( data, printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            return removeData(printTicket, out result);
        }

        private bool getData(PageResolutionData data, System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Success and true are reported whenever the handler returns; exceptions from it
            // propagate unchanged.
            handlerUnit(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool setData(PageResolutionData data, System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;

            return true;
        }

        private bool removeData(System.Xml.XmlDocument printTicket, out EPrintTicketResult result)
        {
            handlerUnit(printTicket).Delete();
            result = EPrintTicketResult.Success;

            return true;
        }

        private IPrintTicketHandler<PageResolutionData> handlerUnit(System.Xml.XmlDocument printTicket)
        {
            // A new handler is built on the given document for each call.
            return new PrintTicketHandlers.PageResolutionPTHandler(printTicket);
        }
        #endregion
    }
}
