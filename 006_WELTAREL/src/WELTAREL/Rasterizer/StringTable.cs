// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.Rasterizer
{
    internal static class StringTable
    {
        internal static string GetXpsReaderDelegatePropertyName() { return "GetXpsReaderDelegatePropertyName"; }
        internal static string ResourceText01() { return "ResourceText01"; }
        internal static string ResourceText03() { return "ResourceText03"; }
        internal static string ResourceText04() { return "ResourceText04"; }
        internal static string ResourceText05() { return "ResourceText05"; }
        internal static string ResourceText06() { return "ResourceText06"; }
        internal static string ResourceText07() { return "ResourceText07"; }
        internal static string ResourceText11() { return "ResourceText11"; }
        internal static string ScalePropertyName() { return "ScalePropertyName"; }
    }
}
