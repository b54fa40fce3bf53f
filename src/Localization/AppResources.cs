// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
// Except ф, the name of the zoom property that the views raise and DisplayOptionsViewModel raises again: it equals that
// property's name, ZoomValue.
namespace Localization
{
    internal static class AppResources
    {

        internal static class StringResources
        {
            internal static string bms() { return "bms"; }
            internal static string п() { return "п"; }
            internal static string р() { return "р"; }
            internal static string с() { return "с"; }
            internal static string т() { return "т"; }
            internal static string у() { return "у"; }
            internal static string ф() { return "ZoomValue"; }
            internal static string ц() { return "ц"; }
            internal static string ч() { return "ч"; }
            internal static string ш() { return "ш"; }
            internal static string щ() { return "щ"; }
            internal static string ъ() { return "ъ"; }
            internal static string ы() { return "ы"; }
            internal static string ь() { return "ь"; }
            internal static string э() { return "э"; }
            internal static string ю() { return "ю"; }
            internal static string я() { return "я"; }
        }
    }
}
