// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
// Except the names the dependency properties are registered under: each equals the property it names, which bindings
// look up by that name.
namespace WELTAREL.Rasterizer
{
    internal static class StringTable
    {
        internal static string GetXpsReaderDelegatePropertyName() { return "GetXpsReaderDelegate"; }
        internal static string ResourceText01() { return "HalfClip"; }
        internal static string ResourceText03() { return "Page"; }
        internal static string ResourceText04() { return "Status"; }
        internal static string ResourceText05() { return "FixedPageViewerCaller"; }
        internal static string ResourceText06() { return "ResourceText06"; }
        internal static string ResourceText07() { return "ResourceText07"; }
        internal static string ResourceText11() { return "ResourceText11"; }
        internal static string ScalePropertyName() { return "Scale"; }
    }
}
