// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.Device.PrintSettingsData
{
    internal static class Globals
    {
        internal static string MT_STR_STACKTRAY { get { return "MT_STR_STACKTRAY"; } }
        internal static string MT_STR_TAB { get { return "MT_STR_TAB"; } }
    }
}
