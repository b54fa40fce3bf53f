// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorViewModelViewLib.Properties
{
    internal static class ASSEMBLY_INFORMATION
    {
        internal static string Page_View_XAML { get { return "Page_View_XAML"; } }
    }
}
