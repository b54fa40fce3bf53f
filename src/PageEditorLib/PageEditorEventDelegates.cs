namespace PageEditorLib
{
  /// <summary>
  /// This delegate is used when a badge is added to the document.
  /// </summary>
  public delegate void AddDocumentBadgeEventDelegate(AddDocumentBadgeEventArgs args);

  /// <summary>
  /// This delegate is used when a badge is added to a page.
  /// </summary>
  public delegate void AddPageBadgeEventDelegate(AddPageBadgeEventArgs args);

  /// <summary>
  /// This delegate is used when a badge is removed from the document.
  /// </summary>
  public delegate void DeleteDocumentBadgeEventDelegate(DeleteDocumentBadgeEventArgs args);

  /// <summary>
  /// This delegate is used when a badge is removed from a page.
  /// </summary>
  public delegate void DeletePageBadgeEventDelegate(DeletePageBadgeEventArgs args);

  /// <summary>
  /// This delegate is used when a page is deleted.
  /// </summary>
  public delegate void DeletePageEventDelegate(DeletePageEventArgs args);

  /// <summary>
  /// This delegate is used when a page is undeleted.
  /// </summary>
  public delegate void UndeletePageEventDelegate(UndeletePageEventArgs args);
}
