// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib.Resources.CultureText
{
    internal static class KMDef
    {
        internal static string JobMediaWeightSHTE9NN8Micelle { get { return "JobMediaWeightSHTE9NN8Micelle"; } }
        internal static string KMDefNamespace { get { return "KMDefNamespace"; } }
        internal static string PageMediaSizeA3Wide { get { return "PageMediaSizeA3Wide"; } }
        internal static string PageMediaSizeA4 { get { return "PageMediaSizeA4"; } }
        internal static string PageMediaTypePlain { get { return "PageMediaTypePlain"; } }
    }
}
