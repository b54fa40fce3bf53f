using System.Linq;
using PageEditorLib;
using PageEditorSharedDataLib;
using System.Windows.Data;
using System.ComponentModel;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and required action events 
  /// for the page editors PaginatedDocumentView
  /// </summary>
  public interface IPageEditorPaginatedDocumentViewModel :
    IPrintSettingBadgeViewModelContainer, IPrintSettingToolReceiver, INotifyPropertyChanged, IFocusable, ISelectable
  {
    /// <summary>
    /// Combined collection of the document's parts for the view; a CompositeCollection can hold
    /// items of different types in a single list.
    /// </summary>
    CompositeCollection Parts { get; }

    /// <summary>
    /// refreshes the viewmodels values
    /// </summary>
    void Refresh();

    /// <summary>
    /// takes appropriate action for the document details command
    /// </summary>
    void EditPrintSettingsDetails();

    /// <summary>
    /// tells the viewmodel with the lowest index that the job is selected 
    /// </summary>
    void SelectJob();

    /// <summary>
    /// tells the viewmodel with the lowest index that the job is selected / deselected
    /// based on its current state
    /// </summary>
    void SelectDeselectJob();

    /// <summary>
    /// Gets the smallest visible selected side
    /// </summary>
    /// <returns>the side</returns>
    int CurrentSelectedLogicalSideNumber();

    /// <summary>
    /// handles the command to show select only the page selected
    /// </summary>
    /// <param name="page">the page viewmodel for the selected page</param>
    void SelectSinglePage(IPageEditorSheetSidePageViewModel page);

    /// <summary>
    /// handles the command to show select/deselect the page selected
    /// </summary>
    /// <param name="page">the page viewmodel for the selected page</param>
    void SelectDeselectPage(IPageEditorSheetSidePageViewModel page);

    /// <summary>
    /// handles the command to show select the page range from the smallest selected page
    /// to the page selected
    /// </summary>
    /// <param name="page">the page viewmodel for the end page of the selected range</param>
    void SelectPageRange(IPageEditorSheetSidePageViewModel page);

    /// <summary>
    /// handles the command to show select the visible job
    /// </summary>
    /// <param name="job">the job viewmodel</param>
    void SelectJob(IPageEditorPaginatedDocumentViewModel job);

    /// <summary>
    /// handles the command to show select/deselect the visible job
    /// </summary>
    /// <param name="job">the job viewmodel</param>
    void SelectDeselectJob(IPageEditorPaginatedDocumentViewModel job);

    /// <summary>
    /// This method adds a print setting tool to the PaginatedDocument and to all selected
    /// jobs/pages.
    /// </summary>
    /// <param name="tool">the print setting tool</param>
    void AddPrintSettingToolToSelected(IPrintSettingTool tool);

    /// <summary>
    /// handles the command to delete all selected pages
    /// </summary>
    void DeleteSelected();

    /// <summary>
    /// handles the command to undelete all selected pages
    /// </summary>
    void UndeleteSelected();

    /// <summary>
    /// Resets the page and job selection
    /// </summary>
    void ResetSelections();
  }
}
