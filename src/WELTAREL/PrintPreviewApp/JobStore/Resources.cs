// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp.JobStore
{
    internal static class Resources
    {
        internal static string inDispose_This_PJU_Interface_is_already_disposed { get { return "inDispose_This_PJU_Interface_is_already_disposed"; } }
    }
}
