using System;
using PageEditorSharedDataLib;
using System.Collections.ObjectModel;
using System.Windows.Xps.Packaging;

namespace PageEditorLib
{
  /// <summary>
  /// This delegate is used by the document pagination when a page has been placed.
  /// </summary>
  public delegate void PageEditorPaginatorPaginationFinishedDelegate();

  /// <summary>
  /// This interface defines a paginated document as upheld by the page editor library.
  /// </summary>
  public interface IPageEditorPaginatedDocument :
    IPageEditorBadgeContainer, IPaginatedDocumentSearcher, IPrintSettingToolReceiver
  {

    /// <summary>
    /// All sheets part of the paginated document.
    /// </summary>
    ObservableCollection<IPageEditorSheet> Sheets { get; }

    /// <summary>
    /// Returns the uri of the source document.
    /// </summary>
    Uri Uri { get; }
  }
}
