namespace PrintTicketLib.TalbeDex.Schema
{
    /// <summary>
    /// Duplex and booklet option names; each enum indexes the string array that follows it.
    /// </summary>
    public class PageDuplexSchema
    {
        // Feature
        public static string DUPLEX_FEATURE = "PageDuplex";

        public enum EDuplexOption
        {
            EDuplexOptionMin = 0,
            Simplex = 0,    // Simplex printing
            Duplex,        // Duplex printing
            Booklet,       // Booklet printing(Center Binding - with reduction)
            BookletNoReduction, // Booklet printing(Center Binding -  without reduction)
            EDuplexOptionMax
        }
        /// <summary>
        /// Must stay in EDuplexOption order, so Booklet (2) is "BookletOption" and
        /// BookletNoReduction (3) is the no-reduction name.
        /// </summary>
        public static string[] DUPLEX_OPTIONS = { "SimplexOption", "DuplexOption", "BookletOption", "BookletOptionNoReduction" };


        public static string DUPLEX_BOOKLET_BINDING_TYPE_SUBFEATURE = "ADWBookletBindingType";
        public enum EDuplexBookletBindingTypeOption
        {
            EDuplexBookletBindingTypeOptionMin = 0,
            DuplexBookletBindingTypeLeft = 0,  // Binding edge is left
            DuplexBookletBindingTypeRight, // Binding edge is right
            DuplexBookletBindingTypeTop,   // Binding edge is top
            DuplexBookletBindingTypeBottom,// Binding edge is bottom
            EDuplexBookletBindingTypeOptionMax
        }
        public static string[] DUPLEX_BOOKLET_BINDING_TYPE_OPTIONS = { "ADWBookletBindingTypeLeft", "ADWBookletBindingTypeRight", "ADWBookletBindingTypeTop", "ADWBookletBindingTypeBottom" };


        public static string DUPLEX_BOOKLET_BORDER_SUBFEATURE = "ADWBookletFrameLine";
        public enum EDuplexBookletBorderOption
        {
            EDuplexBookletBorderOptionMin = 0,
            DuplexBookletBorderOff = 0, // OFF : Never print a booklet with a border frame line.
            DuplexBookletBorderOn,      // ON : Print a booklet with a border frame line.
            EDuplexBookletBorderOptionMax
        }
        public static string[] DUPLEX_BOOKLET_BORDER_OPTIONS = { "ADWBookletFrameLineOff", "ADWBookletFrameLineOn" };
    }
}
