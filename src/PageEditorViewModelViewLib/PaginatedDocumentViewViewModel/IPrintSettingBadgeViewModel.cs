using PrintSettingLibrary;
using PageEditorSharedDataLib;


namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and required actions for 
  /// the badge buttons supporting the print setting badges.
  /// </summary>
  public interface IPrintSettingBadgeViewModel : IDeletable
  {
    /// <summary>
    /// returns the print setting group id of the badge
    /// </summary>
    PrintSettingIdType GroupId { get; }
  }
}
