// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.TalbeDex
{
    internal static class KMBackCoverPropertySchema
    {
        internal static string KEY_BackCover { get { return "KEY_BackCover"; } }
    }
}
