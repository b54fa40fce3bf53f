namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class PageMediaSizeSchema
    {
        /// <summary>
        /// Qualified names used to look up the media size feature and its width and height
        /// properties.
        /// </summary>
        public static string PAGEMEDIASIZE_FEATURE = "psk:PageMediaSize";
        public static string PAGEMEDIASIZEWIDTH_PROPERTY = "psk:MediaSizeWidth";
        public static string PAGEMEDIASIZEHEIGHT_PROPERTY = "psk:MediaSizeHeight";

        /// <summary>
        /// Custom size entries use the ns0000 prefix, so the ticket must bind that prefix.
        /// </summary>
        public static string PAGEMEDIASIZE_CUSTOMMEDIASIZE = "ns0000:CustomPageMediaSize";
        public static string PAGEMEDIASIZEWIDTH_PARAMREF = "ns0000:CustomMediaSizeWidth";
        public static string PAGEMEDIASIZHEIGHT_PARAMREF = "ns0000:CustomMediaSizeHeight";

        public PageMediaSizeSchema()
        {
        }
    }
}
