/*
 * Holds one media prepunched option value from MediaPrePunchedSchema behind a plain get/set
 * property, with no validation or conversion of its own.
 */
using PrintTicketLib.Device.PrintTicketSchema;

namespace PrintTicketLib.Device.PrintSettingsData
{
    public class MediaPrePunchedData
    {
        private PrintTicketLib.Device.PrintTicketSchema.MediaPrePunchedSchema.EMediaPrePunchedOption _MediaPrePunched;

        public PrintTicketLib.Device.PrintTicketSchema.MediaPrePunchedSchema.EMediaPrePunchedOption MediaPrePunched
        {
            get { return _MediaPrePunched; }
            set { _MediaPrePunched = value; }
        }
    }
}
