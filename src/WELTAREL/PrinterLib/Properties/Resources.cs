// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib.Properties
{
    internal static class Resources
    {
        internal static string FILE_BACKGROUND_IMAGE_VERSION { get { return "FILE_BACKGROUND_IMAGE_VERSION"; } }
        internal static string FORMAT_DRIVER_FILEPATH { get { return "FORMAT_DRIVER_FILEPATH"; } }
        internal static string PIPELINECONFIGurationModule { get { return "PIPELINECONFIGurationModule"; } }
        internal static string STR_ERROR_FILENOTFOUND_NAME { get { return "STR_ERROR_FILENOTFOUND_NAME"; } }
    }
}
