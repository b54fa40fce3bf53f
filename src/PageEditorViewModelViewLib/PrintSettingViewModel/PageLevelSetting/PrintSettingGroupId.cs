// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorViewModelViewLib.PrintSettingViewModel.PageLevelSetting
{
    internal static class PrintSettingGroupId
    {
        internal static string Chapter { get { return "Chapter"; } }
        internal const string Pagination = "Pagination";
        internal static string Sheet { get { return "Sheet"; } }
    }
}
