/*
 * Holds the pre-punched media option as an enum value and moves it between this object and a print
 * ticket XML document. It uses a JobMediaPrePunchedPTHandler created on each call. Retrieve,
 * SetValue and RemoveValue call the handler's Get, Set and Delete, and always report Success with
 * true, so failures surface only as exceptions from the handler. RetrieveFrom works on a temporary
 * instance and copies the mode afterwards. The mode alone drives Equals and GetHashCode.
 */
namespace PrintTicketLib.Device.PrintSettingsData
{
    using PrintTicketLib;
    using PrintTicketLib.Device.PTHandler;
    using PrintTicketLib.Device.PrintTicketSchema;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public class JobMediaPrePunchedData : IPrintTicketData
    {
        /// <summary>
        /// Holds the enum's zero value until set or retrieved.
        /// </summary>
        private JobMediaPrePunchedSchema.EJobMediaPrePunchedOption jobMediaPrePunched;

        public override bool Equals(object obj)
        {
            // An exact runtime type match is required, so a subclass instance never equals this
            // one.
            return (((obj != null) && (obj.GetType() == base.GetType())) && ((obj as JobMediaPrePunchedData).JobMediaPrePunchedMode == this.JobMediaPrePunchedMode));
        }

        public override int GetHashCode()
        {
            // Uses only the mode, so two equal instances hash the same.
            return this.JobMediaPrePunchedMode.GetHashCode();
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return this.RetrieveFrom(printTicket, out result);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Get writes into this temporary through Retrieve's parameter, and only the mode is
            // copied back once Retrieve returns true.
            JobMediaPrePunchedData data = new JobMediaPrePunchedData();
            bool flag = this.Retrieve(data, printTicket, out result);
            if (flag)
            {
                this.JobMediaPrePunchedMode = data.JobMediaPrePunchedMode;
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
        /// Success is fixed; nothing here inspects the handler's outcome.
        /// </summary>
        private bool Retrieve(JobMediaPrePunchedData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.GetHandler(printTicket).Get(ref printSettingsData);
            result = EPrintTicketResult.Success;
            return true;
        }

        private bool SetValue(JobMediaPrePunchedData printSettingsData, XmlDocument printTicket, out EPrintTicketResult result)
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

        private IPrintTicketHandler<JobMediaPrePunchedData> GetHandler(XmlDocument printTicket)
        {
            // A fresh handler per call means each operation works directly on the document passed
            // in.
            return new JobMediaPrePunchedPTHandler(printTicket);
        }

        /// <summary>
        /// Plain accessor with no range check, so any enum value, including an undefined one, is
        /// stored as given.
        /// </summary>
        public JobMediaPrePunchedSchema.EJobMediaPrePunchedOption JobMediaPrePunchedMode
        {
            get
            {
                return this.jobMediaPrePunched;
            }
            set
            {
                this.jobMediaPrePunched = value;
            }
        }
    }
}
