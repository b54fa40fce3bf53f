// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace DorviVan
{
    internal static class StringTable
    {
        internal static string TextAt0() { return "TextAt0"; }
        internal static string TextAt1686() { return "TextAt1686"; }
        internal static string TextAt1856() { return "TextAt1856"; }
        internal static string TextAt3290() { return "TextAt3290"; }
        internal static string TextAt416() { return "TextAt416"; }
        internal static string TextAt446() { return "TextAt446"; }
        internal static string TextAt4676() { return "TextAt4676"; }
        internal static string TextAt5948() { return "TextAt5948"; }
        internal static string TextAt696() { return "TextAt696"; }
    }
}
