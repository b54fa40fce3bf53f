/*
 * Models one printed sheet: SheetSide2 holds the ordered logical pages on one side with a logical
 * number and a plain number, and Sheet2 pairs a front and a back side. Each class also keeps its
 * own document part types and print-setting badges, and the sheet's lists are separate from its
 * sides' lists. The collections are created once and handed out live, so callers add pages and
 * types by changing them directly. Badges are keyed by Id.GroupId, and AddBadge replaces a badge
 * of the same group in place rather than adding a second one. Finding a side by logical number
 * needs both Front and Back to be set first.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;



using PageEditorSharedDataLib;
using PageEditorLib;


namespace PageEditorAdapters
{
    // -----------------
    // --- SheetSide ---
    // -----------------

    internal class SheetSide2 : IPageEditorSheetSide, IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer
    {
        #region Constructors

        /// <summary>
        /// A sheet side: the logical pages printed on one side of a sheet and its document part
        /// types.
        /// </summary>
        public SheetSide2()
        {
            // Both collections are created once and never replaced, so anything bound to Pages or
            // Types stays attached for the object's whole life.
            m_LogicalPagesOnSheetSide = new ObservableCollection<IPageEditorSheetSidePage>();
            m_SheetSideTypes = new ObservableCollection<PageEditorDocumentPartType>();
        }

        #endregion Constructors

        #region IPageEditorSheetSide Members

        /// <summary>
        /// This class has no add method for pages, so callers fill the side by adding to this live
        /// collection directly.
        /// </summary>
        public ObservableCollection<IPageEditorSheetSidePage> Pages
        {
            get { return m_LogicalPagesOnSheetSide; }
        }

        #endregion

        #region Properties

        public int SheetSideLogicalNumber
        {
            get
            {
                return m_SheetSideLogicalNumber;
            }
            set
            {
                m_SheetSideLogicalNumber = value;
            }
        }

        #endregion

        #region Publics

        /// <summary>
        /// Uri's == compares values, so a different Uri instance with the same value still matches.
        /// An empty side returns false.
        /// </summary>
        public bool ContainsPage(Uri pageUri)
        {
            foreach (IPageEditorSheetSidePage page in m_LogicalPagesOnSheetSide)
            {
                if (page.Uri == pageUri)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first page whose Uri equals pageUri; foundPage is null when there is none.
        /// </summary>
        public bool ContainsPage(Uri pageUri, out IPageEditorSheetSidePage foundPage)
        {
            foreach (IPageEditorSheetSidePage page in m_LogicalPagesOnSheetSide)
            {
                if (page.Uri == pageUri)
                {
                    foundPage = page;
                    return true;
                }
            }
            foundPage = null;
            return false;
        }

        #endregion Publics

        #region Member Variables

        /// <summary>
        /// -1 until a logical number is assigned, so lookups by logical number never match an
        /// unnumbered side.
        /// </summary>
        private int m_SheetSideLogicalNumber = -1;

        /// <summary>
        /// Backs SheetSideNumber and defaults to 0, with no unassigned marker unlike the logical
        /// number. The side lookup by logical number never reads it.
        /// </summary>
        private int m_SheetSideNumber;

        #endregion Member Variables

        #region Document Part Type

        private ObservableCollection<PageEditorDocumentPartType> m_SheetSideTypes;

        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get { return m_SheetSideTypes; }
        }

        /// <summary>
        /// Uses the collection's default equality for the type.
        /// </summary>
        public bool IsType(PageEditorDocumentPartType type)
        {
            return m_SheetSideTypes.Contains(type);
        }

        /// <summary>
        /// Removes only the first equal entry. A type that is not present leaves the collection
        /// unchanged and raises no change notification.
        /// </summary>
        public void Remove(PageEditorDocumentPartType type)
        {
            m_SheetSideTypes.Remove(type);
        }

        #endregion Document Part Type

        #region Badges

        private ObservableCollection<IPrintSettingBadge> m_SheetSideBadges = new ObservableCollection<IPrintSettingBadge>();

        public ObservableCollection<IPrintSettingBadge> Badges
        {
            get { return m_SheetSideBadges; }
        }

        /// <summary>
        /// Returns the first badge whose Id.GroupId equals the given id by string equality, or null
        /// when no badge has that group.
        /// </summary>
        public IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            return m_SheetSideBadges.FirstOrDefault(badge => badge.Id.GroupId == printSettingGroupId);
        }

        /// <summary>
        /// A badge of the same group replaces the old one in its position.
        /// </summary>
        public void AddBadge(IPrintSettingBadge badge)
        {
            // Example: badges [A(g1), B(g2)] plus a new C(g2) become [A, C]. The list keeps its
            // order and raises one replace notification instead of a remove and an add.
            IPrintSettingBadge oldBadge = GetBadge(badge.Id.GroupId);
            if (oldBadge == null)
            {
                m_SheetSideBadges.Add(badge);
            }
            else
            {
                // The old badge came from this same collection, so IndexOf always finds it here.
                m_SheetSideBadges[m_SheetSideBadges.IndexOf(oldBadge)] = badge;
            }
        }

        /// <summary>
        /// Removes by badge equality, not by group, so a different badge of the same group stays in
        /// the list.
        /// </summary>
        public void RemoveBadge(IPrintSettingBadge badge)
        {
            m_SheetSideBadges.Remove(badge);
        }

        #endregion Badges

        #region IPageEditorSheetSide Members


        private ObservableCollection<IPageEditorSheetSidePage> m_LogicalPagesOnSheetSide;

        public int SheetSideNumber
        {
            get
            {
                return m_SheetSideNumber;
            }
            set
            {
                m_SheetSideNumber = value;
            }
        }

        #endregion
    }

    // -----------
    // -- Sheet --
    // -----------

    internal class Sheet2 : IPageEditorSheet, IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer
    {
        #region Constructors

        /// <summary>
        /// A physical sheet with a front and a back side and its document part types.
        /// </summary>
        public Sheet2()
        {
            // Front and Back start as null, and they must be assigned before any lookup by logical
            // number.
            m_SheetTypes = new ObservableCollection<PageEditorDocumentPartType>();
        }

        #endregion Constructors

        #region IPageEditorSheet Members

        /// <summary>
        /// The sheet accepts any side and does not check that front and back differ or that their
        /// numbers are set.
        /// </summary>
        public IPageEditorSheetSide Front
        {
            get
            {
                return m_FrontSheetSide;
            }
            set
            {
                m_FrontSheetSide = value;
            }
        }

        public IPageEditorSheetSide Back
        {
            get
            {
                return m_BackSheetSide;
            }
            set
            {
                m_BackSheetSide = value;
            }
        }

        /// <summary>
        /// Gets a sheet side with a given logical sheet side number.
        /// </summary>
        public IPageEditorSheetSide GetSheetSideWithLogicalSheetSideNumber(int sheetSideNumber)
        {
            // Both sides must be set; a null side throws here. Front wins when both carry the same
            // number.
            if (m_FrontSheetSide.SheetSideLogicalNumber == sheetSideNumber)
            {
                return m_FrontSheetSide;
            }
            else if (m_BackSheetSide.SheetSideLogicalNumber == sheetSideNumber)
            {
                return m_BackSheetSide;
            }
            // Returned when neither side carries the requested logical number.
            return null;
        }

        #endregion

        #region Member Variables

        private IPageEditorSheetSide m_FrontSheetSide;
        private IPageEditorSheetSide m_BackSheetSide;
     
        #endregion Member Variables

        #region Document Part Type

        private ObservableCollection<PageEditorDocumentPartType> m_SheetTypes;

        public ObservableCollection<PageEditorDocumentPartType> Types
        {
            get { return m_SheetTypes; }
        }

        /// <summary>
        /// Checks only the sheet's own types. A type held only by one of its sides is not reported
        /// here.
        /// </summary>
        public bool IsType(PageEditorDocumentPartType type)
        {
            if (m_SheetTypes.Contains(type))
            {
                return true;
            }
            return false;
        }

        public void Remove(PageEditorDocumentPartType type)
        {
            m_SheetTypes.Remove(type);
        }

        #endregion Document Part Type

        #region Badges

        private ObservableCollection<IPrintSettingBadge> m_SheetBadges = new ObservableCollection<IPrintSettingBadge>();

        public ObservableCollection<IPrintSettingBadge> Badges
        {
            get { return m_SheetBadges; }
        }

        /// <summary>
        /// Same group lookup as on a side. Sheet badges are kept apart from the badges of the
        /// sheet's sides.
        /// </summary>
        public IPrintSettingBadge GetBadge(string printSettingGroupId)
        {
            return m_SheetBadges.FirstOrDefault(badge => badge.Id.GroupId == printSettingGroupId);
        }

        /// <summary>
        /// A badge of the same group replaces the old one in its position.
        /// </summary>
        public void AddBadge(IPrintSettingBadge badge)
        {
            IPrintSettingBadge oldBadge = GetBadge(badge.Id.GroupId);
            if (oldBadge == null)
            {
                m_SheetBadges.Add(badge);
            }
            else
            {
                m_SheetBadges[m_SheetBadges.IndexOf(oldBadge)] = badge;
            }
        }

        /// <summary>
        /// Like on a side, this removes by badge equality and not by group.
        /// </summary>
        public void RemoveBadge(IPrintSettingBadge badge)
        {
            m_SheetBadges.Remove(badge);
        }

        #endregion Badges

    }
}
