/*
 * Holds a page media type as an option name with its namespace and a pre-punched marker, and moves
 * it between this object and a print ticket through a PageMediaTypePTHandler made for each call.
 * On retrieval, the values read pass through an optional static converter, which can rewrite the
 * media type and its namespace before they are stored. Applying hands this object to the handler
 * without conversion, and removing hands it nothing. The public methods without a result forward
 * to the overloads that return one.
 */
using System;
using System.Xml;

using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public partial class PageMediaTypeData : IPrintTicketData
    {

        /// <summary>
        /// A hook that turns a media type read from the ticket into an option name and a namespace
        /// URI; it is static, so one converter set anywhere applies to every instance's
        /// RetrieveFrom.
        /// </summary>
        public delegate void ConvertCustomMediaTypeDelegate(string mediaType, out string namespaceUri, out string option);
        static public ConvertCustomMediaTypeDelegate ConvertCustomMediaTypeMethod;

        private string mNamespace;
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }

        private string mPageMediaType;
        public string PageMediaType
        {
            get { return mPageMediaType; }
            set { mPageMediaType = value; }
        }

        private string mPrePunched;
        public string PrePunched
        {
            get
            {
                return mPrePunched;
            }
            set
            {
                mPrePunched = value;
            }
        }

        /// <summary>
        /// The marker is either the pre-punched constant or null, so IsPrePunched is true only
        /// after SetPrePunched(true) or when PrePunched has been given exactly that constant.
        /// </summary>
        public void SetPrePunched(bool isPrePunched)
        {
            if (isPrePunched)
            {
                mPrePunched = PageMediaTypeSchema.PAGEMEDIATYPE_PREPUNCHED_ON;
            }
            else
            {
                mPrePunched = null;
            }
        }

        public bool IsPrePunched()
        {
            return mPrePunched == PageMediaTypeSchema.PAGEMEDIATYPE_PREPUNCHED_ON;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
                return false;
            // Equality looks only at PageMediaType, and GetHashCode uses the same field.
            return string.Equals((obj as PageMediaTypeData).PageMediaType, PageMediaType);
        }

        /// <summary>
        /// A null media type hashes to 0, and Equals treats two nulls as equal, so the two stay
        /// consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return PageMediaType == null ? 0 : PageMediaType.GetHashCode();
        }

        // Interface method
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RetrieveFrom(printTicket, out ret);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PageMediaTypeData mediaData = new PageMediaTypeData();
            result = EPrintTicketResult.Success;
            bool bValid = RetrieveFromInternal(mediaData, printTicket, out result);
            if (bValid)
            {
                // Namespace and PrePunched come straight from the read; only the media type goes
                // through the converter.
                Namespace = mediaData.Namespace;
                PrePunched = mediaData.PrePunched;
                if (ConvertCustomMediaTypeMethod != null)
                {
                    string option,ns;
                    ConvertCustomMediaTypeMethod(mediaData.PageMediaType,out ns,out option);
                    PageMediaType = option;
                    // Only an empty ns keeps the namespace read from the ticket; any other value,
                    // null included, replaces it. For example, a converter that returns option X
                    // with ns "" keeps the ticket's namespace but stores X.
                    if (ns != "")
                        Namespace = ns;
                }
                else
                {
                    // Without a converter, the media type is stored as it was read.
                    PageMediaType = mediaData.PageMediaType;
                }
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
            // Set receives the current values, including a converted media type and namespace if
            // RetrieveFrom stored them.
            PageMediaTypeData mediaData = this;
            return ApplyToInternal(mediaData, printTicket, out result);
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

        bool RetrieveFromInternal(PageMediaTypeData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and mediaType is not modified
        }

        bool ApplyToInternal(PageMediaTypeData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and mediaType is not applied to PrintTicket
        }

        bool RemoveFromInternal(XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and mediaType is not deleted in PrintTicket
        }

        IPrintTicketHandler<PageMediaTypeData> getSpecificPTHandler(XmlDocument printTicket)
        {
            return new PageMediaTypePTHandler(printTicket);
        }
    }
}
