using System;
using System.Linq;
using System.Xml;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PTHandler;
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Holds one binding-edge setting and reads, writes or removes it in an XML print ticket
    /// through DocumentBindingPTHandler.
    /// </summary>
    public class DocumentBindingEdgeData : IPrintTicketData
    {
        private PrintTicketLib.Device.PrintTicketSchema.DocumentBindingEdgeSchema.EDocumentBindingOption
            m_DocumentBindingBindingEdgesOption;

        /// <summary>
        /// Gets or sets the Document Binding Edge: One of the enumerated edge setting.
        /// </summary>
        public PrintTicketLib.Device.PrintTicketSchema.
            DocumentBindingEdgeSchema.EDocumentBindingOption BindingEdge
        {
            get { return m_DocumentBindingBindingEdgesOption; }
            set { m_DocumentBindingBindingEdgesOption = value; }
        }

        public DocumentBindingEdgeData()
        {
        }

        public override bool Equals(object obj)
        {
            // Exact type comparison means a subclass instance never equals a base instance, even
            // with the same edge.
            if ((obj != null) && GetType() == obj.GetType())
            {
                DocumentBindingEdgeData tmp = obj as DocumentBindingEdgeData;
                if (BindingEdge.Equals(tmp.BindingEdge))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hashes only BindingEdge, the same field Equals compares, so equal objects hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return BindingEdge.GetHashCode();
        }

        #region Get / Set (PrintTicket)

        /// <summary>
        /// This function retrieves the DocumentBindingEdge object from a print ticket
        /// xml doc.
        /// </summary>
        /// <param name="printTicket">XmlDoc that contains the print ticket</param>
        /// <returns>True -> successfully retrieved the value
        /// <returns>False -> incapable to find the printticket value within
        /// parameter</returns>
        /// <remarks>
        /// returns false within inability to retrieve print ticket property from
        /// print ticket doc or if there's no DocumentBindingEdge within the xml doc
        /// </remarks>
        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            PrintTicketLib.EPrintTicketResult resultTmp;
            return RetrieveFrom(printTicket, out resultTmp);
        }

        /// <summary>
        /// This function retrieves the DocumentBindingEdge object from a print ticket
        /// xml doc.
        /// </summary>
        /// <param name="printTicket">XmlDoc that contains the print ticket</param>
        /// <param name="result">Contains error code if false.  If True, this parameter
        /// should be discarded.  For extended error information, see description
        /// of return values, below.</param>
        /// <returns>True -> successfully retrieved the value
        /// <returns>False -> incapable to find the printticket value within
        /// parameter</returns>
        /// <remarks>
        /// returns false within inability to retrieve print ticket property from
        /// print ticket doc or if there's no DocumentBindingEdge within the xml doc
        /// </remarks>
        public bool RetrieveFrom(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            // Reads into a fresh object so this instance keeps its edge unless the read reports
            // success.
            DocumentBindingEdgeData tmp = new DocumentBindingEdgeData();

            bool success = PrintTicketGet(tmp, printTicket, out result);
            if (success)
            {
                BindingEdge = tmp.BindingEdge;
            }

            return success;
        }

        /// <summary>
        /// This function applies a DocumentBindingEdge object into a printticket.
        /// </summary>
        /// <param name="printTicket">XmlDoc to contain the print ticket</param>
        /// <returns>
        /// returns false of unable to find DocumentBindingEdge within printTicket doc..
        /// </returns>
        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            PrintTicketLib.EPrintTicketResult resultTmp;
            return ApplyTo(printTicket, out resultTmp);
        }

        /// <summary>
        /// This function applies a DocumentBindingEdge object into a printticket.
        /// </summary>
        /// <param name="printTicket">Contains the print ticket</param>
        /// <param name="result">
        /// Contains error code if false.  If True, this parameter
        /// should be discarded.  For extended error information, see description
        /// of return values, below. 
        /// </param>
        /// <returns>
        /// returns false of unable to find DocumentBindingEdge within printTicket doc..
        /// </returns>
        public bool ApplyTo(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            // Set receives the field by reference, but the handler works on this instance's own
            // value.
            DocumentBindingEdgeData tmp = this;

            return PrintTicketSet(tmp, printTicket, out result);
        }

        /// <summary>
        /// This function removes the DocumentBindingEdge object from a printticket.
        /// </summary>
        /// <param name="printTicket">XmlDoc to contain the print ticket</param>
        /// <returns>
        /// Technically if nothing is given, it succeeds here.
        /// </returns>
        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            PrintTicketLib.EPrintTicketResult resultTmp;
            return RemoveFrom(printTicket, out resultTmp);
        }

        /// <summary>
        /// This function removes the DocumentBindingEdge object from a printticket.
        /// </summary>
        /// <param name="printTicket">Contains the print ticket</param>
        /// <param name="result">
        /// Contains error code if false.  If True, this parameter
        /// should be discarded.  For extended error information, see description
        /// of return values, below. 
        /// </param>
        /// <returns>
        /// Technically if nothing is given, it succeeds here.
        /// </returns>
        public bool RemoveFrom(System.Xml.XmlDocument printTicket, out PrintTicketLib.EPrintTicketResult result)
        {
            return PrintTicketDelete(printTicket, out result);
        }
        
        //! <summary>
        //! Private function that actually gets the information from printticket
        //! </summary>
        private bool PrintTicketGet(DocumentBindingEdgeData tmp
                                    , System.Xml.XmlDocument printTicket
                                    , out PrintTicketLib.EPrintTicketResult result)
        {
            // A new handler is built on every call, so no state is kept between reads and writes.
            IPrintTicketHandler<DocumentBindingEdgeData> ptHndlr = GetPTHandler(printTicket);
            ptHndlr.Get(ref tmp);

            // Success is reported unconditionally; a missing feature still returns true with
            // whatever value the handler produced.
            result = PrintTicketLib.EPrintTicketResult.Success;
            return true;
        }

        //! <summary>
        //! Private function that sets the information into the printticket
        //! </summary>
        private bool PrintTicketSet(DocumentBindingEdgeData tmp
                                    , System.Xml.XmlDocument printTicket
                                    , out PrintTicketLib.EPrintTicketResult result)
        {
            IPrintTicketHandler<DocumentBindingEdgeData> ptHndlr = GetPTHandler(printTicket);
            ptHndlr.Set(ref tmp);

            // True is returned whenever Set returns without throwing.
            result = PrintTicketLib.EPrintTicketResult.Success;
            return true;
        }

        //! <summary>
        //! Private function that removes the DocumentBindingEdge from the printticket.
        //! </summary>
        private bool PrintTicketDelete(System.Xml.XmlDocument printTicket,
            out PrintTicketLib.EPrintTicketResult result)
        {
            IPrintTicketHandler<DocumentBindingEdgeData> ptHndlr = GetPTHandler(printTicket);
            ptHndlr.Delete();

            // Deleting a feature that is absent still reports success.
            result = PrintTicketLib.EPrintTicketResult.Success;
            return true;
        }

        //! <summary>
        //! Gets the print ticket handler corresponding to the handler that will
        //! accomplish the task needed.
        //! </summary>
        private IPrintTicketHandler<DocumentBindingEdgeData> GetPTHandler(System.Xml.XmlDocument printTicket)
        {
            return new DocumentBindingPTHandler(printTicket);
        }

        #endregion

    }
}
