/*
 * Provides a minimal sheet-side page that satisfies the page editor's page, badge container,
 * part-type container and tool receiver interfaces. It has no content: the thumbnail and URI are
 * null, and it refuses print setting tools. It does keep real state for badges, part types, a
 * deleted flag and two logical numbers. Code that tracks badges or types on it therefore sees
 * consistent results.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PageEditorLib;

namespace PageEditorAdapters
{
    internal class SheetSidePageStub : IPageEditorSheetSidePage, PageEditorLib.IPageEditorBadgeContainer, PageEditorLib.IPageEditorDocumentPartTypesContainer, PageEditorLib.IPrintSettingToolReceiver
    {
        public SheetSidePageStub()
        {
            _deleted = false;
            _badges = new ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge>();
            _types = new ObservableCollection<PageEditorLib.PageEditorDocumentPartType>();
            // Every new stub starts with the PICover type; Remove can take that type off.
            _types.Add(PageEditorLib.PageEditorDocumentPartType.PICover);
        }

        public FrameworkElement PageThumbnail(Size thumbnailArea)
        {
            // No thumbnail is produced, whatever size is requested.
            return null;
        }

        public int LogicalPageNumber
        {
            get
            {
                return _logicalPageNumber;
            }
            set
            {
                _logicalPageNumber = value;
            }
        }

        public bool Deleted
        {
            get
            {
                return _deleted;
            }
            set
            {
                _deleted = value;
            }
        }

        public Uri Uri
        {
            get
            {
                return null;
            }
        }

        public ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge> Badges
        {
            get
            {
                return _badges;
            }
        }

        public ObservableCollection<PageEditorLib.PageEditorDocumentPartType> Types
        {
            get
            {
                return _types;
            }
        }

        /// <summary>
        /// Checks membership in the live collection, so the result reflects any earlier Remove.
        /// </summary>
        public bool IsType(PageEditorLib.PageEditorDocumentPartType type)
        {
            return _types.Contains(type);
        }

        public void Remove(PageEditorLib.PageEditorDocumentPartType type)
        {
            // Removes only the first matching entry; removing a type that is not present leaves
            // the list unchanged.
            _types.Remove(type);
        }

        public PageEditorSharedDataLib.IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            // A linear scan returns the first badge whose Id.GroupId equals the argument, or null
            // when none matches. A later badge with the same group is never returned.
            foreach (PageEditorSharedDataLib.IPrintSettingBadge badge in _badges)
            {
                if (badge.Id.GroupId == printSettingGroupId)
                {
                    return badge;
                }
            }
            return null;
        }

        public void AddBadge(PageEditorSharedDataLib.IPrintSettingBadge badge)
        {
            // There is no duplicate check, so the same badge can be added twice.
            _badges.Add(badge);
        }

        public void RemoveBadge(PageEditorSharedDataLib.IPrintSettingBadge badge)
        {
            _badges.Remove(badge);
        }

        /// <summary>
        /// Does nothing: the page receives no tool (see CanReceiveTool).
        /// </summary>
        public void AddPrintSettingTool(PageEditorSharedDataLib.IPrintSettingTool tool)
        {
        }

        public bool CanReceiveTool()
        {
            return false;
        }

        public int SheetSideLogicalNumber
        {
            get
            {
                return _sheetSideLogicalNumber;
            }
            set
            {
                _sheetSideLogicalNumber = value;
            }
        }

        private bool _deleted;

        private ObservableCollection<PageEditorSharedDataLib.IPrintSettingBadge> _badges;

        private ObservableCollection<PageEditorLib.PageEditorDocumentPartType> _types;

        /// <summary>
        /// Both logical numbers start at -1 until a caller sets them.
        /// </summary>
        private int _logicalPageNumber = -1;

        private int _sheetSideLogicalNumber = -1;
    }
}
