// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace PrintTicketLib.TalbeDex.Schema
{
    internal static class SchemaConstants
    {
        internal static string DEVICE_NAME_PROPERTY { get { return "DEVICE_NAME_PROPERTY"; } }
    }
}
