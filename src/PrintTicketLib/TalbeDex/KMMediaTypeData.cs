/*
 * Holds one media type option and moves it between this object and a print ticket through
 * KMMediaTypePthndlr, with a new handler created on the given document in every method. Retrieve
 * fills a new instance and copies its value, Apply removes the existing feature before writing
 * this object's value, and Remove only deletes it. Every method returns true, and the overloads
 * with a result also set Success. The field starts at MediaTypeAny, which is the value SetDefault
 * restores.
 */
using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using System.Xml;

namespace PrintTicketLib.TalbeDex
{
    public class KMMediaTypeData : IPrintTicketData
    {
        #region Instance Fields
        //--------------------------------------------------------------------
        // Public data members
        //--------------------------------------------------------------------

        public KMMediaTypeSchema.EMediaTypeOption mediatype;

        #endregion
        #region Constructors
        //--------------------------------------------------------------------
        // Constructors
        //--------------------------------------------------------------------

        public KMMediaTypeData()
        {
            // Initialise to default values.
            mediatype = KMMediaTypeSchema.EMediaTypeOption.MediaTypeAny;
        }
        #endregion

        #region Default Values
        /// <summary>
        /// This gives the same value as the constructor.
        /// </summary>
        public void SetDefault()
        {
            mediatype = KMMediaTypeSchema.EMediaTypeOption.MediaTypeAny;
        }
        #endregion
        #region Public Methods
        public bool ApplyTo(XmlDocument printTicket)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);

            // RemoveFrom uses a handler of its own, and this one is created only after the
            // removal, on the same document.
            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);
            handler.SetData(this);
            return true;
        }

        /// <summary>
        /// These are the same steps as the one-argument overload, and result is always Success.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Remove existing portion of PrintTicket, we are going to recreate.
            this.RemoveFrom(printTicket);

            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);
            handler.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // The handler fills a new object that starts at MediaTypeAny, so if the handler leaves
            // mediatype unset, this object gets MediaTypeAny instead of keeping its old value.
            KMMediaTypeData data = new KMMediaTypeData();
            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);

            handler.GetData(data);
            this.mediatype = data.mediatype;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMMediaTypeData data = new KMMediaTypeData();
            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);

            handler.GetData(data);
            this.mediatype = data.mediatype;
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);
            // Removes the media type feature from the document without changing this object's
            // field.
            handler.DeleteData();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            PrintTicketHandler.KMMediaTypePthndlr handler = new PrintTicketHandler.KMMediaTypePthndlr(printTicket);
            handler.DeleteData();
            result = EPrintTicketResult.Success;
            return true;
        }

        #endregion
    }
}
