using System;
using System.Collections.ObjectModel;



namespace PageEditorLib
{
  /// <summary>
  /// Selection state shared by the page editor and its view models, so each view reads the same
  /// selected pages, cursor and scroll position.
  /// </summary>
  public interface IPageEditorPageSelectionInfo
  {
    /// <summary>
    /// This property is a collection of selected pages.
    /// </summary>
    Collection<Uri> SelectedPagesCollection { get; }

    /// <summary>
    /// This property shall always point out the page selection cursor. This is for 
    /// example what page the side of the current selection page shall display.
    /// <para>If no page selection has been made the value shall default to something that is
    /// an invalid uri (but still need to be a uri). This gives the ability to select/deselect a
    /// page or a range.</para>
    /// </summary>
    Uri PageSelectionCursor { get; set; }

    /// <summary>
    /// Gets or sets the scroll position.
    /// </summary>
    double ScrollPosition { get; set; }
  }
}
