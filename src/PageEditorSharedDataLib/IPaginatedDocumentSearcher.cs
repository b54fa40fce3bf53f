using System;
using System.Collections.Generic;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// Interface for searching pages in a paginated document model by page uris.
  /// </summary>
  public interface IPaginatedDocumentSearcher
  {
    /// <summary>
    /// Method for getting the sheet side (logical) number a logical page number is placed on.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="logicalPageNumber">The logical page number searched for.</param>
    /// <returns>The sheet side (logical) number of the page.</returns>
    int GetSheetSideLogicalNumberOfLogicalPageNumber(int logicalPageNumber);

    /// <summary>
    /// Method for getting all logical page numbers placed on a logical sheet side.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="logicalSheetSideNumber">Logical sheet side number.</param>
    /// <param name="includeDeleted">
    /// Should deleted pages also be added.
    /// </param>
    /// <returns>
    /// The logical page numbers found. Empty list if none were found.
    /// </returns>
    List<int> GetLogicalPageNumbersInSheetSideLogicalNumber(int logicalSheetSideNumber, bool includeDeleted);

    /// <summary>
    /// Method for getting the sheet side (logical) number a page belongs to.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The page uri searched for.</param>
    /// <returns>
    /// The logical sheet side number of the page.
    /// </returns>
    int GetSheetSideLogicalNumber(Uri pageUri);

    /// <summary>
    /// Method for getting the sheet number a page belongs to.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="pageUri">The page uri searched for.</param>
    /// <returns>
    /// The sheet number of the page.
    /// </returns>
    int GetSheetNumber(Uri pageUri);
  }
}
