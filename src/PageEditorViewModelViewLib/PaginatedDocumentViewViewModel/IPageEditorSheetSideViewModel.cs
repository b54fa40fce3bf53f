using System.Collections.ObjectModel;
using PageEditorLib;
using PageEditorSharedDataLib;
using PageEditorViewModelViewLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the required data fields and commands that
  /// are needed to support the page editor sheet side, this is a 
  /// still a pure virtual model
  /// </summary>
  public interface IPageEditorSheetSideViewModel :
    IPageEditorDocumentPartTypesContainer, IHighlightable
  {
    /// <summary>
    /// Pages on this side, in the order they are displayed.
    /// </summary>
    ObservableCollection<IPageEditorSheetSidePageViewModel> Pages { get; }

    /// <summary>
    /// Logical number of this side, starting from 1.
    /// </summary>
    int LogicalSideNumber { get; }
  }
}
