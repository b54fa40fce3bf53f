// Hidden strings: the program's own texts for these members are not in the tree, so each value is its member's own name.
namespace WELTAREL.PrintPreviewApp
{
    internal sealed class MessageData
    {
        private static readonly MessageData defaultInstance = new MessageData();

        internal static MessageData Default { get { return defaultInstance; } }

        internal string StatusAnalyzing { get { return "StatusAnalyzing"; } }
        internal string StatusError { get { return "StatusError"; } }
        internal string StatusMerging { get { return "StatusMerging"; } }
        internal string StatusPrinting { get { return "StatusPrinting"; } }
        internal string StatusReady { get { return "StatusReady"; } }
        internal string StatusSpooling { get { return "StatusSpooling"; } }
        internal string StatusUpdating { get { return "StatusUpdating"; } }
    }
}
