using System.Xml;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib.TalbeDex
{
    /// <summary>
    /// Scaling setting that reads itself from a print ticket, writes itself back, or removes
    /// itself, using KMScalingPthndlr.
    /// </summary>
    public class KMScalingData : IPrintTicketData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public KMScalingData()
        {
            // Defaults are the first scaling option and a scale value of 100.
            ScalingOption = KMScalingSchema.EScalingOption.EScalingOptionMin;
            ScaleValue = 100;
        }

        /// <summary>
        /// Scaling option property
        /// </summary>
        public KMScalingSchema.EScalingOption ScalingOption { get; set; }

        /// <summary>
        /// Scaling value to use when manual scaling is selected
        /// </summary>
        public int ScaleValue { get; set; }

        /// <summary>
        /// Is scaling Auto flag
        /// </summary>
        public bool IsAuto
        {
            // Auto is tested as the Min value, so it depends on the first scaling option staying
            // at position 0 in the enum.
            get { return ScalingOption == KMScalingSchema.EScalingOption.EScalingOptionMin; }
        }

        /// <summary>
        /// Is scaling Manual flag
        /// </summary>
        public bool IsManual
        {
            get { return ScalingOption == KMScalingSchema.EScalingOption.Manual; }
        }

        /// <summary>
        /// Equals function to compare EPrinterScalingOption
        /// </summary>
        /// <param name="obj">EPrinterScalingOption</param>
        /// <returns>Is sorting equal</returns>
        public override bool Equals(object obj)
        {
            // Two objects are equal only if they are exactly the same type and both ScalingOption
            // and ScaleValue match.
            return (obj != null && GetType() == obj.GetType() &&
                ScalingOption == ((KMScalingData)obj).ScalingOption &&
                ScaleValue == ((KMScalingData)obj).ScaleValue);
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>HashCode integer</returns>
        public override int GetHashCode()
        {
            // Uses only the fields that Equals compares, so objects that compare equal share a
            // hash code.
            return ScalingOption.GetHashCode() ^ ScaleValue.GetHashCode();
        }

        /// <summary>
        /// Retrieve the Scaling from the PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <returns>Success/Fail</returns>
        public bool RetrieveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RetrieveFrom(printTicket, out result);
        }

        /// <summary>
        /// Retrieve the Scaling from the PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <param name="result">Success/Fail</param>
        /// <returns>Success/Fail</returns>
        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Reads into a fresh object, then copies both fields; this always reports Success,
            // whatever the ticket holds.
            KMScalingData data = new KMScalingData();
            new KMScalingPthndlr(printTicket).Get(ref data);
            ScalingOption = data.ScalingOption;
            ScaleValue = data.ScaleValue;
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Apply the Scaling in PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <returns>Success/Fail</returns>
        public bool ApplyTo(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return ApplyTo(printTicket, out result);
        }

        /// <summary>
        /// Apply the Scaling in PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <param name="result">Success/Fail</param>
        /// <returns>Success/Fail</returns>
        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Passes a copy to the handler so Set's ref argument cannot replace this object.
            KMScalingData data = new KMScalingData();
            data.ScalingOption = ScalingOption;
            data.ScaleValue = ScaleValue;

            new KMScalingPthndlr(printTicket).Set(ref data);
            result = EPrintTicketResult.Success;
            return true;
        }

        /// <summary>
        /// Remove the Scaling from PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <returns>Success/Fail</returns>
        public bool RemoveFrom(XmlDocument printTicket)
        {
            EPrintTicketResult result;
            return RemoveFrom(printTicket, out result);
        }

        /// <summary>
        /// Remove the Scaling from PrintTicket
        /// </summary>
        /// <param name="printTicket">PrintTicket xml</param>
        /// <param name="result">Success/Fail</param>
        /// <returns>Success/Fail</returns>
        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            // Always reports Success; the return value does not show whether anything was removed.
            new KMScalingPthndlr(printTicket).Delete();
            result = EPrintTicketResult.Success;
            return true;
        }
    }
}
