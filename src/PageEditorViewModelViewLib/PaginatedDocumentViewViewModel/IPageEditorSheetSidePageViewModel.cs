using System;
using PageEditorLib;
using PageEditorSharedDataLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the required data fields and commands that
  /// are needed to support the page editor sheet side page, this is a 
  /// still a pure virtual model
  /// </summary>
  public interface IPageEditorSheetSidePageViewModel :
    IPrintSettingBadgeViewModelContainer, IPrintSettingToolReceiver, IPageEditorDocumentPartTypesContainer,
    PageEditorViewModelViewLib.IDeletable, PageEditorViewModelViewLib.IUndeletable,
    PageEditorViewModelViewLib.ISelectable, PageEditorViewModelViewLib.IFocusable
  {
    /// <summary>
    /// Page number shown for the page in the view.
    /// </summary>
    int PageNumber { get; }

    /// <summary>
    /// Logical sheet side number of the side that holds this page.
    /// </summary>
    int SheetSideLogicalNumber { get; }

    /// <summary>
    /// Page uri as a string, unlike the Uri type used by the library interfaces.
    /// </summary>
    string Uri { get; }

    /// <summary>
    /// takes appropriate action for the select page command
    /// </summary>
    void SelectSinglePageCommand();

    /// <summary>
    /// takes appropriate action for the select/deselect page command
    /// </summary>
    void SelectDeselectPageCommand();

    /// <summary>
    /// takes appropriate action for the select page range command
    /// </summary>
    void SelectPageRangeCommand();

    /// <summary>
    /// takes appropriate action for the delete all selected pages command
    /// </summary>
    void DeleteAllSelectedCommand();

    /// <summary>
    /// takes appropriate action for the pagination refresh command
    /// </summary>
    void PaginationRefreshCommand();
  }
}
