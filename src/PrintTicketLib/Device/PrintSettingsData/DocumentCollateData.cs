using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using System;
using System.Xml;

namespace PrintTicketLib.Device.PrintSettingsData
{
    /// <summary>
    /// Carries the collate setting. Each operation goes through a newly created
    /// DocumentCollatePTHandler bound to the given document.
    /// </summary>
    public class DocumentCollateData : IPrintTicketData
    {
        /// <summary>
        /// Member documentCollate
        /// Wrapper
        /// - Get/Set
        /// Param DocumentCollate
        /// - Gets/sets member
        /// </summary>
        private DocumentCollateSchema.EDocumentCollateOption documentCollate;
        public DocumentCollateSchema.EDocumentCollateOption DocumentCollate
        {
            get
            {
                return documentCollate;
            }
            set
            {
                documentCollate = value;
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Member isCollated
        /// Func expr property
        /// </summary>
        public bool IsCollated
        {
            get
            {
                return (DocumentCollate == PrintTicketLib.Device.PrintTicketSchema.DocumentCollateSchema.EDocumentCollateOption.Collated);
            }
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="DocumentCollateData"/> class.
        /// </summary>
        public DocumentCollateData()
        {
        }

        /// <summary>
        /// Returns and determines equality for two object instances.
        /// </summary>
        /// <param name="obj"> (Type: System.Object) </param>
        /// <returns> (Type: bool) </returns>
        public override bool Equals(object obj)
        {
            // Equal only when the runtime types are identical and the collate values match, so a
            // subclass instance never equals a base instance.
            return (((((obj != null) && (obj.GetType() == this.GetType())) &&
                        (obj as DocumentCollateData).DocumentCollate.Equals(this.DocumentCollate))));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns> (Type: int) </returns>
        public override int GetHashCode()
        {
            // Derived from the runtime type and the collate value, so instances that compare
            // equal hash the same.
            return (this.GetType().GetHashCode() ^ this.DocumentCollate.GetHashCode());
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// Reads into a temporary object and copies the value back only when the handler call
        /// reports success.
        /// </summary>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Set temporary package object.
            DocumentCollateData temporaryData = new DocumentCollateData();

            // Call subclss proccessing.
            // This returns false if retrieval fails.
            result = EPrintTicketResult.Success;
            bool subsuccess = this.RetrieveDataFromHandler(temporaryData, printTicket, out result);

            if (subsuccess)
            {
                // Store the retrieved values.
                this.DocumentCollate = temporaryData.DocumentCollate;
            }

            return subsuccess;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// Set is given this instance by reference; it is expected to replace any existing collate
        /// entry in the document itself.
        /// </summary>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Call sub-class processing.
            // This returns false if apply fails.
            DocumentCollateData package = this;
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
        /// Always reports success; any failure inside the handler surfaces as an exception instead
        /// of a false result.
        /// </summary>
        private bool RetrieveDataFromHandler(DocumentCollateData package, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.Handler(printTicket).Get(ref package);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool ApplyDataToHandler(DocumentCollateData package, XmlDocument printTicket, out EPrintTicketResult result)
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

        private IPrintTicketHandler<DocumentCollateData> Handler(XmlDocument printTicket)
        {
            return new PrintTicketHandlers.DocumentCollatePTHandler(printTicket);
        }
    }
}
