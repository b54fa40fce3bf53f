namespace PageEditorLib.PageEditorWarnings
{
  /// <summary>
  /// A warning shown for a page.
  /// </summary>
  public class PageEditorWarning
  {
    /// <summary>
    /// The tool tip text of the warning.
    /// </summary>
    public string ToolTip;
  }
}
