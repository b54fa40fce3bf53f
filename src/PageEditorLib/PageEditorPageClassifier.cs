using System.Xml;
using PrintTicketLib;
using PrintSettingLibrary;

namespace PageEditorLib
{
    /// <summary>
    /// Classifies pages according to the following rules:
    /// 
    /// New Preview Document Sheet when:
    /// 1. BindingSettingsChanged
    /// 2. TrayChanged
    /// 3. MediaChanged
    /// 5. NewSheetRequired
    /// 6. PageOverflow
    /// 
    /// New Preview Document Sheet Side when:
    /// 1. Backside of Sheet is available
    /// 2. OutputPaperTypeChanged 
    /// 
    /// </summary>
    public class PageEditorPageClassifier
    {
        /// <summary>
        /// Is this page a back side page
        /// </summary>
        private bool Back;

        /// <summary>
        /// Count of pages in the given Sheet Side
        /// </summary>
        private int PageCount;

        /// <summary>
        /// Previous Page Print Settings
        /// </summary>
        private PageEditorPageClassifierPrintSettings PrevPrintSettings;

        /// <summary>
        /// Creates a new instance of a PageEditorPageClassifier
        /// </summary>
        public PageEditorPageClassifier()
        {
            Reset();
        }

        /// <param name="nextpagePrintTicket">Print Ticket for the next page for which the location is to be determined</param>
        /// <returns>Page Location</returns>
        public EPageEditorPageLocation GetNextLogicalPageLocation(XmlDocument nextpagePrintTicket)
        {
            // Settings are parsed from the ticket of each page before any comparison.
            var currentPrintSettings = new PageEditorPageClassifierPrintSettings(nextpagePrintTicket);

            // The first page always starts a new sheet on its front; Back = true means the next
            // side change starts another sheet unless duplex.
            if (PrevPrintSettings == null) // If previous page settings are unknown (first page determination)
            {
                Back = true;
                PageCount = 1;
                PrevPrintSettings = currentPrintSettings;
                return EPageEditorPageLocation.NextSheet;
            }

            // Check for Sheet overflow
            // For All Cases
            if (PrevPrintSettings.IsBooklet == false && // Do not check for Sheet Overflow in Booklet mode (Cover Insert is the only exception)
                (PrevPrintSettings.MediaType != currentPrintSettings.MediaType ||
                 PrevPrintSettings.InputTray != currentPrintSettings.InputTray ||
                 PrevPrintSettings.OutputTray != currentPrintSettings.OutputTray ||
                 PrevPrintSettings.IsDuplex != currentPrintSettings.IsDuplex ||
                 (PrevPrintSettings.OutputPaperSize.pageWidth != currentPrintSettings.OutputPaperSize.pageWidth ||
                  PrevPrintSettings.OutputPaperSize.pageHeight != currentPrintSettings.OutputPaperSize.pageHeight) &&
                 (PrevPrintSettings.OutputPaperSize.pageWidth != currentPrintSettings.OutputPaperSize.pageHeight ||
                  PrevPrintSettings.OutputPaperSize.pageHeight != currentPrintSettings.OutputPaperSize.pageWidth)) ||
                currentPrintSettings.IsForceFrontSide)
            {
                Back = true;
                PageCount = 1;
                PrevPrintSettings = currentPrintSettings;
                return EPageEditorPageLocation.NextSheet;
            }

            // else if it's the Same Sheet Side or Next SheetSide
            if (PrevPrintSettings.PagesInSheetSide != currentPrintSettings.PagesInSheetSide || // Pages In SheetSide (DeviceN)
                PrevPrintSettings.Nin1OrderType != currentPrintSettings.Nin1OrderType || // Nin1OrderType (alters DeviceN settings)
                PrevPrintSettings.PagesInSheetSide <= (uint)PageCount || // Pages In Sheetside (DeviceN)
                (PrevPrintSettings.IsBooklet == false &&
                 PrevPrintSettings.BindingPosition != currentPrintSettings.BindingPosition && // Parameters to compare only in non-booklet mode
                 PrevPrintSettings.UIBindingPosition != currentPrintSettings.UIBindingPosition))
            {
                PageCount = 1;
                PrevPrintSettings = currentPrintSettings;
                // With duplex, a front side is followed by its back; the following side change
                // then opens a new sheet.
                if (Back && PrevPrintSettings.IsDuplex == true)
                {
                    Back = false;
                    return EPageEditorPageLocation.NextSheetSide;
                }
                Back = true;
                return EPageEditorPageLocation.NextSheet;
            }

            // Page fits on the current side; the count grows until PagesInSheetSide is reached.
            PageCount++;
            PrevPrintSettings = currentPrintSettings;
            return EPageEditorPageLocation.SameSheetSide;
        }


        /// <summary>
        /// Must be called before classifying a new page sequence; the next call is then treated as
        /// the first page.
        /// </summary>
        public void Reset()
        {
            PrevPrintSettings = null;
            Back = true;
            PageCount = 0;
        }
    }
}
