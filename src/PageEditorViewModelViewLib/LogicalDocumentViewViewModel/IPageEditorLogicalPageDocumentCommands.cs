using PageEditorSharedDataLib;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// This interface defines a collection of commands usable in the logical document command interface
  /// </summary>
  public interface IPageEditorLogicalPageDocumentCommands
  {
    /// <summary>
    /// Selects a page and deselects all the rest
    /// </summary>
    /// <param name="page">the page to select</param>
    void SelectSinglePage(IPageEditorLogicalPageViewModel page);

    /// <summary>
    /// Selects a page if it was not selected, deselects it if it was selected
    /// </summary>
    /// <param name="page">the page to select or deselect</param>
    void SelectDeselectPage(IPageEditorLogicalPageViewModel page);

    /// <summary>
    /// Selects a range of pages starting with the smalledst previously selected page 
    /// until the specified page
    /// </summary>
    /// <param name="endPage">the end of the page selection range</param>
    void SelectPageRange(IPageEditorLogicalPageViewModel endPage);

    /// <summary>
    /// deletes all selected pages
    /// </summary>
    void DeleteSelected();

    /// <summary>
    /// returns if any of the selected pages are undeleted
    /// </summary>
    bool CanDeleteSelected();

    /// <summary>
    /// undeletes all selected pages
    /// </summary>
    void UndeleteSelected();

    /// <summary>
    /// returns if any of the selected pages are deleted
    /// </summary>
    bool CanUndeleteSelected();

    /// <summary>
    /// selects all pages between the two pages indexes inclusive
    /// </summary>
    /// <param name="startPageNum">the logical number of the first page in the range</param>
    /// <param name="endPageNum">the logical number of the lastpage in the range</param>
    void SelectPageRange(int startPageNum, int endPageNum);

    /// <summary>
    /// returns true if any page can be selected
    /// </summary>
    bool CanSelectPages();

    /// <summary>
    /// returns the page number at the start of the selection
    /// </summary>
    int GetSelectedPageNumberStart();

    /// <summary>
    /// returns the page number at the end of the selection
    /// </summary>
    int GetSelectedPageNumberEnd();

    /// <summary>
    /// causes the view to navigate to the specified logical page number
    /// </summary>
    /// <param name="logicalPageNum">the logicalpage number to navigate to</param>
    void NavigateToPage(int logicalPageNum);

    /// <summary>
    /// causes the view to navigate to the current page
    /// </summary>
    void NavigateToCurrentPage();

    /// <summary>
    /// takes appropriate action to select the next page
    /// </summary>
    void SelectNextPage();

    /// <summary>
    /// returns true if all pages are selected
    /// </summary>
    /// <returns>returns true if all pages are selected</returns>
    bool CanSelectNextPage();

    /// <summary>
    /// takes appropriate action to select the previous page
    /// </summary>
    void SelectPreviousPage();

    /// <summary>
    /// returns true ifall pages are selected
    /// </summary>
    /// <returns>returns true if all pages are selected</returns>
    bool CanSelectPreviousPage();

    /// <summary>
    /// takes appropriate action to add the next page to the current selection range
    /// </summary>
    void AddRemoveNextPageToSelectionRange();

    /// <summary>
    /// returns true if all pages are selected
    /// </summary>
    /// <returns>returns true if all pages are selected</returns>
    bool CanAddRemoveNextPageToSelectionRange();

    /// <summary>
    /// takes appropriate action to add the previous page to the current selection range
    /// </summary>
    void AddRemovePreviousPageToSelectionRange();

    /// <summary>
    /// returns true ifall pages are selected
    /// </summary>
    /// <returns>returns true ifall pages are selected</returns>
    bool CanAddRemovePreviousPageToSelectionRange();

    /// <summary>
    /// Moves keyboard focus, not the selection, to the page before the focused one.
    /// </summary>
    void MoveFocusToPreviousPage();

    /// <summary>
    /// Moves keyboard focus, not the selection, to the page after the focused one.
    /// </summary>
    void MoveFocusToNextPage();

    /// <summary>
    /// Moves keyboard focus to the job element.
    /// </summary>
    void MoveFocusToJob();

    /// <summary>
    /// Moves keyboard focus to the page list.
    /// </summary>
    void MoveFocusToPages();
  }
}
