// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PPSGS_WELTAREL.PrintPreviewLib
{
    internal static class SGS
    {
        internal static string PPSGS5018 { get { return "PPSGS5018"; } }
    }
}
