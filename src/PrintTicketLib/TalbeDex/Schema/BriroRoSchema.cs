/*
 * Names the binding position features and pairs two position enums with string tables whose
 * indices are the enum values. The binding edge enum has no table here.
 */
namespace PrintTicketLib.TalbeDex.Schema
{
    public class BriroRoSchema
    {
        // Binding position
        public static string BINDING_POSITION_FEATURE = "MFP_1.0_1_PageBindPosition";

        public static string UI_BINDING_POSITION_FEATURE = "FBMustFinish_PageBindPosition";

        /// <summary>
        /// Its values run from NoEdge (0) to ShortEdge (2) with Max 3, and no option table in this
        /// class is sized for it.
        /// </summary>
        public enum EBindingEdgeOption
        {
            EBindingEdgeOptionMin = 0,
            NoEdge = 0,
            LongEdge,
            ShortEdge,
            EBindingEdgeOptionMax
        };

        /// <summary>
        /// The five entries match Auto through Bottom, so Top (3) reads as "Top".
        /// </summary>
        public static string[] BINDING_POSITION_OPTIONS = { "Auto", "Left", "Right", "Top", "Bottom" };
        public enum EBindingPositionOption
        {
            EBindingPositionOptionMin = 0,
            Auto = 0,
            Left,
            Right,
            Top,
            Bottom,
            EBindingPositionOptionMax
        }

        /// <summary>
        /// The first five names repeat BINDING_POSITION_OPTIONS, so indices 0 to 4 mean the same in
        /// both tables. BindPosLongedgeTop (7) maps to "LongedgeTop", and Max is 13, the table
        /// length.
        /// </summary>
        public static string[] MFP_PRINTER_BINDING_POSITION_OPTIONS = { "Auto", "Left", "Right", "Top", "Bottom",
                                                                      "LongedgeLeft", "LongedgeRight", "LongedgeTop", "LongedgeBottom",
                                                                      "ShortedgeLeft", "ShortedgeRight", "ShortedgeTop", "ShortedgeBottom" };

        public enum EMFPPrinterBindingPositionOption
        {
            EMFPPrinterBindingPositionOptionMin = 0,
            BindPosAuto = 0,
            BindPosLeft,
            BindPosRight,
            BindPosTop,
            BindPosBottom,

            BindPosLongedgeLeft,
            BindPosLongedgeRight,
            BindPosLongedgeTop,
            BindPosLongedgeBottom,

            BindPosShortedgeLeft,
            BindPosShortedgeRight,
            BindPosShortedgeTop,
            BindPosShortedgeBottom,
            EMFPPrinterBindingPositionOptionMax
        }
    }
}
