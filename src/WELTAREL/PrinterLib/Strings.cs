// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// Holds the media names that MediaSizeTable switches on, together with other text keys that
    /// are read through get-only properties.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// The media values are const because a switch case label needs a compile-time constant;
        /// turning one into a property like C2080 would stop MediaSizeTable from compiling.
        /// </summary>
        internal const string A3MediaValue = "A3MediaValue";
        internal const string A4MediaValue = "A4MediaValue";
        internal const string B4MediaValue = "B4MediaValue";
        internal const string B5MediaValue = "B5MediaValue";
        internal static string C2080 { get { return "C2080"; } }
        internal const string LedgerMediaValue = "LedgerMediaValue";
        internal const string LegalMediaValue = "LegalMediaValue";
        internal const string LetterMediaValue = "LetterMediaValue";
        internal static string PrinterDeviceFile { get { return "PrinterDeviceFile"; } }
        internal const string SixteenKMediaValue = "SixteenKMediaValue";
        internal const string TabloidMediaValue = "TabloidMediaValue";
        internal const string ThirteenInchWidthMediaValue = "ThirteenInchWidthMediaValue";
        internal static string ThisPPDHasDefaultSettings { get { return "ThisPPDHasDefaultSettings"; } }
        internal static string UserDefinedPaperSizeName { get { return "UserDefinedPaperSizeName"; } }
    }
}
