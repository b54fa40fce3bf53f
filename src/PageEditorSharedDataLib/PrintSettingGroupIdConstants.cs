// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PageEditorSharedDataLib
{
    internal static class PrintSettingGroupIdConstants
    {
        internal static string BO_SUB_ID { get { return "BO_SUB_ID"; } }
        internal const string NI_ID = "NI_ID";
        internal const string PAGE_SETTING_ID = "PAGE_SETTING_ID";
        internal static string PD_DEFAULT_SUB_ID { get { return "PD_DEFAULT_SUB_ID"; } }
        internal const string PD_ID = "PD_ID";
        internal static string PD_SETTING_SUB_ID { get { return "PD_SETTING_SUB_ID"; } }
        internal const string PU_ID = "PU_ID";
    }
}
