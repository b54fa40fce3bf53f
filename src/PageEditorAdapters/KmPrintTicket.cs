using System;
using System.Linq;
using System.Xml;
using Localization;
using PageEditorSharedDataLib;
using PrintTicketLib;

namespace PageEditorAdapters
{
    /// <summary>
    /// Represents print ticket with page level settings
    /// </summary>
    internal class KmPrintTicket : IKmPrintTicket
    {
        /// <summary>
        /// Stores the print ticket
        /// </summary>
        XmlDocument _pt;
        /// <summary>
        /// Stores the print ticket with page level settings
        /// </summary>
        IPageLevelSettingsContainer _pageLevelSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pt">Print Ticket</param>
        /// <param name="pageLevelSettings">Page Level Settings Container</param>
        public KmPrintTicket(XmlDocument pt, IPageLevelSettingsContainer pageLevelSettings)
        {
            // Both arguments are required; a null in either throws before any field is set.
            if (pt != null && pageLevelSettings != null)
            {
                _pt = pt;
                _pageLevelSettings = pageLevelSettings;
            }
            else
                throw new Exception(
                    StringResources.PRINT_TICKET_PAGEEDITOR_PAGEEDITORPRINTTICKET_NEWPARTPRINTTICKETOBJECTMUSTBENOTNULLS);
        }

        /// <summary>
        /// Gets/Sets the original print ticket
        /// </summary>
        public XmlDocument PrintTicket
        {
            get { return _pt; }
            set { _pt = value; }
        }

        /// <summary>
        /// Gets the print ticket with page level settings
        /// </summary>
        public IPageLevelSettingsContainer PageLevelSettingsContainer
        {
            get { return _pageLevelSettings; }
        }

        /// <summary>
        /// Asambles the complete print ticket given that the print ticket was not directly saved to the physical printer
        /// </summary>
        /// <param name="searcher">Helper object used to retreive all the pages</param>
        /// <returns>Complete print ticket with all the page level settings applied</returns>
        public XmlDocument GetResultingPrintTicket(IPaginatedDocumentSearcher searcher)
        {
            // Works on a clone so the stored ticket is left unchanged and repeated calls start
            // from the same base.
            var newPt = (XmlDocument) _pt.Clone();

            // Remove page level chapter settings from the print ticket and add 
            // them back according to the ones that are in the page level collection
            var chapter = new ChapterData();
            // Existing chapter settings are removed first so that only pages now marked as
            // chapters remain, with no stale entries.
            chapter.RemoveFrom(newPt);
            chapter.Enabled = true;

            foreach (Uri pageUri in _pageLevelSettings.GetPageUrisWithPageLevelSettings())
            {
                IPageLevelSettings settings = _pageLevelSettings.GetPageLevelSettings(pageUri);
                if (settings.Chapter.IsEnabled)
                {
                    // -1 means the page is not in the preview document; a chapter page there
                    // throws, since its position cannot be placed.
                    int logicalSheetNumber = searcher.GetSheetSideLogicalNumber(pageUri);
                    if (logicalSheetNumber != -1)
                    {
                        // Several pages can map to one sheet side; each sheet side number is
                        // listed only once.
                        if (!chapter.ChapterPages.Contains(logicalSheetNumber))
                        {
                            chapter.ChapterPages.Add(logicalSheetNumber);
                        }
                    }
                    else
                        throw new Exception(StringResources.PRINT_TICKET_PAGEEDITOR_PAGEEDITORPRINTTICKET_PAGEMUSTBEINCLUDEDINPREVIEWDOCUMENT);
                }
            }
            // Chapter data is applied only when at least one chapter exists, sorted ascending;
            // otherwise the ticket has no chapter settings.
            if (chapter.ChapterPages.Count > 0)
            {
                chapter.ChapterPages.Sort();
                chapter.ApplyTo(newPt);
            }
            return newPt;
        }
    }
}
