// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp.Data
{
    internal static class MergedValue
    {
        internal static string V_16583B7 { get { return "V_16583B7"; } }
        internal static string V_17FFFDF { get { return "V_17FFFDF"; } }
        internal static string V_235463C { get { return "V_235463C"; } }
        internal static string V_33E597B { get { return "V_33E597B"; } }
        internal static string V_3595F3D { get { return "V_3595F3D"; } }
        internal static string V_3ACE598 { get { return "V_3ACE598"; } }
        internal static string V_564498E { get { return "V_564498E"; } }
        internal static string V_5646ACF { get { return "V_5646ACF"; } }
        internal static string V_6571C4F { get { return "V_6571C4F"; } }
        internal static string V_76582ED { get { return "V_76582ED"; } }
        internal static string V_78585C0 { get { return "V_78585C0"; } }
    }
}
