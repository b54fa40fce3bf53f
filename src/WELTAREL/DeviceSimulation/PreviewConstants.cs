// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.DeviceSimulation
{
    internal static class PreviewConstants
    {
        internal static string LocalizedFileName { get { return "LocalizedFileName"; } }
    }
}
