/*
 * Holds a media colour as a plain string and reads, writes or removes it in a print ticket XML
 * document. It does this through a JobMediaColorPTHandler built for each call. RetrieveFrom fills
 * a temporary instance and copies the colour only when Retrieve returns true. ApplyTo hands this
 * instance to the handler's Set, and RemoveFrom calls its Delete. All three report Success once
 * the handler call returns, so problems surface only as exceptions.
 */
namespace PrintTicketLib.Device.PrintSettingsData
{
    using PrintTicketLib;
    using PrintTicketLib.Device.PTHandler;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public class JobMediaColorData : IPrintTicketData
    {
        /// <summary>
        /// Not initialised, so a new instance holds null until the colour is set or retrieved.
        /// </summary>
        private string jobMediaColor;

        public string JobMediaColor
        {
            get
            {
                return this.jobMediaColor;
            }
            set
            {
                this.jobMediaColor = value;
            }
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type and compares colours with string ==, which is
            // ordinal and case-sensitive. Two null colours count as equal.
            return (((obj != null) && (obj.GetType() == base.GetType())) && (((obj as JobMediaColorData).JobMediaColor == this.JobMediaColor)));
        }

        public override int GetHashCode()
        {
            // A null colour hashes to 0.
            return (this.JobMediaColor == null ? 0 : this.JobMediaColor.GetHashCode());
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // The temporary starts with a null colour; whatever the handler's Get writes there is
            // copied back on success.
            JobMediaColorData data = new JobMediaColorData();
            bool flag = this.Retrieve(data, printTicket, out result);
            if (flag)
            {
                this.JobMediaColor = data.JobMediaColor;
            }
            return flag;
        }

        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.ApplyTo(printTicket, out result);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return this.SetValue(this, printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RemoveFrom(printTicket, out result);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return this.RemoveValue(printTicket, out result);
        }

        /// <summary>
        /// The handler fills the passed object in place; the result is always Success.
        /// </summary>
        private bool Retrieve(JobMediaColorData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Get(ref printSettingsData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetValue(JobMediaColorData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Set(ref printSettingsData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool RemoveValue(XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Each call wraps the document in a new handler, so nothing is cached between Retrieve,
        /// SetValue and RemoveValue.
        /// </summary>
        private IPrintTicketHandler<JobMediaColorData> GetHandler(XmlDocument printTicket)
        {
            return new JobMediaColorPTHandler(printTicket);
        }
    }
}
