using System.Collections.Generic;
using System.Linq;

namespace PageEditorLib.PageEditorWarnings
{
  /// <summary>
  /// Raised once for each warning added to the container.
  /// </summary>
  public delegate void AddedWarningEventHandler(AddedWarningEventArgs args);
  /// <summary>
  /// Raised once for each warning removed from the container.
  /// </summary>
  public delegate void RemovedWarningEventHandler(RemovedWarningEventArgs args);

  /// <summary>
  /// A collection of warnings.
  /// </summary>
  public interface IPageEditorWarningContainer
  {
    #region Events

    /// <summary>
    /// This event is notified when a page editor warning is added to the 
    /// container.
    /// </summary>
    event AddedWarningEventHandler AddedWarningEvent;

    /// <summary>
    /// This event is notified when a page editor warning is removed from the 
    /// container.
    /// </summary>
    event RemovedWarningEventHandler RemovedWarningEvent;

    #endregion Events

    /// <summary>
    /// The collection of warnings. Key is the logical page index and 
    /// the value is the warning.
    /// </summary>
    Dictionary<int, PageEditorWarning> Warnings { get; }
  }
}
