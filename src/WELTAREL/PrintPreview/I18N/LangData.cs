// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.I18N
{
    internal static class LangData
    {
        internal static string I18NLang() { return "I18NLang"; }
    }
}
