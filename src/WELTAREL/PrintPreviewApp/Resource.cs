// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp
{
    /// <summary>
    /// Holds get-only static string properties that callers read by member name: two about-box
    /// version labels, the blank-page, overflow and small-text warning messages, comma and space
    /// format strings, and an unknown-warning message. Each getter returns a constant, so repeated
    /// reads give equal strings.
    /// </summary>
    internal static class Resource
    {
        internal static string About_KPDVersionCoreKPD { get { return "About_KPDVersionCoreKPD"; } }
        internal static string About_KPDVersionRenderingObject { get { return "About_KPDVersionRenderingObject"; } }
        internal static string EasyPrint_WarningMessage_BlankPage { get { return "EasyPrint_WarningMessage_BlankPage"; } }
        internal static string EasyPrint_WarningMessage_Overflow { get { return "EasyPrint_WarningMessage_Overflow"; } }
        internal static string EasyPrint_WarningMessage_SmallText { get { return "EasyPrint_WarningMessage_SmallText"; } }
        internal static string StringFormatComma { get { return "StringFormatComma"; } }
        internal static string StringFormatSpace { get { return "StringFormatSpace"; } }
        internal static string Unknown_WarningMessage { get { return "Unknown_WarningMessage"; } }

        /// <summary>
        /// The nested static class keeps the single printer-info value apart from the messages;
        /// callers reach it as Resource.KmServicePrinterInfo.LedFilenameValue.
        /// </summary>
        internal static class KmServicePrinterInfo
        {
            internal static string LedFilenameValue { get { return "LedFilenameValue"; } }
        }
    }
}
