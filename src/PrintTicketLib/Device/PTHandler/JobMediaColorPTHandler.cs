/*
 * Reads and writes the job media color as a named feature of a print ticket, passing the option
 * name through as a plain string that is not checked against any table. Set calls Delete before
 * appending, so the new feature replaces the old one.
 */
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;

namespace PrintTicketLib.Device.PTHandler
{
    public class JobMediaColorPTHandler : PrintTicketLib.PTHandler, IPrintTicketHandler<JobMediaColorData>
    {
        public JobMediaColorPTHandler(XmlDocument printTicket) : base(ref printTicket) { }

        public void Get(ref JobMediaColorData data)
        {
            data.JobMediaColor = GetMediaJobColor();
        }

        public void Set(ref JobMediaColorData data)
        {
            this.Delete();
            this.AppendNodeToFeature(ElteVikTicketSchema.PRINTTICKET_NAME, this.SetMediaJobColor(data.JobMediaColor));
        }

        public void Delete()
        {
            base.DeleteKmFeature(JobMediaColorSchema.JOBMEDIACOLOR_FEATURE);
        }

        private string GetMediaJobColor()
        {
            string keyValue;
            this.GetKmFeatureValue(JobMediaColorSchema.JOBMEDIACOLOR_FEATURE, out keyValue);
            // The namespace prefix is removed, so Get returns the bare option name, which is the
            // same form Set writes back.
            this.StripNamespacePrefix(ref keyValue);
            return keyValue;
        }

        private XmlElement SetMediaJobColor(string mediaJobColor)
        {
            XmlElement jobMediaColor;
            XmlElement mediaJobColorParamRef;
            this.CreateKmNamedFeature(JobMediaColorSchema.JOBMEDIACOLOR_FEATURE, mediaJobColor, out jobMediaColor, out mediaJobColorParamRef);
            return jobMediaColor;
        }
    }
}
