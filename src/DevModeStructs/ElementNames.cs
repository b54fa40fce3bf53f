// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace DevModeStructs
{
    internal static class ElementNames
    {
        internal static string CallOptionGuiOutEntry() { return "CallOptionGuiOutEntry"; }
        internal static string CalledWithApplyNotClosed() { return "CalledWithApplyNotClosed"; }
        internal static string ColorBlue() { return "ColorBlue"; }
        internal static string ColorClear() { return "ColorClear"; }
        internal static string ColorGreen() { return "ColorGreen"; }
        internal static string ColorPink() { return "ColorPink"; }
        internal static string ColorWhite() { return "ColorWhite"; }
        internal static string ColorYellow() { return "ColorYellow"; }
        internal static string CreateHGlobalStreamMarshalFailed() { return "CreateHGlobalStreamMarshalFailed"; }
        internal static string DelimiterString() { return "DelimiterString"; }
        internal static string DevModeSizeErrorMessage() { return "DevModeSizeErrorMessage"; }
        internal static string DriverDataDll() { return "DriverDataDll"; }
        internal static string ElteVikTicketKeywordsUri() { return "ElteVikTicketKeywordsUri"; }
        internal static string ElteVikTicketUri() { return "ElteVikTicketUri"; }
        internal static string EmptyPrintTicket() { return "EmptyPrintTicket"; }
        internal static string EmptyPrinterNameMessage() { return "EmptyPrinterNameMessage"; }
        internal static string EscapedBackslash() { return "EscapedBackslash"; }
        internal static string Large() { return "Large"; }
        internal static string LargeMarker() { return "LargeMarker"; }
        internal static string LibExitEntry() { return "LibExitEntry"; }
        internal static string LibInitEntry() { return "LibInitEntry"; }
        internal static string MediaNoSetting() { return "MediaNoSetting"; }
        internal static string MediaUnknown() { return "MediaUnknown"; }
        internal static string Medium() { return "Medium"; }
        internal static string OptionNamespace1() { return "OptionNamespace1"; }
        internal static string OptionNamespace2() { return "OptionNamespace2"; }
        internal static string OptionNamespace3() { return "OptionNamespace3"; }
        internal static string OptionNamespace4() { return "OptionNamespace4"; }
        internal static string OptionNamespace5() { return "OptionNamespace5"; }
        internal static string OptionNamespace6() { return "OptionNamespace6"; }
        internal static string OptionPrefix1() { return "OptionPrefix1"; }
        internal static string OptionPrefix2() { return "OptionPrefix2"; }
        internal static string OptionPrefix3() { return "OptionPrefix3"; }
        internal static string OptionPrefix4() { return "OptionPrefix4"; }
        internal static string OptionPrefix5() { return "OptionPrefix5"; }
        internal static string OptionPrefix6() { return "OptionPrefix6"; }
        internal static string PositionA() { return "PositionA"; }
        internal static string PositionB() { return "PositionB"; }
        internal static string PositionC() { return "PositionC"; }
        internal static string PrefixXmlns() { return "PrefixXmlns"; }
        internal static string PrinterNameParameter() { return "PrinterNameParameter"; }
        internal static string PrvCstFileName() { return "PrvCstFileName"; }
        internal static string PxPrintFDBEMFeature() { return "PxPrintFDBEMFeature"; }
        internal static string RegisteredSizeList() { return "RegisteredSizeList"; }
        internal static string StapleLength() { return "StapleLength"; }
        internal static string StreamCreationFailedMessage() { return "StreamCreationFailedMessage"; }
        internal static string StreamWriteIncompleteMessage() { return "StreamWriteIncompleteMessage"; }
        internal static string ValidatePrintTicket() { return "ValidatePrintTicket"; }
        internal static string XPathPrintSchemaFDBEM() { return "XPathPrintSchemaFDBEM"; }
        internal static string XPathPrintTicket() { return "XPathPrintTicket"; }
    }
}
