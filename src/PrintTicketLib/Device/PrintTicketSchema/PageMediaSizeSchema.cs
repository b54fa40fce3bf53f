namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class PageMediaSizeSchema
    {
        /// <summary>
        /// Names of the media size feature and its width and height properties; the handler puts
        /// the ticket's prefix in front of them.
        /// </summary>
        public static string PAGEMEDIASIZE_FEATURE = "PageMediaSize";
        public static string PAGEMEDIASIZEWIDTH_PROPERTY = "MediaSizeWidth";
        public static string PAGEMEDIASIZEHEIGHT_PROPERTY = "MediaSizeHeight";

        /// <summary>
        /// Names of the custom size option and of the parameters that hold its width and height.
        /// </summary>
        public static string PAGEMEDIASIZE_CUSTOMMEDIASIZE = "CustomPageMediaSize";
        public static string PAGEMEDIASIZEWIDTH_PARAMREF = "CustomMediaSizeWidth";
        public static string PAGEMEDIASIZHEIGHT_PARAMREF = "CustomMediaSizeHeight";

        public PageMediaSizeSchema()
        {
        }
    }
}
