namespace PrintTicketLib.Device.PrintTicketSchema
{
    /// <summary>
    /// The enum order must match PAGEOUTPUTCOLOR_OPTIONS, since an option's integer value serves as
    /// its index into that array.
    /// </summary>
    public class PageOutputColorSchema
    {
        public enum EPageOutputColorOption
        {
            EPageOutputColorOptionMin = 0,
            Color = EPageOutputColorOptionMin,
            Grayscale,
            EPageOutputColorOptionMax,
            /// <summary>
            /// Options that callers compare with and that have no entry in the option table; they
            /// follow Max, so reading a ticket never yields them and the table bounds stay the same.
            /// </summary>
            BW_2COLOR
        };

        public static string PAGEOUTPUTCOLOR_FEATURE = "PageOutputColor";

        public static string[] PAGEOUTPUTCOLOR_OPTIONS = 
			{ 
                "Color",
                "Grayscale"
            };
            
        public static string PAGEOUTPUTCOLOR_FEATURE_DBPP_PROPERTY = "Dbpp.DarkFax.PrintTicket.Property.PageOutputColor";             /*!< New Property Name */
    }
}
