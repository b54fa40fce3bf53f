/*
 * Removes the n-in-1 setting from a print ticket by passing the document to the RemoveFrom method
 * of a new NIn1Data; nothing is returned.
 */
using PrintSettingLibrary;
using System.Xml;
using PrintTicketLib.TalbeDex;

namespace WELTAREL.PrintSettings.Defaults
{
    internal class DefaultRemover : IPrintSettingRemover
    {
        public DefaultRemover()
        {
        }

        public void Remove(XmlDocument pt)
        {
            NIn1Data data = new NIn1Data();
            data.RemoveFrom(pt);
        }
    }
}
