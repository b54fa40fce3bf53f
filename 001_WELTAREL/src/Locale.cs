// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
internal static class Locale
{
    internal static string CRSET_ID_10 { get { return "CRSET_ID_10"; } }
    internal static string CRSET_ID_1151 { get { return "CRSET_ID_1151"; } }
    internal static string CRSET_ID_15 { get { return "CRSET_ID_15"; } }
    internal static string CRSET_ID_19 { get { return "CRSET_ID_19"; } }
    internal static string CRSET_ID_196 { get { return "CRSET_ID_196"; } }
    internal static string CRSET_ID_197 { get { return "CRSET_ID_197"; } }
    internal static string CRSET_ID_497 { get { return "CRSET_ID_497"; } }
    internal static string CRSET_ID_498 { get { return "CRSET_ID_498"; } }
    internal static string CRSET_ID_499 { get { return "CRSET_ID_499"; } }
    internal static string CRSET_ID_500 { get { return "CRSET_ID_500"; } }
    internal static string CRSET_ID_501 { get { return "CRSET_ID_501"; } }
    internal static string CRSET_ID_502 { get { return "CRSET_ID_502"; } }
    internal static string CRSET_ID_503 { get { return "CRSET_ID_503"; } }
    internal static string CRSET_ID_504 { get { return "CRSET_ID_504"; } }
    internal static string CRSET_ID_505 { get { return "CRSET_ID_505"; } }
    internal static string CRSET_ID_506 { get { return "CRSET_ID_506"; } }
    internal static string CRSET_ID_507 { get { return "CRSET_ID_507"; } }
    internal static string CRSET_ID_508 { get { return "CRSET_ID_508"; } }
    internal static string CRSET_ID_509 { get { return "CRSET_ID_509"; } }
    internal static string CRSET_ID_510 { get { return "CRSET_ID_510"; } }
    internal static string CRSET_ID_756 { get { return "CRSET_ID_756"; } }
    internal static string CRSET_ID_830 { get { return "CRSET_ID_830"; } }
    internal static string DeviceOption { get { return "DeviceOption"; } }
    internal static string ErroFeedDirectionNotMatch { get { return "ErroFeedDirectionNotMatch"; } }
    internal static string TrayAutoName { get { return "TrayAutoName"; } }
    internal static string TrayLargeCapacity { get { return "TrayLargeCapacity"; } }

    /// <summary>
    /// Looks up the text of a locale ID; with the texts hidden, the ID stands for itself.
    /// </summary>
    internal static string Localize(this string id) { return id; }
}
