// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.I18N
{
    internal static class Const
    {
        internal static string SYVOZA_KEY { get { return "SYVOZA_KEY"; } }
        internal static string SYVOZA_LOGO { get { return "SYVOZA_LOGO"; } }
    }
}
