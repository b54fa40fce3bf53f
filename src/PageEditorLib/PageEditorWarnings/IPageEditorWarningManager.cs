namespace PageEditorLib.PageEditorWarnings
{
  /// <summary>
  /// This interface allows to manage the set of warning shown.
  /// </summary>
  public interface IPageEditorWarningManager
  {
    #region Methods
    /// <summary>
    /// Add a warning to be shown to the user.
    /// </summary>
    /// <param name="logicalPageNum">logical page index.</param>
    /// <param name="warning">the warning to add.</param>
    void AddWarning(int logicalPageNum, PageEditorWarning warning);

    /// <summary>
    /// Remove a warning for the specified page index.
    /// </summary>
    /// <param name="logicalPageNum">logical page index.</param>
    void RemoveWarning(int logicalPageNum);

    /// <summary>
    /// Remove all warnings.
    /// </summary>
    void ClearAllWarnings();

    #endregion Methods
  }
}
