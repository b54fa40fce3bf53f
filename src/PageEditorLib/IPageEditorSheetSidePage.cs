using System;

namespace PageEditorLib
{
  /// <summary>
  /// This interface defines a paginated document sheet side page as upheld by the page editor library.
  /// </summary>
  public interface IPageEditorSheetSidePage :
    IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer, PageEditorLib.IPrintSettingToolReceiver
  {

    /// <summary>
    /// Logical sheet side number the page is placed on, starting from 1, matching
    /// IPageEditorSheetSide.SheetSideLogicalNumber.
    /// </summary>
    int SheetSideLogicalNumber { get; set; }

    /// <summary>
    /// Logical page number as used by the warning manager and the logical document view.
    /// </summary>
    int LogicalPageNumber { get; set; }

    /// <summary>
    /// Shows if page is marked deleted.
    /// </summary>
    /// <remarks>
    /// At the point where this has an implementation this only holds the deleted state. A more
    /// realistic implementation would be to write an OpenXml package 
    /// </remarks>
    bool Deleted { get; set; }


    /// <summary>
    /// Marked obsolete, so every use raises a compiler warning; callers can find the page through
    /// the sheet side's ContainsPage instead.
    /// </summary>
    [Obsolete]
    Uri Uri { get; }
  }
}
