// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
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
        internal static string RegexMatch_NameSpaceRemoval { get { return "RegexMatch_NameSpaceRemoval"; } }
        internal static string Regex_CloseParenthesis { get { return "Regex_CloseParenthesis"; } }
        internal static string Regex_OP_And { get { return "Regex_OP_And"; } }
        internal static string Regex_OP_EqualOrGreaterThan { get { return "Regex_OP_EqualOrGreaterThan"; } }
        internal static string Regex_OP_EqualOrLessThan { get { return "Regex_OP_EqualOrLessThan"; } }
        internal static string Regex_OP_Equals { get { return "Regex_OP_Equals"; } }
        internal static string Regex_OP_GreaterThan { get { return "Regex_OP_GreaterThan"; } }
        internal static string Regex_OP_GreaterThanOrEqual { get { return "Regex_OP_GreaterThanOrEqual"; } }
        internal static string Regex_OP_LessThan { get { return "Regex_OP_LessThan"; } }
        internal static string Regex_OP_LessThanOrEqual { get { return "Regex_OP_LessThanOrEqual"; } }
        internal static string Regex_OP_NotEquals { get { return "Regex_OP_NotEquals"; } }
        internal static string Regex_OP_Or { get { return "Regex_OP_Or"; } }
        internal static string Regex_OpenParenthesis { get { return "Regex_OpenParenthesis"; } }
        internal static string Regex_PTNameOrValue { get { return "Regex_PTNameOrValue"; } }
        internal static string Regex_QuotedString { get { return "Regex_QuotedString"; } }
        internal static string Regex_SpecialNameOrValue { get { return "Regex_SpecialNameOrValue"; } }
    }
}
