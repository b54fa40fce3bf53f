// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.TalbeDex
{
    internal static class BookletSchema
    {
        internal static string REF_PROPERTY { get { return "REF_PROPERTY"; } }
    }
}
