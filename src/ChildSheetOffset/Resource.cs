// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace ChildSheetOffset
{
    internal static class Resource
    {
        internal static string EasyPrint_Staple_StapleArea { get { return "EasyPrint_Staple_StapleArea"; } }
    }
}
