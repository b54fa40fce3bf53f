using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PTHandler;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Carries the duplex setting, following the same read, apply and remove pattern as the collate
    /// data.
    /// </summary>
    public class PageDuplexData : IPrintTicketData
    {
        /// <summary>
        /// Member pageDuplex
        /// Wrapper
        /// - Get/Set
        /// Param PageDuplex
        /// - Gets/sets member
        /// </summary>
        private PageDuplexSchema.EPageDuplexOption pageDuplex;
        public PageDuplexSchema.EPageDuplexOption PageDuplex
        {
            get
            {
                return pageDuplex;
            }
            set
            {
                pageDuplex = value;
            }
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="PageDuplexData"/> class.
        /// </summary>
        public PageDuplexData()
        {
        }

        /// <summary>
        /// Returns and determines equality for two object instances.
        /// </summary>
        /// <param name="obj"> (Type: System.Object) </param>
        /// <returns> (Type: bool) </returns>
        public override bool Equals(object obj)
        {
            // Equal only when the runtime types are identical and the duplex values match.
            return (((((obj != null) && (obj.GetType() == this.GetType())) &&
                        (obj as PageDuplexData).PageDuplex.Equals(this.PageDuplex))));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns> (Type: int) </returns>
        public override int GetHashCode()
        {
            // Based only on the duplex value, so equal instances produce the same hash code.
            return this.PageDuplex.GetHashCode();
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// This instance keeps its old value unless the handler call reports success.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Set temporary package object.
            PageDuplexData temporaryData = new PageDuplexData();

            // Call subclss proccessing.
            // This returns false if retrieval fails.
            result = EPrintTicketResult.Success;
            bool subsuccess = this.RetrieveDataFromHandler(temporaryData, printTicket, out result);

            if (subsuccess)
            {
                // Store the retrieved values.
                this.PageDuplex = temporaryData.PageDuplex;
            }

            return subsuccess;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Call sub-class processing.
            // This returns false if apply fails.
            PageDuplexData package = this;
            return this.ApplyDataToHandler(package, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Call clss proccessing.
            // This returns false if remove fails.
            return this.RemoveDataFromHandler(printTicket, out result);
        }

        /// <summary>
        /// Always returns true with Success; handler errors propagate as exceptions.
        /// </summary>
        private bool RetrieveDataFromHandler(PageDuplexData package, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.Handler(printTicket).Get(ref package);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool ApplyDataToHandler(PageDuplexData package, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.Handler(printTicket).Set(ref package);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveDataFromHandler(XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.Handler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        private IPrintTicketHandler<PageDuplexData> Handler(XmlDocument printTicket)
        {
            return new PageDuplexPTHandler(printTicket);
        }
    }
}
