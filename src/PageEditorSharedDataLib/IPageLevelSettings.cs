namespace PageEditorSharedDataLib
{
  /// <summary>
  /// This interface defines what is to accessible on page information.
  /// </summary>
  public interface IPageLevelSettings
  {
    /// <summary>
    /// Deleted state of the page that these settings belong to; the container's
    /// DeletePageLevelSettings and UndeletePageLevelSettings change it by page uri.
    /// </summary>
    bool Deleted { get; set; }

    /// <summary>
    /// Accessor of all print settings on page level.
    /// </summary>
    PerPageSettings PerPageSettings { get; }

    /// <summary>
    /// Accessor of chapter configuration.
    /// </summary>
    ChapterSettings Chapter { get; }
  }
}
