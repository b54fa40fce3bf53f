namespace PrintTicketLib.TalbeDex.Schema
{
    /// <summary>
    /// Input tray option names, indexed by EInputTrayOption.
    /// </summary>
    public class KMInputTraySchema
    {
        // Feature
        public static string INPUT_TRAY_FEATURE = "PageInputBin";

        public enum EInputTrayOption
        {
            EInputTrayOptionMin = 0,
            InputTrayAuto = 0,  // Auto trey
            InputTrayManual,   // Manual (every paper) trey
            InputTrayTray1,    // Tray1. Tray does not equal the paper source in the printer
            InputTrayTray2,    // Tray2
            InputTrayTray3,    // Tray3
            InputTrayTray4,    // Tray4
            InputTrayTray5,    // Tray5
            InputTrayPiTray1,  // One Pass Duplex Tray1
            InputTrayPiTray2,  // One Pass Duplex Tray2
            EInputTrayOptionMax
        }
        /// <summary>
        /// The two one-pass duplex trays use the "PageInputBin" prefix without "FB", unlike the
        /// other seven names; keep the strings exactly as listed.
        /// </summary>
        public static string[] INPUT_TRAY_OPTIONS = { "FBPageInputBinAuto", "FBPageInputBinManual", "FBPageInputBinTray1", "FBPageInputBinTray2", "FBPageInputBinTray3", 
                                                   "FBPageInputBinTray4", "FBPageInputBinTray5", "PageInputBinPiTray1", "PageInputBinPiTray2" };


        public static string DEVICE_NAME_PROPERTY = SchemaConstants.DEVICE_NAME_PROPERTY;

    }
}
