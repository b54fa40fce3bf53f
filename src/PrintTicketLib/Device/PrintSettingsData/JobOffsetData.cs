/*
 * Holds one JobOffset option value; a new instance starts at the enum's default (zero) value
 * because the field has no initializer and the constructor sets nothing.
 */
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class JobOffsetData
    {
        #region Member
        private JobOffsetSchema.EJobOffsetOption jobOffset;
        #endregion
        
        public JobOffsetSchema.EJobOffsetOption JobOffset
        {
            get { return this.jobOffset; }
            set { this.jobOffset = value; }
        }

        #region Constructor

        public JobOffsetData()
        { 

        }

        #endregion
    }

    
}
