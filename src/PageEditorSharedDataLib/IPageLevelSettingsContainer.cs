using System;
using System.Collections.ObjectModel;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// Controller for page information.
  /// </summary>
  public interface IPageLevelSettingsContainer
  {
    /// <summary>
    /// This method can be used to get a list of sheet side indexes that provides page specific settings.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <returns>A list with indexes to provide page level settings on. The list is empty if no page settings exists.</returns>
    Collection<int> GetSheetSideNumbersWithPageLevelSettings();

    /// <summary>
    /// This method can be used to get a list of page uris that provides page level settings.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <returns>A list with uris to provide page level settings on. The list is empty if no page settings exists.</returns>
    Collection<Uri> GetPageUrisWithPageLevelSettings();

    /// <summary>
    /// This method will add a new IPageLevelSettings object for the sheet side index provided.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="sheetSideNumber">The sheet side index to create an IPageLevelSettings object for.</param>
    void AddPageLevelSettingsOnSheetSideNumber(int sheetSideNumber);

    /// <summary>
    /// This method will add a new IPageLevelSettings object for the page uri provided.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The page uri to create an IPageLevelSettings object for.</param>
    void AddPageLevelSettingsOnPageUri(Uri pageUri);

    /// <summary>
    /// This method is used to get the IPageLevelSetting related to a sheet side.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="sheetSideNumber">The logical sheet side index to look for.</param>
    /// <returns>A IPageLevelSettings object related to the provided sheetSideNumber.
    /// The method will return a null reference if no IPageLevelSettings was found with that index.</returns>
    IPageLevelSettings GetPageLevelSettings(int sheetSideNumber);

    /// <summary>
    /// This method is used to get the IPageLevelSetting related to a page.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The uri to a page to look for.</param>
    /// <returns>A IPageLevelSettings object related to a source page.
    /// The method will return a null reference if no IPageLevelSettings was found with that index.</returns>
    IPageLevelSettings GetPageLevelSettings(Uri pageUri);

    /// <summary>
    /// This method is used to delete a page.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The uri to a page to look for.</param>
    void DeletePageLevelSettings(Uri pageUri);

    /// <summary>
    /// This method is used to undelete a page.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The uri to a page to look for.</param>
    void UndeletePageLevelSettings(Uri pageUri);
  }
}
