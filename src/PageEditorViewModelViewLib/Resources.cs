// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorViewModelViewLib
{
    internal static class Resources
    {
        internal static string ConstructionFailed { get { return "ConstructionFailed"; } }
        internal static string CurrentSelectedLogicalSideNumber { get { return "CurrentSelectedLogicalSideNumber"; } }
    }
}
