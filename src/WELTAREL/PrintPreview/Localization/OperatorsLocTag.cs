// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    internal static class OperatorsLocTag
    {
        internal static string A { get { return "A"; } }
        internal static string B { get { return "B"; } }
        internal static string C { get { return "C"; } }
        internal static string CG { get { return "CG"; } }
        internal static string CH { get { return "CH"; } }
        internal static string CI { get { return "CI"; } }
        internal static string D { get { return "D"; } }
        internal static string E { get { return "E"; } }
        internal static string F { get { return "F"; } }
        internal static string G { get { return "G"; } }
        internal static string H { get { return "H"; } }
        internal static string I { get { return "I"; } }
        internal static string J { get { return "J"; } }
        internal static string K { get { return "K"; } }
    }
}
