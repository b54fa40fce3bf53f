/*
 * Holds one driver color selection and moves it between this object and a print ticket through a
 * JobDriverColorHandler created for each call. Each public method has an overload without the
 * result, which discards it. RetrieveFrom reads into a fresh instance and copies its value only
 * when the read reports valid. The internal helpers report Success and true on every path, so the
 * copy and the return of true happen whenever the handler returns without throwing. ApplyTo hands
 * this object to the handler's Set, and RemoveFrom calls Delete with no data.
 */
using System.Xml;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketHandlers;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobDriverColorSelectData : IPrintTicketData
    {
        private JobDriverColorSelectSchema.EJobDriverColorSelectOption mjobDriverColorSelectOption;
        public JobDriverColorSelectSchema.EJobDriverColorSelectOption JobDriverColor
        {
            get { return mjobDriverColorSelectOption; }
            set { mjobDriverColorSelectOption = value; }
        }

        public override bool Equals(object obj)
        {
            // The exact type check makes an instance of a derived type unequal to this one even
            // when it holds the same color.
            if (obj == null || obj.GetType() != this.GetType())
                return false;
            return ((obj as JobDriverColorSelectData).JobDriverColor == this.JobDriverColor);
        }

        public override int GetHashCode()
        {
            // Only the color mode is hashed, matching Equals.
            return this.JobDriverColor.GetHashCode();
        }

        // Interface method
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RetrieveFrom(printTicket, out ret);
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reading into a new object leaves this one unchanged if the handler throws partway
            // through.
            JobDriverColorSelectData data = new JobDriverColorSelectData();
            result = EPrintTicketResult.Success;
            bool bValid = RetrieveFromInternal(data, printTicket, out result);
            if (bValid)
            {
                this.JobDriverColor = data.JobDriverColor;
            }
            return bValid;
        }

        // Interface method
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return ApplyTo(printTicket, out ret);
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Set gets a reference to this local variable, so a handler that reassigns its
            // parameter changes only the local, not what the caller holds.
            JobDriverColorSelectData data = this;
            return ApplyToInternal(data, printTicket, out result);
        }

        // Interface method
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult ret;
            return RemoveFrom(printTicket, out ret);
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            return RemoveFromInternal(printTicket, out result);
        }

        bool RetrieveFromInternal(JobDriverColorSelectData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Get(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and JobDriverColor is not modified
        }

        bool ApplyToInternal(JobDriverColorSelectData data, XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and JobDriverColor is not applied to PrintTicket
        }

        bool RemoveFromInternal(XmlDocument printTicket, out EPrintTicketResult result)
        {
            getSpecificPTHandler(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;  // ors always return success and JobDriverColor is not deleted in PrintTicket
        }

        /// <summary>
        /// A new handler per call means no ticket is kept between calls.
        /// </summary>
        IPrintTicketHandler<JobDriverColorSelectData> getSpecificPTHandler(XmlDocument printTicket)
        {
            return new JobDriverColorHandler(printTicket);
        }
    }
}
