// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp.PrintSavings.ViewModel
{
    internal static class PrintSavingLocalizedStrings
    {
        internal static string KEY_PSV_0005 { get { return "KEY_PSV_0005"; } }
        internal static string KEY_PSV_0006 { get { return "KEY_PSV_0006"; } }
    }
}
