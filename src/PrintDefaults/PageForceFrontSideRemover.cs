/*
 * Removes one setting from a print ticket XML document by handing the document to a new
 * PageForceFrontSideData, whose RemoveFrom edits it in place.
 */
using System.Xml;
using PageEditorSharedDataLib;
using PrintSettingLibrary;
using PrintTicketLib.TalbeDex;
using PrintTicketLib.TalbeDex.Schema;
using PrintTicketLib.ElteVikSchema;

namespace PrintDefaults
{
    internal class PageForceFrontSideRemover : IPrintSettingRemover
    {
        public PageForceFrontSideRemover()
        {
        }

        public void Remove(XmlDocument pt)
        {
            PageForceFrontSideData pageForceFrontSideData = new PageForceFrontSideData();
            pageForceFrontSideData.RemoveFrom(pt);
        }
    }
}
