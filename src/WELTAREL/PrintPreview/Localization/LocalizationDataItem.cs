// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization
{
    internal static class LocalizationDataItem
    {
        internal static string About_KPDVersionCoreKPD { get { return "About_KPDVersionCoreKPD"; } }
        internal static string About_KPDVersionRenderingObject { get { return "About_KPDVersionRenderingObject"; } }
        internal static string About_OptionType_Platform { get { return "About_OptionType_Platform"; } }
        internal static string EasyPrint_WarningMessage_Overflow { get { return "EasyPrint_WarningMessage_Overflow"; } }
    }
}
