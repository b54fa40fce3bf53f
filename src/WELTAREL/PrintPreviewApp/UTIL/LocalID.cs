// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp.UTIL
{
    internal static class LocalID
    {
        internal static string ID_BUTTON_CANCEL { get { return "ID_BUTTON_CANCEL"; } }
        internal static string ID_BUTTON_OK { get { return "ID_BUTTON_OK"; } }
        internal static string ID_TITLE_MANUAL_ZOOM_DIALOG { get { return "ID_TITLE_MANUAL_ZOOM_DIALOG"; } }
        internal static string ID_ZOOM_DIALOG_PERCENT { get { return "ID_ZOOM_DIALOG_PERCENT"; } }
        internal static string ID_ZOOM_DIALOG_PROMPT { get { return "ID_ZOOM_DIALOG_PROMPT"; } }
    }
}
