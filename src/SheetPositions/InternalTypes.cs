namespace SheetPositions
{
    /// <summary>
    /// The position of a side on a sheet.
    /// </summary>
    internal struct SheetPosition
    {
        /// <summary>
        /// The same sheet-plus-side pair that INavigation.GoToSheetSide takes, but it uses
        /// PageEditorLib.SheetSide instead of ESheetSide.
        /// </summary>
        public int SheetIndex;

        public PageEditorLib.SheetSide SheetSide;
    }
}

namespace PageLayouts
{
    /// <summary>
    /// Defines how pages are placed on a sheet.
    /// </summary>
    internal enum PageLayoutMode
    {
        OnePageOnlyAtLeftRegion = 0,
        OnePageOnlyAtRightRegion = 1,
        OnePageOnlyAtTopRegion = 2,
        OnePageOnlyAtBottomRegion = 3,
        /// <summary>
        /// The four OnePageOnly modes each name a single region. TwoPages is the only mode that
        /// names no region.
        /// </summary>
        TwoPages = 4
    }
}

namespace PrintSettingBadges
{
    using System.Collections.ObjectModel;
    using PrintSettingLibrary;

    /// <summary>
    /// Describes which print settings affect pagination.
    /// </summary>
    internal interface IPaginationSettings
    {
        bool DoesSettingAffectPagination(PrintSettingId id);

        Collection<PrintSettingIdType> GetAllAppliedSettingGroupIds();
    }
}

namespace PageEditorAdapters
{
    using System;
    using PageEditorSharedDataLib;

    /// <summary>
    /// Describes an object holding a print ticket.
    /// </summary>
    internal interface IPrintTicketHolder
    {
        IKmPrintTicket GetPrintTicket();

        /// <summary>
        /// Get and set exchange the same IKmPrintTicket type, so a ticket that is read can be
        /// written back.
        /// </summary>
        void SetPrintTicket(IKmPrintTicket pt);
    }

    /// <summary>
    /// The URIs of the parts of an XPS document.
    /// </summary>
    internal struct XpsPartUris
    {
        /// <summary>
        /// Uri is a class, so a default XpsPartUris holds three nulls until each field is set.
        /// </summary>
        public Uri FdsUri;

        public Uri FdUri;

        public Uri FpUri;
    }
}

namespace ChildSheetOffset
{
    /// <summary>
    /// A color given by its red, green and blue components.
    /// </summary>
    internal struct RgbColor
    {
        /// <summary>
        /// Each component is a byte from 0 to 255. Adding two components yields an int that must be
        /// cast back, for example 200 + 100 = 300, which does not fit.
        /// </summary>
        public byte Red;

        public byte Green;

        public byte Blue;
    }
}

namespace CoverTypes
{
    /// <summary>
    /// Defines the kinds of covers and inserted media.
    /// </summary>
    internal enum CoverType
    {
        /// <summary>
        /// The explicit values keep each kind's number fixed if members are reordered.
        /// </summary>
        MediaSize = 0,
        OHP = 1,
        PICover = 2,
        Cover = 3,
        Chapter = 4
    }
}
