namespace PageEditorLib
{
  /// <summary>
  /// Front is the first value, so a default SheetSide means the front side.
  /// </summary>
  public enum SheetSide
  {
    Front,
    Back
  }

  /// <summary>
  /// This interface defines a paginated document sheet as upheld by the page editor library.
  /// </summary>
  public interface IPageEditorSheet :
    IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer
  {

    /// <summary>
    /// Returns the requested sheet side.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <returns>
    /// The requested sheet side. If no match was found the method returns a null reference.
    /// </returns>
    IPageEditorSheetSide GetSheetSideWithLogicalSheetSideNumber(int sheetSideNumber);

    /// <summary>
    /// Gets or sets the front side.
    /// </summary>
    IPageEditorSheetSide Front { get; set; }

    /// <summary>
    /// Gets or sets the back side.
    /// </summary>
    IPageEditorSheetSide Back { get; set; }
  }
}
