/*
 * Names the per-page-set feature and pairs each of its settings with an enum and a string table,
 * where an enum value is the index of its option name. In every pair the Min member is zero and
 * equals the first member, and the Max member equals the table length, so Max can bound loops over
 * the table.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class JobPerPageSetSchema 
    {
        // job per page set
        public static string JOBPERPAGESET_FEATURE = "PsfJob_ADTPerPageSet";
        public enum EJobPerPageSetMode
        {
            EJobPerPageSetModeMin = 0,
            Off = 0,        // Per page settings disabled
            On,             // Per page settings enabled
            EJobPerPageSetModeMax
        }
        public static string[] JOBPERPAGESETMODE_OPTIONS = { "ADTPerPageSetOff", "ADTPerPageSetOn" };

        // PrintMode
        public enum EPrintModeOption
        {
            EPrintModeOptionMin = 0,
            Blank = 0,
            Print,
            EPrintModeOptionMax
        }
        /// <summary>
        /// Matched by index, Blank (0) reads as "ADTBlankPageOff" and Print (1) reads as
        /// "ADTBlankPageOn".
        /// </summary>
        public static string[] JOBPERPAGESETPRINTMODE_OPTIONS = { "ADTBlankPageOff", "ADTBlankPageOn" };

        // DocumentBindingEdge
        public enum EDocumentBindingOption
        {
            EDocumentBindingOptionMin = 0,
            Top = 0,
            Right,
            Left,
            Bottom,
            EDocumentBindingOptionMax
        }
        /// <summary>
        /// The order is top, right, left, bottom, so Left is index 2 and maps to
        /// "PageBindingEdgeLeft".
        /// </summary>
        public static string[] JOBPERPAGESETDOCUMENTBINDING_OPTIONS = { "PageBindingEdgeTop", "PageBindingEdgeRight", "PageBindingEdgeLeft", "PageBindingEdgeBottom"};

        // Staple
        public enum EJobFinishOption
        {
            EStapleOptionnMin = 0,
            Off = 0,        // no staple
            Left1Point,     // upper left 1-point staple
            Left1PointZero, // upper left 1-point staple
            Right1Point,    // upper right 1-point staple
            Any2Point,      // arbitrary 2-point staple
            Center,         // center saddle staple
            EStapleOptionMax
        }
        /// <summary>
        /// Left1Point (1) maps to "Left1PointFold" and Center (5) maps to "CenterFoldStapleFold";
        /// the option names differ from the enum names, so the table order must follow the enum
        /// order.
        /// </summary>
        public static string[] JOBPERPAGESETSTAPLE_OPTIONS = { "Off", 
                                                             "Left1PointFold", 
                                                             "Left1PointFoldZero", 
                                                             "Right1PointZeroFold", 
                                                             "Any2FoldStapleFold", 
                                                             "CenterFoldStapleFold" };

        // Punch
        public enum EJobPunchOption
        {
            EPunchOptionMin = 0,
            Off = 0,
            Num2,
            Num3,
            Num4,
            EPunchOptionMax
        }
        /// <summary>
        /// Num3 (2) maps to "Punches3".
        /// </summary>
        public static string[] JOBPERPAGESETPUNCH_OPTIONS = { "Off", "Punches2", "Punches3", "Punches4" };

        // duplex
        public enum EDuplexOption
        {
            EDuplexOptionMin = 0,
            Off = 0,
            On,
            EDuplexOptionMax
        }
        /// <summary>
        /// The duplex and staple end tables use plain names such as "On" and "End", unlike the
        /// prefixed names above.
        /// </summary>
        public static string[] JOBPERPAGESETDUPLEX_OPTIONS = { "Off", "On" };

        // staple end
        public enum EStapleEndOption
        {
            EStapleEndOptionMin = 0,
            Cont = 0,
            End,
            EStapleEndOptionMax
        }
        public static string[] JOBPERPAGESETSTAPLEEND_OPTIONS = { "Cont", "End" };
    }

}
