using PrintTicketLib.Device.PrintTicketSchema;

namespace WELTAREL.PreviewDocument.Settings
{
    /// <summary>
    /// Media size names as MediaSizeSetting.MediaSizeName gives them.
    /// </summary>
    public class MediaSizeTable
    {
        private static readonly MediaSizeTable instance = new MediaSizeTable();

        public static MediaSizeTable Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The name of a custom (non-standard) size in the ticket.
        /// </summary>
        public string CustomMediaSize
        {
            get { return PageMediaSizeSchema.PAGEMEDIASIZE_CUSTOMMEDIASIZE; }
        }
    }
}
