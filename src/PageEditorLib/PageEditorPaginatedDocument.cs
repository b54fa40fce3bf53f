/*
 * Presents a badged document as a paginated document. Sheets live in an observable collection that
 * starts empty and is filled by callers through Sheets, while badges, the URI, print tickets and
 * print setting tools are forwarded to the badged document. The search methods walk the sheets in
 * order, checking the front side before the back, and return NOT_FOUND when nothing matches.
 * PrintDebug dumps the sheet structure and the print tickets to files in debug builds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Windows;
using PageEditorSharedDataLib;
using Localization;

namespace PageEditorLib
{
    /// <summary>
    /// Implements the IPageEditorPaginatedDocument interface.  Provides access to paginated document data from the 
    /// the PageEditorBadgedDocument source.
    /// </summary>
    public class PageEditorPaginatedDocument : IPageEditorPaginatedDocument, IPageEditorBadgeContainer, IPaginatedDocumentSearcher, IPrintSettingToolReceiver
    {
        /// <summary>
        /// Source of badges, URI, print tickets and tool handling. It is never null after
        /// construction, because the constructor throws otherwise.
        /// </summary>
        private PageEditorBadgedDocument mBadgedDocument;
        /// <summary>
        /// Created empty here; this class only reads it, and callers fill it through Sheets.
        /// </summary>
        private ObservableCollection<IPageEditorSheet> mSheetCollection;
        /// <summary>
        /// Returned by the integer search methods when no sheet holds the requested page or side.
        /// </summary>
        public const int NOT_FOUND = -1;

        /// <summary>
        /// PaginatedDocument constructor.
        /// </summary>
        /// <param name="badgedDoc">BadgedDocument reference - used as a data source for this class.</param>
        /// <exception cref="System.Exception">when badgedDoc parameter is null.</exception>
        public PageEditorPaginatedDocument(PageEditorBadgedDocument badgedDoc)
        {
            // A null document is rejected with a localized message, so every forwarding member can
            // use mBadgedDocument without its own check.
            if (badgedDoc != null)
            {
                mBadgedDocument = badgedDoc;
                mSheetCollection = new ObservableCollection<IPageEditorSheet>();
            }
            else
            {
                throw new Exception(StringResources.NullBadgedDocumentException());
            }
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are left out of builds that do not
        /// define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public void PrintDebug(string filename)
        {
            StreamWriter debugOutput = File.CreateText(filename);

            // Print all sheets and pages.
            debugOutput.WriteLine(StringResources.DebugOutputDataTag() + Sheets.Count);
            debugOutput.Write(StringResources.DebugOutputBadgeCollectionTag());
            // Document-level badges are written on one line, each as its group id and subgroup id
            // joined by separators.
            foreach (IPrintSettingBadge badge in Badges)
            {
                debugOutput.Write(badge.Id.GroupId.ToString() + StringResources.GroupIdSeparator() + badge.Id.SubGroupId.ToString()
                        + StringResources.BadgeSeparator());
            }
            debugOutput.WriteLine("");
            // For each sheet the paper source types are written first. The front and back sides
            // then follow in the same layout: side types, side logical number, and for each page
            // its URI, logical page number, side logical number and badges.
            for (int i = 0; i < Sheets.Count; i++)
            {
                debugOutput.WriteLine(StringResources.DebugOutputSheetTag() + i + StringResources.DebugOutputCollectionTagEndBracket());
                debugOutput.Write(StringResources.DebugOutputPaperSource());
                foreach (PageEditorDocumentPartType type in Sheets[i].Types)
                {
                    debugOutput.Write(type.ToString() + StringResources.BadgeSeparator());
                }
                debugOutput.WriteLine("");
                debugOutput.WriteLine(StringResources.DebugOutputSheetSideTagFront());
                debugOutput.Write(StringResources.DebugOutputSheetSidePaperSource());
                foreach (PageEditorDocumentPartType type in Sheets[i].Front.Types)
                {
                    debugOutput.Write(type.ToString() + StringResources.BadgeSeparator());
                }
                debugOutput.WriteLine("");
                debugOutput.Write(StringResources.DebugOutputSheetSideLogicalNumber());
                debugOutput.WriteLine(Sheets[i].Front.SheetSideLogicalNumber.ToString());
                debugOutput.WriteLine(StringResources.DebugOutputPageCollectionTag());
                for (int k = 0; k < Sheets[i].Front.Pages.Count; k++)
                {
                    debugOutput.WriteLine(StringResources.DebugOutputPageUriTag() + Sheets[i].Front.Pages[k].Uri);
                    debugOutput.WriteLine(StringResources.DebugOutputPageUriPageNumber() + Sheets[i].Front.Pages[k].LogicalPageNumber + StringResources.DebugOutputPageNumberEndBracketTag());
                    debugOutput.WriteLine(StringResources.DebugOutputSheetSideLogicalNumberPageNumber() + Sheets[i].Front.Pages[k].SheetSideLogicalNumber + StringResources.DebugOutputPageNumberEndBracketTag());
                    debugOutput.Write(StringResources.DebugOutputPageBadgeCollectionTag());
                    foreach (IPrintSettingBadge badge in Sheets[i].Front.Pages[k].Badges)
                    {
                        debugOutput.Write(badge.Id.GroupId.ToString() + StringResources.GroupIdSeparator() + badge.Id.SubGroupId.ToString()
                                + StringResources.BadgeSeparator());
                    }
                    debugOutput.WriteLine("");
                }
                debugOutput.WriteLine(StringResources.DebugOutputSheetSideTagBack());
                debugOutput.Write(StringResources.DebugOutputSheetSidePaperSource());
                foreach (PageEditorDocumentPartType type in Sheets[i].Back.Types)
                {
                    debugOutput.Write(type.ToString() + StringResources.BadgeSeparator());
                }
                debugOutput.WriteLine("");
                debugOutput.Write(StringResources.DebugOutputSheetSideLogicalNumber());
                debugOutput.WriteLine(Sheets[i].Back.SheetSideLogicalNumber.ToString());
                debugOutput.WriteLine(StringResources.DebugOutputPageCollectionTag());
                for (int k = 0; k < Sheets[i].Back.Pages.Count; k++)
                {
                    debugOutput.WriteLine(StringResources.DebugOutputPageUriTag() + Sheets[i].Back.Pages[k].Uri);
                    debugOutput.WriteLine(StringResources.DebugOutputPageUriPageNumber() + Sheets[i].Back.Pages[k].LogicalPageNumber + StringResources.DebugOutputPageNumberEndBracketTag());
                    debugOutput.WriteLine(StringResources.DebugOutputSheetSideLogicalNumberPageNumber() + Sheets[i].Back.Pages[k].SheetSideLogicalNumber + StringResources.DebugOutputPageNumberEndBracketTag());
                    debugOutput.Write(StringResources.DebugOutputPageBadgeCollectionTag());
                    foreach (IPrintSettingBadge badge in Sheets[i].Back.Pages[k].Badges)
                    {
                        debugOutput.Write(badge.Id.GroupId.ToString() + StringResources.GroupIdSeparator() + badge.Id.SubGroupId.ToString()
                                + StringResources.BadgeSeparator());
                    }
                    debugOutput.WriteLine("");
                }
            }
            // Closing flushes the writer, so the dump is complete on disk before the print tickets
            // are saved.
            debugOutput.Close();

            // Save the document and page print tickets.
            string printTicketPath = StringResources.DebugOutputPrintTicketPath();
            // The document ticket and one ticket per badged document page are saved under the same
            // path prefix. Page files are told apart by their zero-based page index, not by sheet.
            mBadgedDocument.GetPrintTicket().PrintTicket.Save(printTicketPath + StringResources.DebugOutputDocumentPrintTicketFile());
            for (int pageIndex = 0; pageIndex < mBadgedDocument.Pages.Count; pageIndex++)
            {
                mBadgedDocument.Pages[pageIndex].GetPrintTicket().PrintTicket.Save(printTicketPath + StringResources.DebugOutputPagePrintTicketPrefix()
                        + pageIndex.ToString() + StringResources.DebugOutputPagePrintTicketExtension());
            }
        }
        
        #region IPageEditorBadgeContainer Members

        /// <summary>
        /// Get reference to the badge collection.
        /// </summary>
        public ObservableCollection<IPrintSettingBadge> Badges
        {
            // Returns the badged document's collection itself; no copy is made here.
            get { return mBadgedDocument.Badges; }
        }

        /// <summary>
        /// Get a reference to the badge with requested id, null if not found.
        /// </summary>
        /// <param name="printSettingGroupId">PrintSettingGroupId of the badge requested.</param>
        /// <returns>reference to the requested badge.</returns>
        public IPrintSettingBadge GetBadge(String printSettingGroupId)
        {
            return mBadgedDocument.GetBadge(printSettingGroupId);
        }

        /// <summary>
        /// Add a badge to the collection.
        /// </summary>
        /// <param name="badge">IPageEditorBadge to be added.</param>
        public void AddBadge(IPrintSettingBadge badge)
        {
            mBadgedDocument.AddBadge(badge);
        }

        /// <summary>
        /// Removing a badge is not supported by the paginated document.
        /// </summary>
        public void RemoveBadge(IPrintSettingBadge badge)
        {
            // Always throws NotSupportedException, so code holding this object as
            // IPageEditorBadgeContainer must not call RemoveBadge on it.
            throw new NotSupportedException();
        }

        #endregion

        #region IPageEditorPaginatedDocument members
        
        /// <summary>
        /// All search methods below read this collection, so they return NOT_FOUND or an empty list
        /// until sheets are added.
        /// </summary>
        public ObservableCollection<IPageEditorSheet> Sheets
        {
            get { return mSheetCollection; }
        }

        public Uri Uri
        {
            get { return mBadgedDocument.Uri; }
        }

        #endregion

        #region IPaginatedDocumentSearcher members

        /// <summary>
        /// Scans sheets in order, checking front pages before back pages, and returns the side
        /// logical number stored on the first page whose logical page number matches. Example: if
        /// logical page 3 sits on the back of sheet 0 with side number 2, the result is 2 and later
        /// sheets are not examined.
        /// </summary>
        public int GetSheetSideLogicalNumberOfLogicalPageNumber(int logicalPageNumber)
        {
            for (int sheetIndex = 0; sheetIndex < mSheetCollection.Count; sheetIndex++)
            {
                // The count checks only skip empty sides; a foreach over an empty list would do
                // nothing either.
                if (mSheetCollection[sheetIndex].Front.Pages.Count > 0)
                {
                    foreach (IPageEditorSheetSidePage page in mSheetCollection[sheetIndex].Front.Pages)
                    {
                        if (page.LogicalPageNumber == logicalPageNumber)
                        {
                            return page.SheetSideLogicalNumber;
                        }
                    }
                }

                if (mSheetCollection[sheetIndex].Back.Pages.Count > 0)
                {
                    foreach (IPageEditorSheetSidePage page in mSheetCollection[sheetIndex].Back.Pages)
                    {
                        if (page.LogicalPageNumber == logicalPageNumber)
                        {
                            return page.SheetSideLogicalNumber;
                        }
                    }
                }
            }

            // Reached when no page on any side carries the requested logical page number,
            // including when there are no sheets.
            return NOT_FOUND;
        } // GetSheetSideLogicalNumberOfLogicalPageNumber

        /// <summary>
        /// Collects the logical page numbers, in page order, of the first sheet side whose logical
        /// number matches. When no side matches, the result is an empty list, not null.
        /// </summary>
        public List<int> GetLogicalPageNumbersInSheetSideLogicalNumber(int logicalSheetSideNumber, bool includeDeleted)
        {
            List<int> logicalPageNumbers = new List<int>();

            foreach (IPageEditorSheet sheet in mSheetCollection)
            {
                IPageEditorSheetSide sheetSide = sheet.GetSheetSideWithLogicalSheetSideNumber(logicalSheetSideNumber);
                if (sheetSide != null)
                {
                    // With includeDeleted true every page is taken; with false, deleted pages are
                    // skipped. Example: pages 5, 6 (deleted) and 7 give [5, 6, 7] or [5, 7].
                    for (int pageIndex = 0; pageIndex < sheetSide.Pages.Count; pageIndex++)
                    {
                        // If includeDeleted is false and the page is not deleted, or if 
                        // includeDeleted is true and it doesn't matter if the page is deleted.
                        if ((includeDeleted == false && sheetSide.Pages[pageIndex].Deleted == false)
                            || (includeDeleted == true))
                        {
                            logicalPageNumbers.Add(sheetSide.Pages[pageIndex].LogicalPageNumber);
                        }
                    }
                    // Later sheets are not searched, so if two sheets carry the same side number,
                    // only the first one's pages are returned.
                    break; // exit the foreach
                }
            } // foreach
            return logicalPageNumbers;
        } // GetLogicalPageNumbersInSheetSideLogicalNumber

        /// <summary>
        /// Finds the page by URI, checking the front before the back on each sheet. It returns the
        /// logical number of the side that holds the page, not the number stored on the page
        /// itself.
        /// </summary>
        public int GetSheetSideLogicalNumber(Uri pageUri)
        {
            int sheetIndex = 0;
            for (sheetIndex = 0; sheetIndex < mSheetCollection.Count; sheetIndex++)
            {
                if (mSheetCollection[sheetIndex].Front.ContainsPage(pageUri))
                {
                    return mSheetCollection[sheetIndex].Front.SheetSideLogicalNumber;
                }
                else if (mSheetCollection[sheetIndex].Back.ContainsPage(pageUri))
                {
                    return mSheetCollection[sheetIndex].Back.SheetSideLogicalNumber;
                }
            }

            return NOT_FOUND;
        } // GetSheetSideLogicalNumber


        /// <summary>
        /// Returns the zero-based position in Sheets of the first sheet whose front or back holds
        /// the page URI. This is an index, not a logical number.
        /// </summary>
        public int GetSheetNumber(Uri pageUri)
        {
            int sheetIndex = 0;
            for (sheetIndex = 0; sheetIndex < mSheetCollection.Count; sheetIndex++)
            {
                if (mSheetCollection[sheetIndex].Front.ContainsPage(pageUri))
                {
                    return sheetIndex;
                }
                else if (mSheetCollection[sheetIndex].Back.ContainsPage(pageUri))
                {
                    return sheetIndex;
                }
            }

            return NOT_FOUND;
        }

        #endregion
        #region IPrintSettingToolReceiver Members

        /// <summary>
        /// The tool is forwarded unchanged; the badged document decides whether it is accepted.
        /// </summary>
        public void AddPrintSettingTool(IPrintSettingTool tool)
        {
            mBadgedDocument.AddPrintSettingTool(tool);
        }

        public bool CanReceiveTool()
        {
            return mBadgedDocument.CanReceiveTool();
        }

        #endregion
    } // PageEditorPaginatedDocument

    
} // PageEditorLib
