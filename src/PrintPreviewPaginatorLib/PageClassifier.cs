using System.Linq;
using System.Xml;

namespace PrintPreviewPaginatorLib
{
    /// <summary>
    /// This class is used to identify the type of a page based on its print settings.  
    /// In the normal use case, as pages are printed, pages will be classified as "NextSheet"
    /// or "SameSheetSide".  In the case where n-in-1 printing is set, a page may also be classified as 
    /// "NextSheetSide".
    /// </summary>
    /// <remarks>The class is stateful.  It records the printing settings from the previously created sheet side.
    /// To reset the classifier, call Reset().</remarks>
    public class PageClassifier
    {
        /// <summary>
        /// True while the current side is a front, so that in duplex an overflowing page can move
        /// to its back instead of starting a new sheet.
        /// </summary>
        private bool mDoesNextPageCreateSheetSide;
        /// <summary>
        /// Number of pages already placed on the current side. It is 0 only after Reset.
        /// </summary>
        private int mNextLogicalPageNumber;
        private PageClassifierPrintSettings mPrevSettings;
        private bool mIgnoreNin1;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ignoreNin1">true - n-in-1 is ignored, false - n-in-1 is used to classify pages.</param>
        public PageClassifier(bool ignoreNin1)
        {
            mIgnoreNin1 = ignoreNin1;
            Reset();
        }

        /// <summary>
        /// Compares the nextPagePrintTicket to the settings of the previous sheet side created.  Classify the next logical page.
        /// </summary>
        /// <param name="nextpagePrintTicket">Print ticket of the next page.</param>
        /// <returns>Location of logical page when next positioned when printed.</returns>
        public EPageLocation GetNextLogicalPageLocation(XmlDocument nextpagePrintTicket)
        {
            PageClassifierPrintSettings newSettings = new PageClassifierPrintSettings(nextpagePrintTicket);

            /* If there is no previous sheet side 
             * or 
             * the new print ticket differs in media type, trays, duplex, binding position or 
             * paper size (a rotated paper size counts as the same) 
             * or 
             * the print ticket forces the page onto a front side 
             * then
             * this next logical page will be on the next sheet 
             */
            if ((null == mPrevSettings) ||
                mPrevSettings.MediaType != newSettings.MediaType ||
                mPrevSettings.InputTray != newSettings.InputTray ||
                mPrevSettings.OutputTray != newSettings.OutputTray ||
                mPrevSettings.IsDuplex != newSettings.IsDuplex ||
                mPrevSettings.BindingPosition != newSettings.BindingPosition ||
                newSettings.IsForceFrontSide ||
                ((mPrevSettings.OutputPaperSize.pageWidth != newSettings.OutputPaperSize.pageWidth ||
                  mPrevSettings.OutputPaperSize.pageHeight != newSettings.OutputPaperSize.pageHeight) &&
                 (mPrevSettings.OutputPaperSize.pageWidth != newSettings.OutputPaperSize.pageHeight ||
                  mPrevSettings.OutputPaperSize.pageHeight != newSettings.OutputPaperSize.pageWidth)))
            {
                mDoesNextPageCreateSheetSide = true;
                mNextLogicalPageNumber = 1;
                mPrevSettings = newSettings;
                return EPageLocation.NextSheet;
            }
                        
            /* Else - If (1) n-in-1 is ignored 
             * or 
             * (2) the new print ticket denotes a different n-in-1 setting to print on current sheet side 
             * or 
             * (3) this nup setting fills up the nextsheetside layout
             * then
             * this next logical page will be on the next sheet side.
             * */
            if (mIgnoreNin1 || 
                mPrevSettings.PagesInSheetSide != newSettings.PagesInSheetSide ||
                mPrevSettings.Nin1OrderType != newSettings.Nin1OrderType ||
                mPrevSettings.PagesInSheetSide <= mNextLogicalPageNumber)
            {
                // With 2-up duplex and equal tickets, pages 1 to 5 give NextSheet, SameSheetSide,
                // NextSheetSide, SameSheetSide, NextSheet. When n-in-1 is ignored, every page
                // after the first moves to a new side.
                mNextLogicalPageNumber = 1;
                mPrevSettings = newSettings;
                // Duplex cannot have changed here because the first test passed, so newSettings
                // decides as well as the old settings would.
                if (mDoesNextPageCreateSheetSide && mPrevSettings.IsDuplex)
                {
                    mDoesNextPageCreateSheetSide = false;
                    return EPageLocation.NextSheetSide;
                }
                else
                {
                    mDoesNextPageCreateSheetSide = true;
                    return EPageLocation.NextSheet;
                }
            }
            
            /* Else - the new page will go on the same side as the last page. 
             * */
            mNextLogicalPageNumber++;
            mPrevSettings = newSettings;
            return EPageLocation.SameSheetSide;
        } // GetNextLogicalPageLocation

        /// <summary>
        /// Reset the state of the classifier.
        /// </summary>
        public void Reset()
        {
            // A null previous setting makes the next page always NextSheet.
            mPrevSettings = null;
            mDoesNextPageCreateSheetSide = true;
            mNextLogicalPageNumber = 0;
        }

    }
}
