// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp.Model
{
    internal static class iniFileKeys
    {
        internal const string CapabilitiesFileKey = "CapabilitiesFileKey";
        internal const string CstFileKey = "CstFileKey";
        internal const string DeviceOptionsFileKey = "DeviceOptionsFileKey";
        internal const string DriverIFFileKey = "DriverIFFileKey";
        internal const string HelpFileKey = "HelpFileKey";
        internal const string JobIdKey = "JobIdKey";
        internal const string JobNameKey = "JobNameKey";
        internal const string LocalizationFileKey = "LocalizationFileKey";
        internal const string PipeNameKey = "PipeNameKey";
        internal const string PipeServerKey = "PipeServerKey";
        internal const string PrinterNameKey = "PrinterNameKey";
        internal const string PrinterPortKey = "PrinterPortKey";
        internal const string ServerNameKey = "ServerNameKey";
        internal const string VersionFileKey = "VersionFileKey";
    }
}
