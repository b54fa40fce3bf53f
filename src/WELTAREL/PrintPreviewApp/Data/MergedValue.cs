// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name,
// except the names raised by PropertyChanged, which equal the property of the class that raises them (the setter they are
// raised in: WarningSettingsViewModel, PageWarningSummaryItem.IsVisited).
namespace WELTAREL.PrintPreviewApp.Data
{
    internal static class MergedValue
    {
        internal static string V_16583B7 { get { return "BlankPageWarningsTolerance"; } }
        internal static string V_17FFFDF { get { return "IsEnableSmallTextWarnings"; } }
        internal static string V_235463C { get { return "SmallTextWarningsTolerance"; } }
        internal static string V_33E597B { get { return "IsEnableFinishingWarnings"; } }
        internal static string V_3595F3D { get { return "V_3595F3D"; } }
        internal static string V_3ACE598 { get { return "IsVisited"; } }
        internal static string V_564498E { get { return "V_564498E"; } }
        internal static string V_5646ACF { get { return "V_5646ACF"; } }
        internal static string V_6571C4F { get { return "IsEnablePageWarnings"; } }
        internal static string V_76582ED { get { return "IsEnableOverflowPageWarnings"; } }
        internal static string V_78585C0 { get { return "IsEnableBlankPageWarnings"; } }
    }
}
