/*
 * Carries one string value for a print ticket feature whose name is fixed at construction, and
 * moves that value in and out of an XML print ticket. Each IPrintTicketData method creates a
 * KMPropertyDataPthndlr for the same feature name and calls its Get, Set or Delete. The overloads
 * without a result call the ones with it, and every path reports success. KMFrontCoverPropertyData
 * binds the name to the front cover feature.
 */
using System.Xml;
using PrintTicketHandlers;

namespace PrintTicketLib.TalbeDex
{
    public partial class KMPropertyData : IPrintTicketData
    {
        /// <summary>
        /// This is the feature name handed to each handler, and only the constructor sets it.
        /// </summary>
        private string PROPERTY_FEATURE = string.Empty;

        public string PropertyValue { get; set; }

        /// <summary>
        /// コンストラクタの実装
        /// </summary>
        public KMPropertyData(string propertyFeature)
        {
            this.PROPERTY_FEATURE = propertyFeature;
            // A new instance starts with the not-overwrite marker value from StringTable.
            this.PropertyValue = StringTable.NotOverwritePropertyValue();
        }

        public bool IsDriver()
        {
            // Any value other than the PmSetting variant of the not-overwrite marker, including
            // unrecognised ones, returns true.
            return this.PropertyValue != StringTable.NotOverwritePropertyValuePmSetting();
        }

        #region IPrintTicketData の実装

        public bool RetrieveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The handler fills a fresh instance and only its value is copied back, so if Get
            // throws, this instance keeps its previous value.
            KMPropertyData inData = new KMPropertyData(this.PROPERTY_FEATURE);
            KMPropertyDataPthndlr dataPthndlr = new KMPropertyDataPthndlr(printTicket, this.PROPERTY_FEATURE);
            dataPthndlr.Get(ref inData);
            this.PropertyValue = inData.PropertyValue;

            result = EPrintTicketResult.Success;
            return true;
        }

        public bool ApplyTo(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Set takes its argument by ref, and this cannot be passed by ref in a class, so a
            // local holds the reference.
            KMPropertyData outData = this;
            KMPropertyDataPthndlr dataPthndlr = new KMPropertyDataPthndlr(printTicket, this.PROPERTY_FEATURE);
            dataPthndlr.Set(ref outData);

            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(System.Xml.XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            KMPropertyDataPthndlr dataPthndlr = new KMPropertyDataPthndlr(printTicket, this.PROPERTY_FEATURE);
            dataPthndlr.Delete();

            result = EPrintTicketResult.Success;
            return true;
        }

        #endregion
    }

    public class KMFrontCoverPropertyData : KMPropertyData
    {
        public KMFrontCoverPropertyData() : base (StringTable.FrontCoverFeature())
        {
        }
    }
}
