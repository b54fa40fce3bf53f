namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the required data fields that
  /// are needed to support the page editor sheet
  /// </summary>
  public interface IPageEditorSheetViewModel : IPrintSettingBadgeViewModelContainer
  {
    /// <summary>
    /// the viewmodel of the front side
    /// </summary>
    IPageEditorSheetSideViewModel Front { get; }

    /// <summary>
    /// the viewmodel of the back side
    /// </summary>
    IPageEditorSheetSideViewModel Back { get; }

    /// <summary>
    /// the index of the sheet in the source document
    /// </summary>
    int SheetIndexInSource { get; }
  }
}
