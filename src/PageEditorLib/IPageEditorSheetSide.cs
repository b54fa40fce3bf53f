using System;
using System.Linq;
using System.Collections.ObjectModel;


namespace PageEditorLib
{
  /// <summary>
  /// This interface defines a paginated document sheet side as upheld by the page editor library.
  /// </summary>
  public interface IPageEditorSheetSide :
    IPageEditorBadgeContainer, IPageEditorDocumentPartTypesContainer
  {

    /// <summary>
    /// Pages placed on this side; with N-in-1 layout a single side can hold several pages.
    /// </summary>
    ObservableCollection<IPageEditorSheetSidePage> Pages { get; }

    /// <summary>
    /// The physical placing of the sheet side, starting from 1.
    /// </summary>
    int SheetSideNumber { get; set; }

    /// <summary>
    /// The logical placing of the sheet side, starting from 1.
    /// </summary>
    int SheetSideLogicalNumber { get; set; }

    /// <summary>
    /// This method checks whether the sheet contains or has access to a page with the given uri.
    /// </summary>
    /// <param name="pageUri">The page uri to look for.</param>
    /// <returns>
    /// <para>True if the sheet side contains a page with the given uri or if the a cloned side has a page with the given uri.</para>
    /// <para>False if the array does not contain or have access to a page with the given uri.</para>
    /// </returns>
    bool ContainsPage(Uri pageUri);

    /// <summary>
    /// This method checks whether the sheet contains or has access to a page with the given uri.
    /// </summary>
    /// <param name="pageUri">The page uri to look for.</param>
    /// <param name="page">The page that was found (if any).</param>
    /// <returns>
    /// <para>True if the sheet side contains a page with the given uri or if the a cloned side has a page with the given uri.</para>
    /// <para>False if the array does not contain or have access to a page with the given uri.</para>
    /// </returns>
    bool ContainsPage(Uri pageUri, out IPageEditorSheetSidePage page);
  }
}
