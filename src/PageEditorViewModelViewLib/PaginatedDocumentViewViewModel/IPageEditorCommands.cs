/*
 * Declares one delegate type per page editor command and an interface that exposes each one as a
 * read-only property, so a view model can hand its command handlers to views as callable values.
 * Page commands take a sheet side page view model, job commands take a paginated document view
 * model, and the tool command takes a print setting tool. The print ticket pair reads or replaces
 * the job ticket as an XmlDocument; the other commands take no arguments.
 */
using PageEditorSharedDataLib;
using System.Xml;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// These three delegates have the same signature but are distinct types, so a handler of one
  /// cannot be assigned to another property without wrapping it.
  /// </summary>
  public delegate void SelectSinglePageCommandDelegate(IPageEditorSheetSidePageViewModel page);
  public delegate void SelectDeselectPageCommandDelegate(IPageEditorSheetSidePageViewModel page);
  public delegate void SelectPageRangeCommandDelegate(IPageEditorSheetSidePageViewModel page);
  public delegate void SelectJobCommandDelegate(IPageEditorPaginatedDocumentViewModel job);
  public delegate void SelectDeselectJobCommandDelegate(IPageEditorPaginatedDocumentViewModel job);
  public delegate void AddPrintSettingToolToSelectedCommandDelegate(IPrintSettingTool tool);
  public delegate void DeleteSelectedCommandDelegate();
  public delegate void UndeleteSelectedCommandDelegate();
  /// <summary>
  /// This is the only command delegate that returns a value.
  /// </summary>
  public delegate XmlDocument GetJobPrintTicketCommandDelegate();
  public delegate void SetJobPrintTicketCommandDelegate(XmlDocument newJobPt);
  public delegate void PaginationRefreshCommandDelegate();
  public delegate void MoveFocusToPreviousPageCommandDelegate();
  public delegate void MoveFocusToNextPageCommandDelegate();
  public delegate void MoveFocusToJobCommandDelegate();
  public delegate void MoveFocusToPagesCommandDelegate();

  /// <summary>
  /// This interface defines a collection of commands usable in the page editor viewmodel
  /// </summary>
  public interface IPageEditorCommands
  {
    /// <summary>
    /// The properties are get-only, so the implementing class decides which handler each command
    /// runs.
    /// </summary>
    SelectSinglePageCommandDelegate SelectSinglePageCommand { get; }

    SelectDeselectPageCommandDelegate SelectDeselectPageCommand { get; }

    SelectPageRangeCommandDelegate SelectPageRangeCommand { get; }

    SelectJobCommandDelegate SelectJobCommand { get; }

    SelectDeselectJobCommandDelegate SelectDeselectJobCommand { get; }

    AddPrintSettingToolToSelectedCommandDelegate AddPrintSettingToolToSelectedCommand { get; }

    DeleteSelectedCommandDelegate DeleteSelectedCommand { get; }

    UndeleteSelectedCommandDelegate UndeleteSelectedCommand { get; }

    /// <summary>
    /// Together with SetJobPrintTicketCommand this forms a read and write pair over the job print
    /// ticket.
    /// </summary>
    GetJobPrintTicketCommandDelegate GetJobPrintTicketCommand { get; }

    SetJobPrintTicketCommandDelegate SetJobPrintTicketCommand { get; }

    PaginationRefreshCommandDelegate PaginationRefreshCommand { get; }

    MoveFocusToPreviousPageCommandDelegate MoveFocusToPreviousPageCommand { get; }

    MoveFocusToNextPageCommandDelegate MoveFocusToNextPageCommand { get; }

    MoveFocusToJobCommandDelegate MoveFocusToJobCommand { get; }

    MoveFocusToPagesCommandDelegate MoveFocusToPagesCommand { get; }
  }
}
