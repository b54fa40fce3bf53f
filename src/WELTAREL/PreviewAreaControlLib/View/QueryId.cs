// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PreviewAreaControlLib.View
{
    internal static class QueryId
    {
        internal static string SP { get { return "SP"; } }
        internal static string _Z_DIGIT { get { return "_Z_DIGIT"; } }
        internal static string _Z_INIT_SP { get { return "_Z_INIT_SP"; } }
        internal static string _Z_PAGE_UNITS { get { return "_Z_PAGE_UNITS"; } }
        internal static string _Z_PERCENT { get { return "_Z_PERCENT"; } }
        internal static string _Z_ZOOM_OPTION_ZOOM_IN_TOOLTIP { get { return "_Z_ZOOM_OPTION_ZOOM_IN_TOOLTIP"; } }
        internal static string _Z_ZOOM_OPTION_ZOOM_OUT_TOOLTIP { get { return "_Z_ZOOM_OPTION_ZOOM_OUT_TOOLTIP"; } }
        internal static string _Z_ZOOM_UNITS { get { return "_Z_ZOOM_UNITS"; } }
    }
}
