// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
// Except HolePosition_Left_Top, the name of PunchedHoleViewModel.HolePositionLeftTop raised on a scale change: it equals that
// property, since the change notification names the property by it.
namespace WELTAREL.PreviewAreaControlLib
{
    internal static class Resources
    {
        internal static string BindingTarget { get { return "BindingTarget"; } }
        internal static string Height { get { return "Height"; } }
        internal static string HoleDiameter { get { return "HoleDiameter"; } }
        internal static string HoleDiameterInside { get { return "HoleDiameterInside"; } }
        internal static string HolePosition { get { return "HolePosition"; } }
        internal static string HolePosition_Left_Top { get { return "HolePositionLeftTop"; } }
        internal static string HoleRadius { get { return "HoleRadius"; } }
        internal static string ImageShift { get { return "ImageShift"; } }
        internal static string Offset { get { return "Offset"; } }
        internal static string Position { get { return "Position"; } }
        internal static string Scale { get { return "Scale"; } }
        internal static string SimulatedPunchAreaRadiusX { get { return "SimulatedPunchAreaRadiusX"; } }
        internal static string SimulatedPunchAreaRadiusY { get { return "SimulatedPunchAreaRadiusY"; } }
        internal static string Width { get { return "Width"; } }
    }
}
