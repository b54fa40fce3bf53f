// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorViewModelViewLib.PrintSettingViewModel.PageLevelSetting
{
    internal static class PrintSettingSubGroupId
    {
        internal static string Divider { get { return "Divider"; } }
        internal static string Margin { get { return "Margin"; } }
    }
}
