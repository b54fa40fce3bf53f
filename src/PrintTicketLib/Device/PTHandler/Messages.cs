// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.Device.PTHandler
{
    internal static class Messages
    {
        internal static string MessageMediaTypeNotFound { get { return "MessageMediaTypeNotFound"; } }
    }
}
