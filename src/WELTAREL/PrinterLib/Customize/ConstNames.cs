// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrinterLib.Customize
{
    internal static class ConstNames
    {
        internal const string A = "A";
        internal const string B = "B";
        internal const string B1 = "B1";
        internal const string B2 = "B2";
        internal const string C = "C";
        internal const string Diameter = "Diameter";
        internal static string PrvCapSource { get { return "PrvCapSource"; } }
        internal static string XmlSource { get { return "XmlSource"; } }
    }
}
