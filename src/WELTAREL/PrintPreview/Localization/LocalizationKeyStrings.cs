// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    internal static class LocalizationKeyStrings
    {
        internal static string AccessKeyPrefix() { return "AccessKeyPrefix"; }
        internal static string KeyReasonPunchFinisherNotAvailable() { return "KeyReasonPunchFinisherNotAvailable"; }
        internal static string KeyReasonPunchFinisherNotAvailableFormat() { return "KeyReasonPunchFinisherNotAvailableFormat"; }
        internal static string KeyReasonPunchInvalidMediaSize() { return "KeyReasonPunchInvalidMediaSize"; }
        internal static string KeyReasonPunchInvalidMediaType() { return "KeyReasonPunchInvalidMediaType"; }
        internal static string KeyReasonPunchInvalidMediaWeight() { return "KeyReasonPunchInvalidMediaWeight"; }
        internal static string KeyReasonPunchModeNotSupported() { return "KeyReasonPunchModeNotSupported"; }
        internal static string KeyResultNotPunched() { return "KeyResultNotPunched"; }
        internal static string StrErrorSummaryPunch() { return "StrErrorSummaryPunch"; }
    }
}
