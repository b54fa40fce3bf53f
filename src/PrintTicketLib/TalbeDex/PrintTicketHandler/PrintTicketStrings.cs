// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.TalbeDex.PrintTicketHandler
{
    internal static class PrintTicketStrings
    {
        internal static string Λ() { return "Λ"; }
        internal static string б() { return "б"; }
        internal static string в() { return "в"; }
        internal static string г() { return "г"; }
    }
}
