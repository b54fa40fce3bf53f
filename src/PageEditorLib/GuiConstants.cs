// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorLib
{
    internal static class GuiConstants
    {
        internal static string AppWarning { get { return "AppWarning"; } }
        internal static string ExceptionIncompletePageContructorData { get { return "ExceptionIncompletePageContructorData"; } }
        internal static string LocationPropertyName { get { return "LocationPropertyName"; } }
        internal static string ZoomPropertyName { get { return "ZoomPropertyName"; } }
    }
}
