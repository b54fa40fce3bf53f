/*
 * Holds the input tray and binding position settings and moves them into, out of and away from an
 * XmlDocument print ticket. Each operation creates a new handler over the given document and
 * passes the data object to it. KMInputTrayData.Set removes any existing tray entry before
 * writing, and its Get copies back only the tray option. DocumentBindingPositionData is tied to a
 * feature name fixed at construction, and that name is passed to every handler it creates, so one
 * class can serve more than one binding feature.
 */
using System.Xml;
using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.TalbeDex.PrintTicketHandler;


namespace PrintTicketLib.TalbeDex
{
#region KMInputTrayData class (from KMADPrintTicket.cs)

    /// <summary>
    /// Class represents the PT input tray option.
    /// </summary>
    public class KMInputTrayData
    {
        /// <summary>
        /// Input tray option.
        /// </summary>
        public KMInputTraySchema.EInputTrayOption inputtray;

        /// <summary>
        /// The namespace to which the input tray belongs.
        /// </summary>
        public ElteVikTicketSchema.EKeywordNamespaceEnum eNamespace;


        /// <summary>
        /// Left null by the constructor and not read back by Get.
        /// </summary>
        public string bstrDevName;

        /// <summary>
        /// Defaults to the automatic tray in the public schema namespace.
        /// </summary>
        public KMInputTrayData()
        {
            inputtray = KMInputTraySchema.EInputTrayOption.InputTrayAuto;
            eNamespace = ElteVikTicketSchema.EKeywordNamespaceEnum.KNMSPublicSchemaKeywords;
        }

        /// <summary>
        /// Both null and empty count as not set.
        /// </summary>
        public bool IsTrayKMDevPTNameValid()
        {
            return (bstrDevName != null && bstrDevName.Length > 0 );
        }

        /// <summary>
        /// Method Set input tray value in print ticket.
        /// </summary>
        public bool Set(                     
            XmlDocument printTicket             
            )
        {
            // The existing tray entry is removed first, so SetData writes into a ticket without
            // it.
            Remove(printTicket);

            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);
            // The handler reads the fields of this instance.
            pptmgr.SetData(this);

            return true;
        }

        /// <summary>
        /// Overloaded Method to get the result of setting the input tray
        /// </summary>
        public bool Set(
            XmlDocument printTicket,
            out EPrintTicketResult result
            )
        {
            Remove(printTicket);

            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);
            pptmgr.SetData(this);
            
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Retrieve input tray value from print ticket
        /// </summary>
        public bool Get(                   
            XmlDocument printTicket         
            )
        {
            // temp starts with the constructor defaults, so any value the handler leaves unset
            // arrives here as InputTrayAuto.
            KMInputTrayData temp = new KMInputTrayData();
            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);
            
            pptmgr.GetData(temp);

            // Only the tray option is copied. This instance's eNamespace and bstrDevName keep
            // their values.
            inputtray = temp.inputtray;

            return true;
        }

        /// <summary>
        /// Overloaded Method to get the result of retrieving the input tray
        /// </summary>
        public bool Get(
            XmlDocument printTicket,
            out EPrintTicketResult result
            )
        {
            // Same read as the single-argument Get. The result is always Success, and failures
            // surface only as exceptions.
            KMInputTrayData temp = new KMInputTrayData();
            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);


            pptmgr.GetData(temp);

            inputtray = temp.inputtray;

            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Remove input tray value from print ticket.
        /// </summary>
        public bool Remove(                            
            XmlDocument printTicket 
            )
        {
            // Deletion is left entirely to the handler's DeleteData.
            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);
            pptmgr.DeleteData();

            return true;
        }

        /// <summary>
        /// Overloaded Method to get the result of removing the input tray.
        /// </summary>
        public bool Remove(
            XmlDocument printTicket,
            out EPrintTicketResult result
            )
        {
            KMInputTrayPthndlr pptmgr = new KMInputTrayPthndlr(printTicket);
            pptmgr.DeleteData();

            result = EPrintTicketResult.Success;
            return true;
        }


        /// <summary>
        /// Set input tray to Default value.
        /// </summary>
        public void SetDefault()
        {
            // Resets only the tray option. The namespace and device name are unchanged.
            inputtray = KMInputTraySchema.EInputTrayOption.InputTrayAuto;
        }
    }
#endregion

#region DocumentBindingPositionData class (from KMADPrintTicket.cs)

    /// <summary>
    /// Binding position and edge for one named feature, moved through BriroRoPthndlr.
    /// </summary>
    public class DocumentBindingPositionData : IPrintTicketData
    {
        /// <summary>
        /// Option for binding position.
        /// </summary>
        public BriroRoSchema.EBindingPositionOption bindingPosition;

        /// <summary>
        /// Option for binding edge.
        /// </summary>
        public BriroRoSchema.EBindingEdgeOption bindingEdge;

        /// <summary>
        /// featurename picks which ticket feature every later handler reads, writes or deletes. The
        /// edge starts as NoEdge and the position as Auto.
        /// </summary>
        public DocumentBindingPositionData(string featurename)
        {
            featureName = featurename;
            bindingPosition = BriroRoSchema.EBindingPositionOption.Auto;
            bindingEdge = BriroRoSchema.EBindingEdgeOption.NoEdge;
        }

        public bool IsLongEdge()
        {
            return (bindingEdge == BriroRoSchema.EBindingEdgeOption.LongEdge);
        }

        public bool IsShortEdge()
        {
            return (bindingEdge == BriroRoSchema.EBindingEdgeOption.ShortEdge);
        }

        /// <summary>
        /// Resets only the position. bindingEdge keeps its value.
        /// </summary>
        public void SetDefault()
        {
            bindingPosition = BriroRoSchema.EBindingPositionOption.Auto;
        }

        /// <summary>
        /// Swaps each side with its opposite: Left and Right, Top and Bottom. Any other value, such
        /// as Auto, is left unchanged.
        /// </summary>
        public void FlipBindingPosition()
        {
            switch (bindingPosition)
            {
                case BriroRoSchema.EBindingPositionOption.Left:
                    bindingPosition = BriroRoSchema.EBindingPositionOption.Right;
                    break;
                case BriroRoSchema.EBindingPositionOption.Right:
                    bindingPosition = BriroRoSchema.EBindingPositionOption.Left;
                    break;
                case BriroRoSchema.EBindingPositionOption.Top:
                    bindingPosition = BriroRoSchema.EBindingPositionOption.Bottom;
                    break;
                case BriroRoSchema.EBindingPositionOption.Bottom:
                    bindingPosition = BriroRoSchema.EBindingPositionOption.Top;
                    break;
            }
        }


        #region IPrintTicketData Members

        /// <summary>
        /// Unlike KMInputTrayData.Set, this does not call RemoveFrom first, so writing is left
        /// entirely to the handler's SetData.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket)
        {
            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.SetData(this);
            return true;
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // The temporary uses the same feature name and starts at Auto and NoEdge. Whatever the
            // handler leaves unset is copied back with those defaults.
            DocumentBindingPositionData temp = new DocumentBindingPositionData(featureName);

            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.GetData(temp);

            // Both the edge and the position are copied back from the handler's read.
            bindingEdge = temp.bindingEdge;
            bindingPosition = temp.bindingPosition;

            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            DocumentBindingPositionData temp = new DocumentBindingPositionData(featureName);

            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.GetData(temp);

            bindingEdge = temp.bindingEdge;
            bindingPosition = temp.bindingPosition;

            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.DeleteData();

            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            BriroRoPthndlr ppmgr =
                new BriroRoPthndlr(printTicket, featureName);

            ppmgr.DeleteData();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Assigned only in the constructor, so it stays the same for the life of the instance.
        /// </summary>
        private string featureName;
        #endregion
    }
    #endregion

}
