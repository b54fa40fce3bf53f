// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreview.Localization.Help
{
    internal static class ResourcesHelp
    {
        internal static string DefaultHelpFile { get { return "DefaultHelpFile"; } }
    }
}
