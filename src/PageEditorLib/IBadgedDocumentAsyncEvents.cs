namespace PageEditorLib
{
  /// <summary>
  /// This delegate is used when the badged document has completed.
  /// </summary>
  public delegate void PageEditorBadgedDocumentDocumentCompleteEvent();

  /// <summary>
  /// This delegate is used when a new page has been added to the badged document.
  /// </summary>
  public delegate void PageEditorBadgedDocumentNewPageEventDelegate(PageEditorBadgedDocumentNewPageEventArgs args);

  /// <summary>
  /// This interface defines the asynchronous events of the badged document.
  /// </summary>
  public interface IBadgedDocumentAsyncEvents
  {
    /// <summary>
    /// Occurs when a new page is available.
    /// </summary>
    event PageEditorBadgedDocumentNewPageEventDelegate PageEditorBadgedDocumentNewPageEvent;

    /// <summary>
    /// Occurs when the document is complete.
    /// </summary>
    event PageEditorBadgedDocumentDocumentCompleteEvent PageEditorBadgedDocumentDocumentComplete;
  }
}
