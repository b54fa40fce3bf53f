// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    internal static class PelroRiaSchema
    {
        internal static string BACKCOVERNAMESPACE_FEATURE { get { return "BACKCOVERNAMESPACE_FEATURE"; } }
    }
}
