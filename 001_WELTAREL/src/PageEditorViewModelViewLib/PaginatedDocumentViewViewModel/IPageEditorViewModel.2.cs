using System.Collections.Generic;
using PageEditorLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and action events 
  /// for the page editors MVC controller
  /// </summary>
  public interface IPageEditorViewModel :
    IPageEditorCommands, System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// The view model for the document currently shown.
    /// </summary>
    IPageEditorPaginatedDocumentViewModel PaginatedDocument { get; }

    /// <summary>
    /// refreshes the viewmodels values
    /// </summary>
    void Refresh();

    /// <summary>
    /// String form of CurrentSelectedLogicalSideNumber, for binding to text.
    /// </summary>
    string CurrentSelectedLogicalSideNumberProperty { get; }

    /// <summary>
    /// The smallest visible selected side, as given by
    /// IPageEditorPaginatedDocumentViewModel.CurrentSelectedLogicalSideNumber.
    /// </summary>
    int CurrentSelectedLogicalSideNumber { get; }

    /// <param name="displayedSides">A list of logical sheetside numbers to display</param>
    void UpdateDisplayedLogicalSides(List<int> displayedSides);
  }
}
