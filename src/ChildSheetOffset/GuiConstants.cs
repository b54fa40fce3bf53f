// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace ChildSheetOffset
{
    internal static class GuiConstants
    {
        internal static string EndPoint { get { return "EndPoint"; } }
        internal static string MountainFoldShadowHeight { get { return "MountainFoldShadowHeight"; } }
        internal static string MountainFoldShadowWidth { get { return "MountainFoldShadowWidth"; } }
        internal static string SimulatedFoldAreaHeight { get { return "SimulatedFoldAreaHeight"; } }
        internal static string SimulatedFoldAreaStartPoint { get { return "SimulatedFoldAreaStartPoint"; } }
        internal static string SimulatedFoldAreaWidth { get { return "SimulatedFoldAreaWidth"; } }
        internal static string SimulatedMountainFoldAreaHeight { get { return "SimulatedMountainFoldAreaHeight"; } }
        internal static string SimulatedMountainFoldAreaWidth { get { return "SimulatedMountainFoldAreaWidth"; } }
        internal static string StartPoint { get { return "StartPoint"; } }
        internal static string StrokeDashSize { get { return "StrokeDashSize"; } }
        internal static string ValleyFoldShadowHeight { get { return "ValleyFoldShadowHeight"; } }
        internal static string ValleyFoldShadowWidth { get { return "ValleyFoldShadowWidth"; } }
    }
}
