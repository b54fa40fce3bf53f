/*
 * Represents a sheet side that holds no document page. It has no Uri and no thumbnail, starts with
 * the part type Blank, and reports through CanReceiveTool that it accepts no print setting tools.
 * Callers read and write the deletion flag, logical page number and sheet side number as plain
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using PageEditorSharedDataLib;
using PageEditorLib;

namespace PageEditorLib
{
    public class PageEditorBlankSheetSidePage : IPageEditorSheetSidePage, IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer, IPrintSettingToolReceiver
    {
        #region [Backing Fields]
        bool _Deleted;
        /// <summary>
        /// Both numbers use -1 until a caller assigns one. The setters store any value without
        /// checking it.
        /// </summary>
        int _LogicalPageNumber = -1;
        int _SheetSideIndex = -1;
        private ObservableCollection<PageEditorDocumentPartType> types;
        private ObservableCollection<IPrintSettingBadge> _badges;
        #endregion

        #region [Public properties]
        /// <summary>
        /// Should this page be removed from output
        /// </summary>
        public bool Deleted
        {
            get { return _Deleted; }
            set{ _Deleted = value; }
        }

        /// <summary>
        /// Location of the page in reference to the Print Ticket (location pertains to logical page number)
        /// </summary>
        public int LogicalPageNumber
        {
            get { return _LogicalPageNumber; }
            set { _LogicalPageNumber = value; }
        }

        /// <summary>
        /// A blank side has no backing page, so it has no location to report.
        /// </summary>
        public Uri Uri
        {
            get { return null; }
        }

        /// <summary>
        /// returns the Image for the Page
        /// </summary>
        public FrameworkElement PageThumbnail(Size thumbnailArea)
        {
            return null;
        }

        /// <summary>
        /// Page Number within the corresponding Sheet Side on the logical collection of pages
        /// </summary>
        public int SheetSideLogicalNumber { get { return _SheetSideIndex; } set { _SheetSideIndex = value; } }

        /// <summary>
        /// Gets the Badges Collection
        /// </summary>
        public ObservableCollection<IPrintSettingBadge> Badges { get { return _badges; } }

        public IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            throw new NotImplementedException();
        }

        public void AddBadge(IPrintSettingBadge badge)
        {
            throw new NotImplementedException();
        }
        public void RemoveBadge(IPrintSettingBadge badge)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get { return types; }
        }

        /// <summary>
        /// The constructor seeds the types collection with Blank, so a new instance answers true
        /// for Blank until Remove takes it out.
        /// </summary>
        public Boolean IsType(PageEditorDocumentPartType type)
        {
            return types.Contains(type);
        }
        
        /// <summary>
        /// Removing a type that is not present leaves the collection unchanged. Removing Blank can
        /// leave the collection empty.
        /// </summary>
        public void Remove(PageEditorDocumentPartType type)
        {
            types.Remove(type);
        }
        #endregion

        /// <summary>
        /// Both collections are created here, so Badges and Types are non-null after construction.
        /// Badges starts empty and Types holds only Blank.
        /// </summary>
        public PageEditorBlankSheetSidePage()
        {
            _Deleted = false;
            _badges = new ObservableCollection<IPrintSettingBadge>();
            types = new ObservableCollection<PageEditorDocumentPartType>();
            types.Add(PageEditorDocumentPartType.Blank);
        }

        public void AddPrintSettingTool(IPrintSettingTool tool)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning false tells callers that this side takes no print setting tools.
        /// </summary>
        public bool CanReceiveTool()
        {
            return false ;
        }
    }

}
