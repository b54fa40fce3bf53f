/*
 * Defines the names that handlers read and write for several print ticket features. Each feature
 * name and option name comes from a StringTable method. Where a feature has options, its enum
 * value is the index into that feature's option array.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
    public class PageCopiesSchema
    {
        public static string PAGECOPIES_FEATURE = PrintTicketHandlers.StringTable.Ѓ();


    }
    public class JobNameSchema
    {
        public static string JOBNAME_FEATURE = PrintTicketHandlers.StringTable.Ђ();


    }
    public class JobLayoutSchema
    {
        public static string JOBLAYOUT_FEATURE = PrintTicketHandlers.StringTable.ψ();

        /// <summary>
        /// The entries must stay in the same order as EJobLayoutOption: seven names for seven
        /// values, so Adhesive (6) picks the last entry.
        /// </summary>
        public static string[] JOBLAYOUT_OPTIONS = { PrintTicketHandlers.StringTable.ω(), PrintTicketHandlers.StringTable.ϊ(), PrintTicketHandlers.StringTable.ϋ(), PrintTicketHandlers.StringTable.ό(),
            PrintTicketHandlers.StringTable.ύ(), PrintTicketHandlers.StringTable.ώ(), PrintTicketHandlers.StringTable.Ё() };


        public enum EJobLayoutOption
        {
            
            EJobLayoutOptionMin = 0,

            Normal = 0,
            Rpt2in1,
            Rpt2in1Rev2,
            Rpt2in1Rev1,
            Normal2in1,
            Booklet4in1,
            Adhesive,

            /// <summary>
            /// Equals the number of options, 7, so it can serve as a loop bound but is never a
            /// valid index itself.
            /// </summary>
            EJobLayoutOptionMax,
        };
    }
    public class PageDuplexSchema
    {
        public static string PAGEDUPLEX_FEATURE = PrintTicketHandlers.StringTable.τ();

        public static string[] PAGEDUPLEX_OPTIONS = {
                                                        PrintTicketHandlers.StringTable.υ(),
                                                        PrintTicketHandlers.StringTable.φ(),
                                                        PrintTicketHandlers.StringTable.χ()
                                                    };

        public enum EPageDuplexOption
        {
            EPageDuplexOptionMin = 0,

            OneSided = 0,
            TwoSidedShortEdge,
            TwoSidedLongEdge,

            /// <summary>
            /// Equals 3, the length of PAGEDUPLEX_OPTIONS.
            /// </summary>
            EPageDuplexOptionMax
        };
    }
    


}
