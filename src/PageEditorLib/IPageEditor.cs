using System;
using System.Collections.Generic;
using System.Linq;
using PageEditorLib;
using System.Xml;
using PageEditorLib.PageEditorWarnings;

namespace PageEditorLib
{
  /// <summary>
  /// Raised once pagination has placed all pages, so a listener can repaint only after the layout
  /// is final.
  /// </summary>
  public delegate void PaginationFinishedDelegate();
  /// <summary>
  /// Raised after the source document model changes, which means any cached sheet or page view may
  /// be stale.
  /// </summary>
  public delegate void DocumentSourceChangedHandler();

  /// <summary>
  /// The interface exposed by the page editor.
  /// </summary>
  public interface IPageEditor : IPageEditorPageSelectionInfo, IDisposable
  {
    #region Events

    /// <summary>
    /// Occurs when pagination is finished. This may be useful if the parent form is interested in knowing when repaint should be done.
    /// </summary>
    event PaginationFinishedDelegate PaginationFinished;

    /// <summary>
    /// Occurs when a source change was done to the associated source document.
    /// </summary>
    event DocumentSourceChangedHandler DocumentSourceChanged;

    /// <summary>
    /// This event is fired when PageEditor changes status.
    /// </summary>
    event EventHandler<StatusChangedEventArgs> StatusChanged;

    #endregion

    #region Print Ticket Methods

    /// <summary>
    /// Method for setting the job print ticket.
    /// </summary>
    /// <remarks> This method must not throw! </remarks>
    /// <param name="pt">Job/document print ticket to use.</param>
    /// <exception cref="ArgumentNullException"><paramref name="pt"/> is a null reference.</exception>
    void SetJobSettings(XmlDocument pt);

    /// <summary>
    /// Returns the settings from the parent.
    /// </summary>
    /// <returns>The settings as intended the by parent skipping the internal configured ones.</returns>
    /// <remarks>This method must not throw!</remarks>
    XmlDocument GetJobPrintTicket();

    #endregion

    #region Pagination Related

    /// <summary>
    /// The PaginatedDocument object that is used internally.
    /// </summary>
    IPageEditorPaginatedDocument PaginatedDocument { get; }

    /// <summary>
    /// The BadgedDocument object that is used internally.
    /// </summary>
    PageEditorBadgedDocument BadgedDocument { get; }

    /// <summary>
    /// Use for redealing with pagination and preview, e.g. if document has been added/removed or
    /// to generate a new preview to the use printpreview.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Redeal with pagination, call Refresh if you want preview recreated.
    /// </summary>
    void Repaginate();

    /// <summary>
    /// Generates an event similar to TriggerDocumentSourceChangedEvent.
    /// </summary>
    void TriggerDocumentSourceChangedEvent();

    /// <summary>
    /// State of the PageEditor
    /// </summary>
    PageEditorStatus Status { get; }
    #endregion

    #region GetLogicalSideNumbers

    /// <summary>
    /// This method returns a list with logical side numbers for each uri in the 
    /// provided list.
    /// </summary>
    /// <param name="pagesToPaginate">List of page uris to get side numbers for.</param>
    /// <param name="sideNumbers">Thid is the list to be filled with logical side
    /// numbers in corrensponding index to pagesToPaginate param.</param>
    void GetLogicalSideNumbers(List<Uri> pagesToPaginate, List<int> sideNumbers);

    #endregion GetLogicalSideNumbers

    #region Warning Related Funtionality

    /// <summary>
    /// This property may be used to access the Warning manager. The Manager
    /// makes it possible to add and remove warnings to the PageEditor.
    /// </summary>
    IPageEditorWarningManager WarningsManager { get; }

    /// <summary>
    /// This property may be used to access a IPageEditorWarningContainer.
    /// The container allows access to all warnings in the PageEditor and 
    /// also notifies when new warnings are added and removed.
    /// </summary>
    IPageEditorWarningContainer WarningsContainer { get; }

    #endregion WarningCollection

    #region Page Conversion

    /// <summary>
    /// Converts logical page index to virtual XPS pipeline page index.
    /// </summary>
    /// <param name="logicalPageIndex">Index to be converted.</param>
    /// <returns>Page index as used in virtual XPS page iterating.</returns>
    int ConvertLogicalPageIndexToVirtualPipelinePageIndex(int logicalPageIndex);

    /// <summary>
    /// Converts virtual indexing into logical page numbers used by PageEditor.
    /// </summary>
    /// <param name="virtualPipelinePageIndex">Index to be converted.</param>
    /// <returns>A list containing indexies that used by PageEditor.</returns>
    List<int> ConvertVirtualPipelinePageIndexToLogicalPageIndex(
      int virtualPipelinePageIndex);

    #endregion

    #region Navigation Related
    /// <summary>
    /// This property may be used to get or set the current displayed page
    /// </summary>
    int CurrentDisplayedLogicalPageNumber { get; set; }

    /// <summary>
    /// An event handler that can be to be notified about current page changes
    /// </summary>
    event EventHandler CurrentDisplayedLogicalPageNumberChanged;

    /// <summary>
    /// An event handler that can be used to be notified when a user tries to
    /// navigate to another page than current by interacting with the viewer
    /// </summary>
    event EventHandler CurrentDisplayedLogicalPageNumberChangedAttempted;

    #endregion
  }

  #region Enums

  /// <summary>
  /// This enum represents the placement to locate a page relative another.
  /// </summary>
  public enum EPageEditorPageLocation
  {
    /// <summary>On the same sheet side.</summary>
    SameSheetSide,
    /// <summary>On on the next sheet side.</summary>
    NextSheetSide, 
    /// <summary>On the next sheet.</summary>
    NextSheet, 
  }

  /// <summary>State of the PageEditor.</summary>
  public enum PageEditorStatus
  {
    /// <summary>PageEditor is ready,</summary>
    Ready,
    /// <summary>PageEditor is updating.</summary>
    Updating,
  }
  #endregion
}
