/*
 * PrintSideCollection gathers badged pages in insertion order and presents the first page's print
 * ticket as the settings of the whole side. PageEditorPageAdapter wraps one badged page and
 * forwards its deleted state, badges, document part types and print-setting tools to that page.
 * The adapter stores the logical page number and sheet-side number itself, and both stay -1 until
 * a caller assigns them.
 */
using System;
using System.Collections.ObjectModel;
using PageEditorLib;
using PageEditorSharedDataLib;
using PrintPreviewPaginatorLib;

namespace PageEditorAdapters
{
    /// <summary>
    /// PrintSide that will be used to read the print settings from each page
    /// </summary>
    internal class PrintSideCollection : IPrintSide, ISettingContainer
    {
        /// <summary>
        /// Pages returns this same collection instance, so pages added through it are also seen by
        /// Settings.
        /// </summary>
        Collection<PageEditorBadgedPage> _pages;

        public PrintSideCollection()
        {
            _pages = new Collection<PageEditorBadgedPage>();
        }

        public void AddNewPage(PageEditorBadgedPage page)
        {
            this._pages.Add(page);
        }

        public Collection<PageEditorBadgedPage> Pages { get { return this._pages; } }

        public System.Xml.XmlDocument Settings
        {
            get
            {
                // Only the first page's ticket is used for the side. With no pages, Settings is
                // null.
                if (_pages.Count > 0)
                    return _pages[0].GetPrintTicket().PrintTicket;
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// Wraps a badged page and adds its logical page and sheet side numbers
    /// </summary>
    internal class PageEditorPageAdapter : IPageEditorSheetSidePage, IPageEditorBadgeContainer,
        IPageEditorDocumentPartTypesContainer, IPrintSettingToolReceiver
    {
        PageEditorBadgedPage page;
        /// <summary>
        /// -1 marks a number not yet assigned. The constructor sets neither number.
        /// </summary>
        int pageLogicalNumber = -1;
        int sheetSideLogicalNumber = -1;

        /// <summary>
        /// A null page throws at construction, so every forwarding member below can use page
        /// without a null check.
        /// </summary>
        internal PageEditorPageAdapter(PageEditorBadgedPage page)
        {
            if (page != null)
            {
                this.page = page;
            }
            else
            {
                throw new Exception("Page parameter is invalid.");
            }
        }

        #region IPageEditorSheetSidePage

        public int SheetSideLogicalNumber
        {
            get
            {
                return this.sheetSideLogicalNumber;
            }
            set
            {
                this.sheetSideLogicalNumber = value;
            }
        }

        public int LogicalPageNumber
        {
            get
            {
                return this.pageLogicalNumber;
            }
            set
            {
                this.pageLogicalNumber = value;
            }
        }

        public bool Deleted
        {
            get
            {
                // Unlike the two numbers, the deleted flag is kept on the wrapped page, so it is
                // read back from there.
                return this.page.Deleted;
            }
            set
            {
                this.page.Deleted = value;
            }
        }

        public Uri Uri
        {
            get
            {
                return this.page.Uri;
            }
        }
  
        #endregion

        #region IPageEditorBadgeContainer

        public ObservableCollection<IPrintSettingBadge> Badges
        {
            get
            {
                return this.page.Badges;
            }
        }

        public IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            return this.page.GetBadge(printSettingGroupId);
        }

        public void AddBadge(IPrintSettingBadge badge)
        {
            this.page.AddBadge(badge);
        }

        public void RemoveBadge(IPrintSettingBadge badge)
        {
            this.page.RemoveBadge(badge);
        }

        #endregion

        #region IPageEditorDocumentPartTypesContainer

        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get
            {
                return this.page.Types;
            }
        }

        public bool IsType(PageEditorDocumentPartType type)
        {
            return this.page.IsType(type);
        }

        public void Remove(PageEditorDocumentPartType type)
        {
            this.page.Remove(type);
        }

        #endregion

        #region IPrintSettingToolReceiver

        public void AddPrintSettingTool(IPrintSettingTool tool)
        {
            this.page.AddPrintSettingTool(tool);
        }

        public bool CanReceiveTool()
        {
            return this.page.CanReceiveTool();
        }

        #endregion
    }
}
