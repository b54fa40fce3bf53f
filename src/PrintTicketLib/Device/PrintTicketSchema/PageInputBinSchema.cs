/*
 * Holds schema names for page orientation and page input bin. Each has a feature name and an
 * options array taken from PrintTicketHandlers.StringTable, whose order follows the enum values.
 * The Min member aliases the first value and the Max member equals the array length.
 */
namespace PrintTicketLib.Device.PrintTicketSchema
{
#region PageOrientationDataSchema (from PageInputBinSchema.cs)

    public class PageOrientationDataSchema
    {
        /// <summary>
        /// Values 0 to 3 index ORIENTATION_OPTIONS. For example, ReverseLandscape = 3 selects the
        /// fourth entry.
        /// </summary>
        public enum EOrientationOption
        {
            EOrientationOptionMin = 0,  
            Portrait = 0,  
            Landscape = 1,  
            ReversePortrait = 2,  
            ReverseLandscape = 3, 
            EOrientationOptionMax = 4,  
        }

        public PageOrientationDataSchema()
        {
        }

        public static string ORIENTATION_FEATURE =
            PrintTicketHandlers.StringTable.Α();

        /// <summary>
        /// Four entries, matching EOrientationOptionMax = 4.
        /// </summary>
        public static string[] ORIENTATION_OPTIONS =
            new string[] {
                PrintTicketHandlers.StringTable.Β(),
                PrintTicketHandlers.StringTable.Γ(),
                PrintTicketHandlers.StringTable.Δ(),
                PrintTicketHandlers.StringTable.Ε(),
            };

    }
#endregion

#region PageInputBinSchema (from PageInputBinSchema.cs)
    public class PageInputBinSchema
    {
        /// <summary>
        /// IBAutoSelect and EInputBinOptionMin are both 0. The ten options take indices 0 to 9, and
        /// EInputBinOptionMax is 10.
        /// </summary>
        public enum EInputBinOption
        {
            IBAutoSelect = 0,
            EInputBinOptionMin = 0,  
            IBManual = 1,  
            IBTray1 = 2,  
            IBTray2 = 3,  
            IBTray3 = 4,  
            IBTray4 = 5,
            IBTray5 = 6,
            IBPiTray1 = 7,
            IBPiTray2 = 8,
            IBManualDuplex = 9,
            EInputBinOptionMax = 10,  
        }

       
        public PageInputBinSchema()
        {
        }

        public static string PAGEINPUTBIN_FEATURE =
            PrintTicketHandlers.StringTable.px();
        /// <summary>
        /// Ten entries in enum order. IBPiTray1 = 7 selects the eighth entry, and IBManualDuplex =
        /// 9 selects the last one.
        /// </summary>
        public static string[] INPUT_BIN_OPTIONS =
            new string[] {
                PrintTicketHandlers.StringTable.py(),
                PrintTicketHandlers.StringTable.pz(),
                PrintTicketHandlers.StringTable.qa(),
                PrintTicketHandlers.StringTable.Έ(),
                PrintTicketHandlers.StringTable.Ή(),
                PrintTicketHandlers.StringTable.Ί(),
                PrintTicketHandlers.StringTable.Ό(),
                PrintTicketHandlers.StringTable.Ύ(),
                PrintTicketHandlers.StringTable.Ώ(),
                PrintTicketHandlers.StringTable.ΐ(),
            };
    }
#endregion

}
