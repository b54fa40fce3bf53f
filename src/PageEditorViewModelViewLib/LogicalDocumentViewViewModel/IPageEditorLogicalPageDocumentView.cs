namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the view methods for 
  /// logical page document
  /// </summary>
  public interface IPageEditorLogicalPageDocumentView
  {
    /// <summary>
    /// use to get or set the scroll position of the page document
    /// If a virtualized panel is used this is the same as what page/thumbnail has focus
    /// </summary>
    double ScrollPosition { get; set; }

    /// <summary>
    /// use to set the scroll position to the specified page
    /// </summary>
    object ScrollToPage { get; set; }
  }
}
