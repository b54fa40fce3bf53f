// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PreviewAreaControlLib
{
    /// <summary>
    /// Holds one string per member, each returned by a read-only static property whose text equals
    /// the member's own name, so Constant.ZoomIn yields "ZoomIn"; being internal, the class is
    /// reachable only from its own assembly, and each read runs the getter, though the literal is
    /// interned, so every call returns the same string instance.
    /// </summary>
    internal static class Constant
    {
        internal static string ActualSize { get { return "ActualSize"; } }
        internal static string ErrorText { get { return "ErrorText"; } }
        internal static string ErrorWhileCreatingPreviewAreaImage { get { return "ErrorWhileCreatingPreviewAreaImage"; } }
        internal static string FitToHeight { get { return "FitToHeight"; } }
        internal static string FitToPage { get { return "FitToPage"; } }
        internal static string FitToWidth { get { return "FitToWidth"; } }
        internal static string OnePageView { get { return "OnePageView"; } }
        internal static string PanDown { get { return "PanDown"; } }
        internal static string PanLeft { get { return "PanLeft"; } }
        internal static string PanRight { get { return "PanRight"; } }
        internal static string PanUp { get { return "PanUp"; } }
        internal static string ResetRotation { get { return "ResetRotation"; } }
        /// <summary>
        /// This member has no Degrees suffix, unlike its 90 and 270 neighbours, so its text is
        /// "Rotate180", and a string built as "Rotate" + angle + "Degrees" matches the other two
        /// but not this one.
        /// </summary>
        internal static string Rotate180 { get { return "Rotate180"; } }
        internal static string Rotate270Degrees { get { return "Rotate270Degrees"; } }
        internal static string Rotate90Degrees { get { return "Rotate90Degrees"; } }
        internal static string SaveImage { get { return "SaveImage"; } }
        internal static string SpreadView { get { return "SpreadView"; } }
        internal static string ZoomIn { get { return "ZoomIn"; } }
        internal static string ZoomOut { get { return "ZoomOut"; } }
    }
}
