// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    internal static class PageEditorViewModelView
    {
        internal static string Localize(string key) { return key; }
    }
}
