using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and action events
  /// for page editors logical document view
  /// </summary>
  public interface IPageEditorLogicalPageDocumentViewModel :
    IPageEditorLogicalPageDocumentCommands, INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// set to true if is the logical document is currently being shown
    /// </summary>
    bool IsVisible { get; }

    /// <summary>
    /// contains the viewmodels for the logical zoom level pages
    /// </summary>
    ObservableCollection<IPageEditorLogicalPageViewModel> Pages { get; }

    /// <summary>
    /// the viewmodel for the selection cursor
    /// </summary>
    IPageEditorLogicalPageViewModel PageSelectionCursor { get; }

    /// <summary>
    /// stores the total amount of pages in the logical document before
    /// some were deleted, e.g. original page numpbers before delete
    /// </summary>
    int OriginalPages { get; }

    /// <summary>
    /// the real amount of pages in the logical document e.g. pages
    /// are not previously deleted pages
    /// </summary>
    int TotalPages { get; }

    /// <summary>
    /// turns on or off page selection
    /// </summary>
    bool PageSelection { get; set; }

    /// <summary>
    /// used to get or set the scroll position of the logical page document
    /// </summary>
    double ScrollPosition { get; set; }

    /// <summary>
    /// used to set the view to scroll to a page, other logical document
    /// methods should use this to scroll to a page indirectly
    /// </summary>
    IPageEditorLogicalPageViewModel PageToNavigateTo { get; set; }

    /// <summary>
    /// returns the logical page number to show after delete
    /// </summary>
    int LogicalSideNumberOfPageToShowAfterDelete { get; }

    /// <summary>
    /// returns the logical page number to show after undelete
    /// </summary>
    int LogicalSideNumberOfPageToShowAfterUndelete { get; }
  }
}
