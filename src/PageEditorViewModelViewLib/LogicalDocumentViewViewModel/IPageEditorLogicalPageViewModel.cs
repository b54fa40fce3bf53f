using System;
using WELTAREL.Rasterizer;
using System.ComponentModel;
using WELTAREL.XpsDocument;
using PageEditorLib.PageEditorWarnings;
using System.Windows;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
  /// <summary>
  /// This interface defines the data fields and action events
  /// for page editors logical document views page viewmodels
  /// </summary>
  public interface IPageEditorLogicalPageViewModel :
    IDeletable, IUndeletable, ISelectable, IFocusable, INotifyPropertyChanged, IDisposable
  {
    /// <summary>
    /// true if the page is physically landscape
    /// </summary>
    Nullable<bool> IsLandscape { get; }

    /// <summary>
    /// returns the dimensions of the page for bitmap rendering purpse
    /// </summary>
    Nullable<Size> PageSize { get; }

    /// <summary>
    /// returns the FixedPageInfo of the page for bitmap rendering purpse
    /// </summary>
    IFixedPageSpecifier FixedPageInfo { get; }

    /// <summary>
    /// the delegate to get a reader with cache enabled
    /// </summary>
    GetXpsPackageReaderDelegate GetXpsReaderDelegate { get; }

    /// <summary>
    /// the virtual page number
    /// </summary>
    int PageNumber { get; set; }

    /// <summary>
    /// the logical sheet side number, starts at 1
    /// </summary>
    int LogicalSideNumber { get; }

    /// <summary>
    /// the uri for page this viewmodel represents
    /// </summary>
    Uri Uri { get; }

    /// <summary>
    /// the warning box for page if attached
    /// </summary>
    PageEditorWarningViewModel Warning { get; set; }

    /// <summary>
    /// takes appropriate action for the select page command
    /// </summary>
    void SelectSinglePageCommand();

    /// <summary>
    /// takes appropriate action for the select/deselect page command
    /// </summary>
    void SelectDeselectPageCommand();

    /// <summary>
    /// takes appropriate action for the select page range command
    /// </summary>
    void SelectPageRangeCommand();

    /// <summary>
    /// takes appropriate action for the delete all selected pages command
    /// </summary>
    void DeleteAllSelectedCommand();

    /// <summary>
    /// takes appropriate action for the undelete all selected pages command
    /// </summary>
    void UndeleteAllSelectedCommand();
  }
}
