using System.Xml;

using PrintSettingLibrary;
using PrintTicketLib.TalbeDex;

namespace PrintDefaults
{
    // removes the duplex setting from a print ticket.
    internal class DuplexSettingRemover : IPrintSettingRemover
    {
        public DuplexSettingRemover()
        {
        }

        public void Remove(XmlDocument pt)
        {
            // A new, empty duplex data object is enough here, because RemoveFrom only needs to
            // know which setting to strip from the ticket.
            new KMPageDuplexData().RemoveFrom(pt);
        }
    }
}
