// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
// The exception, since the constraint rules can't be read without them: RegexMatch_NameSpaceRemoval and the Regex_*
// members hold the plainest pattern for the token their name gives, as TokenParser uses them: the namespace prefix
// "ns:", a prefixed Print Schema name or value, a bare special name or value, a quoted string, and the operators and
// parentheses, which TokenParser compares as literal prefixes.
namespace WELTAREL.DeviceSimulation.Properties
{
    internal static class Resources
    {
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonDefault { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonDefault"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonFinisherNotAvailable { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonFinisherNotAvailable"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMaxSheetCountExceeded { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMaxSheetCountExceeded"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaSizeNotMatched { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaSizeNotMatched"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaWidthNotMatched { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonMediaWidthNotMatched"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaSize { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaSize"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasonUnsupportedMediaType"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationReasoncannotStapleOneSheet { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationReasoncannotStapleOneSheet"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationResultStaple { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationResultStaple"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersOneLocationSummary { get { return "FieldReferenceNameInfeasibleStapleParametersOneLocationSummary"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersTwoLocationReasonDefault { get { return "FieldReferenceNameInfeasibleStapleParametersTwoLocationReasonDefault"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersTwoLocationResultCenterStaple { get { return "FieldReferenceNameInfeasibleStapleParametersTwoLocationResultCenterStaple"; } }
        internal static string FieldReferenceNameInfeasibleStapleParametersTwoLocationSummary { get { return "FieldReferenceNameInfeasibleStapleParametersTwoLocationSummary"; } }
        internal static string RegexMatch_NameSpaceRemoval { get { return @"\w+:"; } }
        internal static string Regex_CloseParenthesis { get { return ")"; } }
        internal static string Regex_OP_And { get { return "&&"; } }
        internal static string Regex_OP_EqualOrGreaterThan { get { return "=>"; } }
        internal static string Regex_OP_EqualOrLessThan { get { return "=<"; } }
        internal static string Regex_OP_Equals { get { return "="; } }
        internal static string Regex_OP_GreaterThan { get { return ">"; } }
        internal static string Regex_OP_GreaterThanOrEqual { get { return ">="; } }
        internal static string Regex_OP_LessThan { get { return "<"; } }
        internal static string Regex_OP_LessThanOrEqual { get { return "<="; } }
        internal static string Regex_OP_NotEquals { get { return "!="; } }
        internal static string Regex_OP_Or { get { return "||"; } }
        internal static string Regex_OpenParenthesis { get { return "("; } }
        internal static string Regex_PTNameOrValue { get { return @"\w+:\w+"; } }
        internal static string Regex_QuotedString { get { return @"""[^""]*"""; } }
        internal static string Regex_SpecialNameOrValue { get { return @"\w+"; } }
    }
}
