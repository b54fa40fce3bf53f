/*
 * Holds a single page orientation, Portrait by default, and moves it to and from a print ticket
 * XML document through KMPageOrientationPTHandler. ApplyTo first removes the existing orientation
 * and then has a new handler write this instance. RetrieveFrom reads into a fresh instance and
 * copies its orientation, and RemoveFrom has a handler delete it. Each call builds its own handler
 * on the document given, and every overload returns true, the result variants also reporting
 * Success.
 */
using System.Xml;
using PrintTicketLib;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex
{
    public class KMPageOrientationData : IPrintTicketData
    {
        #region IPrintTicketData

        private PageOrientationDataSchema.EOrientationOption m_opt;
        public PageOrientationDataSchema.EOrientationOption Orientation
        {
            get { return m_opt; }
            set { m_opt = value; }
        }
        public KMPageOrientationData()
        {
            Orientation = PageOrientationDataSchema.EOrientationOption.Portrait;
        }

        /// <summary>
        /// Copies only the orientation; passing null throws NullReferenceException.
        /// </summary>
        public KMPageOrientationData(KMPageOrientationData copy)
        {
            this.Orientation = copy.Orientation;
        }

        public bool IsPortrait()
        {
            bool bIsPort = false;
            if (this.Orientation == PageOrientationDataSchema.EOrientationOption.Portrait)
            {
                bIsPort = true;
            }

            return bIsPort;
        }
        public void SwitchOrientation()
        {
            if ((int)this.Orientation == 0)
                this.Orientation = PageOrientationDataSchema.EOrientationOption.Portrait;
            else
                this.Orientation = PageOrientationDataSchema.EOrientationOption.EOrientationOptionMin;
        }

        public void DebugPrint()
        {
        }
        #region IPrintTicketData Members

        public bool ApplyTo(XmlDocument printTicket)
        {
            // RemoveFrom runs first, so whatever DeleteData removes is gone before SetData writes
            // this orientation.
            RemoveFrom(printTicket);

            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.SetData(this);
            return true;
            
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            RemoveFrom(printTicket);
            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // Reading into a fresh object means that if GetData sets nothing, the result is the
            // Portrait default, not this instance's old value.
            KMPageOrientationData umpgData = new KMPageOrientationData();
            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.GetData(umpgData);
            this.Orientation = umpgData.Orientation;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Same steps as the overload above, with result set to Success after the copy.
            KMPageOrientationData umpgData = new KMPageOrientationData();
            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.GetData(umpgData);
            this.Orientation = umpgData.Orientation;
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.DeleteData();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMPageOrientationPTHandler handler = new KMPageOrientationPTHandler(printTicket);
            handler.DeleteData();
            result = EPrintTicketResult.Success;
            return true;
        }
        #endregion
        #endregion
    }
}
