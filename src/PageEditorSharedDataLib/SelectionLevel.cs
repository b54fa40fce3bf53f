namespace PageEditorSharedDataLib
{
  /// <summary>
  /// This enum defines the different levels of selection supported
  /// </summary>
  public enum SelectionLevel
  {
    /// <summary>
    /// Values run from the widest scope to the narrowest: job, document, sheet, side and page.
    /// </summary>
    Job,
    Document,
    FirstSheet,
    LastSheet,
    Side,
    SideInterval,
    Page,
    PageInterval
  }
}
