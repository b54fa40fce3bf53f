namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the divider placed between two sheets in the parts of the
  /// page editors PaginatedDocumentView; a divider holds no data.
  /// </summary>
  public interface IPageEditorSheetDividerViewModel
  {
  }
}
