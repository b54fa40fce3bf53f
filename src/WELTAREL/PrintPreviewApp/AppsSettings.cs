// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp
{
    internal static class AppsSettings
    {
        internal const string PreferTransformXps = "PreferTransformXps";
        internal const string DefaultPreferTransformXps = "DefaultPreferTransformXps";
    }
}
