// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    /// <summary>
    /// Returns fixed strings, one per read-only static property, each equal to its member's name,
    /// e.g. Keys.OkBtn gives "OkBtn"; since member names in a class are unique, no two properties
    /// return equal text, so the values are distinct keys.
    /// </summary>
    internal static class Keys
    {
        internal static string ApplyButtonContent { get { return "ApplyButtonContent"; } }
        internal static string CancelBtn { get { return "CancelBtn"; } }
        internal static string ClassifyOver { get { return "ClassifyOver"; } }
        internal static string ClassifyUnder { get { return "ClassifyUnder"; } }
        internal static string EndPageTextBox { get { return "EndPageTextBox"; } }
        internal static string GenerateWarning { get { return "GenerateWarning"; } }
        internal static string GoToPageCaption { get { return "GoToPageCaption"; } }
        /// <summary>
        /// Spelled "GotoPageTextbox", with lower-case "to" and "box", while the caption above is
        /// "GoToPageCaption"; an ordinal, case-sensitive match on "GoTo" finds only the caption.
        /// </summary>
        internal static string GotoPageTextbox { get { return "GotoPageTextbox"; } }
        internal static string NullLeafLabel { get { return "NullLeafLabel"; } }
        internal static string OkBtn { get { return "OkBtn"; } }
        internal static string OriginalPageCountText { get { return "OriginalPageCountText"; } }
        internal static string OutputSheetCountText { get { return "OutputSheetCountText"; } }
        internal static string OverLimitLabel { get { return "OverLimitLabel"; } }
        internal static string PageTotal { get { return "PageTotal"; } }
        /// <summary>
        /// "PrintSavingsLeaf" is a prefix of PrintSavingsLeafLabel and PrintSavingsLeafPageCount,
        /// so a StartsWith test on it accepts those two as well, while an equality test accepts
        /// only this member.
        /// </summary>
        internal static string PrintSavingsLeaf { get { return "PrintSavingsLeaf"; } }
        internal static string PrintSavingsLeafLabel { get { return "PrintSavingsLeafLabel"; } }
        internal static string PrintSavingsLeafPageCount { get { return "PrintSavingsLeafPageCount"; } }
        internal static string PrintSavingsPercentage { get { return "PrintSavingsPercentage"; } }
        internal static string ProcessOverLimitFiles { get { return "ProcessOverLimitFiles"; } }
        internal static string ProcessUnderLimitFiles { get { return "ProcessUnderLimitFiles"; } }
        internal static string SettingsPreviewApplication { get { return "SettingsPreviewApplication"; } }
        /// <summary>
        /// Returns the five-letter word "Space", not a blank character, so text joined with it gets
        /// that word.
        /// </summary>
        internal static string Space { get { return "Space"; } }
        internal static string StartPageTextBox { get { return "StartPageTextBox"; } }
        internal static string UnderLimitLabel { get { return "UnderLimitLabel"; } }
        internal static string WarningSettings { get { return "WarningSettings"; } }
        internal static string WarningSettingsTitle { get { return "WarningSettingsTitle"; } }
    }
}
