/*
 * Reads, writes and deletes one named property of a print ticket. The name is fixed when the
 * handler is created, so one instance serves exactly one property.
 */
using System;
using System.Xml;
using PrintTicketLib.TalbeDex;

namespace PrintTicketLib
{
    public class KMPropertyDataPthndlr : PTHandler
    {
        string m_strPropertyFeature;

        public KMPropertyDataPthndlr(XmlDocument printTicket, string propertyFeature)
            : base(ref printTicket)
        {
            m_strPropertyFeature = propertyFeature;
        }

        public void Get(ref KMPropertyData data)
        {
            // Any exception during the read yields an empty value, so callers cannot tell a failed
            // read from an empty property.
            try
            {
                string strPropertyValue;
                this.GetDevmodePropertyValue(m_strPropertyFeature, out strPropertyValue);
                data.PropertyValue = strPropertyValue;
            }
            catch (Exception)
            {
                data.PropertyValue = string.Empty;
            }
        }

        /// <summary>
        /// Writes the value as a string property in the devmode namespace, where Get reads it. An
        /// empty value writes nothing.
        /// </summary>
        public void Set(ref KMPropertyData data)
        {
            // Deleting first makes Set replace the property rather than add a second one beside
            // it.
            Delete();
            XmlElement propertyElement;
            CreatePropertyElement(ElteVikTicketSchema.EKeywordNamespaceEnum.KNKMDevmode, m_strPropertyFeature,
                ElteVikTicketSchema.SCHEMA_STRING, data.PropertyValue, out propertyElement);
            AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, propertyElement);
        }

        public void Delete()
        {
            // Delete removes by name alone, as Set does before writing.
            DeleteProperty(m_strPropertyFeature);
        }
    }
}
