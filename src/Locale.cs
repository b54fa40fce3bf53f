// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
// Except the IDs used as names of raised properties (DisplayModeModel.DisplayMode, StapleAreaViewModel's properties): each
// equals the property it names, since a change notification names the property by it.
internal static class Locale
{
    internal static string CRSET_ID_10 { get { return "CRSET_ID_10"; } }
    internal static string CRSET_ID_1151 { get { return "CRSET_ID_1151"; } }
    internal static string CRSET_ID_15 { get { return "CRSET_ID_15"; } }
    internal static string CRSET_ID_19 { get { return "CRSET_ID_19"; } }
    internal static string CRSET_ID_196 { get { return "CRSET_ID_196"; } }
    internal static string CRSET_ID_197 { get { return "CRSET_ID_197"; } }
    internal static string CRSET_ID_497 { get { return "StapleAreaPosition"; } }
    internal static string CRSET_ID_498 { get { return "StapleAreaWidth"; } }
    internal static string CRSET_ID_499 { get { return "StapleAreaHeight"; } }
    internal static string CRSET_ID_500 { get { return "StapleOrientationAngle"; } }
    internal static string CRSET_ID_501 { get { return "StaplePosition"; } }
    internal static string CRSET_ID_502 { get { return "StapleLength"; } }
    internal static string CRSET_ID_503 { get { return "StapleLine"; } }
    internal static string CRSET_ID_504 { get { return "StaplePoint"; } }
    internal static string CRSET_ID_505 { get { return "StapleThickness"; } }
    internal static string CRSET_ID_506 { get { return "PointThickness"; } }
    internal static string CRSET_ID_507 { get { return "OffSet"; } }
    internal static string CRSET_ID_508 { get { return "StapleImagePosition"; } }
    internal static string CRSET_ID_509 { get { return "StapleImageWidth"; } }
    internal static string CRSET_ID_510 { get { return "StapleImageHeight"; } }
    internal static string CRSET_ID_756 { get { return "CRSET_ID_756"; } }
    internal static string CRSET_ID_830 { get { return "DisplayMode"; } }
    internal static string DeviceOption { get { return "DeviceOption"; } }
    internal static string ErroFeedDirectionNotMatch { get { return "ErroFeedDirectionNotMatch"; } }
    internal static string TrayAutoName { get { return "TrayAutoName"; } }
    internal static string TrayLargeCapacity { get { return "TrayLargeCapacity"; } }

    /// <summary>
    /// Looks up the text of a locale ID; with the texts hidden, the ID stands for itself.
    /// </summary>
    internal static string Localize(this string id) { return id; }
}
