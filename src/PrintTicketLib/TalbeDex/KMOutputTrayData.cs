/*
 * Holds one output tray option and moves it between this object and a print ticket through
 * KMOutputTrayPthndlr, with a new handler built on the document in each method. Apply removes the
 * existing feature before the handler writes this object's value, Retrieve reads into a new
 * instance and copies its tray value, and Remove deletes the feature. Each method returns true,
 * and the result overloads report Success. The field defaults to OutputTrayAuto, both in the
 * constructor and in SetDefault.
 */
using PrintTicketLib.TalbeDex.Schema;
using System.Xml;

namespace PrintTicketLib.TalbeDex
{
    public class KMOutputTrayData : IPrintTicketData
    {
        #region Instance Fields
        //--------------------------------------------------------------------
        // Public data members
        //--------------------------------------------------------------------

        public KMOutputTraySchema.EOutputTrayOption outputtray;

        #endregion
        #region Constructors
        //--------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------

        public KMOutputTrayData()
        {
            // Initialise to default values.
            outputtray = KMOutputTraySchema.EOutputTrayOption.OutputTrayAuto;
        }
        #endregion
        #region Public Methods
        public bool ApplyTo(XmlDocument printTicket)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);

            // This handler is a different one from the handler RemoveFrom just used, and it works
            // on the same document after the deletion.
            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);
            handler.SetData(this);
            return true;
        }

        /// <summary>
        /// This does the same as the overload above and also sets result to Success.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);

            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);
            handler.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // The new object starts at OutputTrayAuto, so a tray value the handler does not set
            // comes back as OutputTrayAuto, not as this object's earlier value.
            KMOutputTrayData data = new KMOutputTrayData();
            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);

            handler.GetData(data);
            this.outputtray = data.outputtray;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMOutputTrayData data = new KMOutputTrayData();
            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);

            handler.GetData(data);
            this.outputtray = data.outputtray;
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);
            // Only the document changes; the outputtray field stays as it was.
            handler.DeleteData();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PrintTicketHandler.KMOutputTrayPthndlr handler = new PrintTicketHandler.KMOutputTrayPthndlr(printTicket);
            handler.DeleteData();
            result = EPrintTicketResult.Success;
            return true;
        }

        public void SetDefault()
        {
            // This matches the constructor's default, so a reset object compares with a newly
            // built one.
            outputtray = KMOutputTraySchema.EOutputTrayOption.OutputTrayAuto;
        }

        #endregion
    }
}
