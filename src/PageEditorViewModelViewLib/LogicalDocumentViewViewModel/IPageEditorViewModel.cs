using System;
using System.Collections.Generic;
using PageEditorLib;
using System.Xml;
using PrintPreviewPaginatorLib;


namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and action events 
  /// for the page editors MVC controller
  /// </summary>
  public interface IPageEditorViewModel : PageEditorLib.IPageEditorPageSelectionInfo, IDisposable
  {
    /// <summary>
    /// retrieves the current logical page document
    /// </summary>
    IPageEditorLogicalPageDocumentViewModel LogicalPageDocument { get; }

    /// <summary>
    /// The current selected logical side number.
    /// </summary>
    int CurrentSelectedLogicalSideNumber { get; }

    /// <summary>
    /// The current selected logical page number.
    /// </summary>
    int CurrentSelectedLogicalPageNumber { get; }

    /// <summary>
    /// returns the logical page number to show after delete
    /// </summary>
    int LogicalSideNumberOfPageToShowAfterDelete { get; }

    /// <summary>
    /// returns the logical page number to show after undelete
    /// </summary>
    int LogicalSideNumberOfPageToShowAfterUndelete { get; }

    /// <summary>
    /// Calls the source document model to get the logical side numbers of the provided uri's.
    /// </summary>
    /// <param name="pagesToPaginate">The list of uri's to get logical side numbers for.</param>
    /// <param name="sideNumbers">List containing the logical side numbers, will have the same length and order as pageToPaginate.</param>
    void GetLogicalSideNumbers(List<Uri> pagesToPaginate, List<int> sideNumbers);

    /// <summary>
    /// this event is fired when page selection changes 
    /// </summary>
    event EventHandler<PageSelectionChangedEventArgs> PageSelectionChanged;

    /// <summary>
    /// this event is fired when page selection is attempted but not changed
    /// </summary>
    event EventHandler<PageSelectionAttemptedEventArgs> PageSelectionAttempted;

    /// <summary>
    /// This event is fired by PageEditor when pagination has finished.
    /// </summary>
    event PaginationFinishedDelegate PaginationFinished;

    /// <summary>
    /// This event is fired by PageEditor when a change to the source document model
    /// has happend.
    /// </summary>
    event DocumentSourceChangedHandler DocumentSourceChanged;

    /// <summary>
    /// refreshes the viewmodels values
    /// </summary>
    void Refresh();

    /// <summary>
    /// gets the jobs printticket
    /// </summary>
    /// <returns>the printticket of the job</returns>
    XmlDocument GetJobPrintTicket();

    /// <summary>
    /// sets the job print ticket
    /// </summary>
    /// <param name="newJobPt">the new job pt</param>
    void SetJobPrintTicket(XmlDocument newJobPt);

    /// <summary>
    /// turns on or off page selection
    /// </summary>
    /// <param name="selectable">page selection state to use, true for turning on page selection</param>
    void TogglePageSelection(bool selectable);

    /// <summary>
    /// Trigger a refresh of the SheetViewModels and that will cause new
    /// bitmaps to be rendered.
    /// </summary>
    void TriggerDocumentSourceChangedEvent();
  }

}
