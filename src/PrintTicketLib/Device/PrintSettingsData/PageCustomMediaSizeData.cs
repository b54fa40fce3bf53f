/*
 * Holds a custom page width and height and moves them into and out of a print ticket. Each public
 * RetrieveFrom, ApplyTo and RemoveFrom overload ends in a private helper. That helper creates a
 * new PageCustomMediaSizePTHandler for the given document and calls its Get, Set or Delete. Equals
 * and GetHashCode compare the exact runtime type and both dimensions.
 */
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class PageCustomMediaSizeData : IPrintTicketData
    {
        private Int32 pageMediaSizeWidth;
        private Int32 pageMediaSizeHeight;

        public Int32 PageMediaSizeWidth
        {
            get { return this.pageMediaSizeWidth; }
            set { this.pageMediaSizeWidth = value; }
        }

        public Int32 PageMediaSizeHeight
        {
            get { return this.pageMediaSizeHeight; }
            set { this.pageMediaSizeHeight = value; }
        }

        #region Constructor

        public PageCustomMediaSizeData()
        {
        }
        #endregion

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived class never equals a
        /// base instance. Height is compared first, then width; both must match, e.g. 2100x2970
        /// equals 2100x2970 but not 2970x2100.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == this.GetType())
            {
                Int32 PmedSizeY = (obj as PageCustomMediaSizeData).PageMediaSizeHeight;

                if (PmedSizeY.Equals(this.PageMediaSizeHeight))
                {
                    return (obj as PageCustomMediaSizeData).PageMediaSizeWidth.Equals(this.PageMediaSizeWidth);
                }
            }

            return false;
        }

        /// <summary>
        /// Includes the runtime type's hash, so two instances that Equals treats as equal hash the
        /// same.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^
                this.PageMediaSizeHeight.GetHashCode() ^
                this.PageMediaSizeWidth.GetHashCode();
        }
        #region IPrintTicketData 成員

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// Reads into a fresh instance and copies both sizes onto this object only when the helper
        /// reports success. GetHandler returns true whenever Get does not throw, so in practice
        /// both fields are overwritten on every call that returns.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PageCustomMediaSizeData data = new PageCustomMediaSizeData();
            Boolean retVal = GetHandler(data, printTicket, out result);
            if (retVal == true)
            {
                this.PageMediaSizeWidth = data.PageMediaSizeWidth;
                this.PageMediaSizeHeight = data.PageMediaSizeHeight;
            }
            return retVal;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // data is the same reference as this, so any field the handler's Set writes on the
            // object it receives lands on this instance.
            PageCustomMediaSizeData data = this;
            return SetHandler(data, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;

            return RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemoveHandler(printTicket, out result);
        }

        #endregion

        #region Private Method

        private bool GetHandler(PageCustomMediaSizeData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPTHandler(printTicket).Get(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetHandler(PageCustomMediaSizeData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPTHandler(printTicket).Set(ref data);

            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveHandler(XmlDocument printTicket, out EPrintTicketResult result)
        {
            GetPTHandler(printTicket).Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// A new handler is created on every call, bound to the given document, so no state carries
        /// over between calls.
        /// </summary>
        private IPrintTicketHandler<PageCustomMediaSizeData> GetPTHandler(XmlDocument printTicket)
        {
            return new PageCustomMediaSizePTHandler(printTicket);
        }

        #endregion
    }
}
