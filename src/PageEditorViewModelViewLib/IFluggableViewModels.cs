namespace PageEditorViewModelViewLib
{
  /// <summary>
  /// This interface defines a deletable state.
  /// </summary>
  public interface IDeletable
  {
    /// <summary>
    /// Method for setting the state as deleted.
    /// </summary>
    void Delete();

    /// <summary>
    /// Property for reading and setting the deleted state.
    /// </summary>
    bool Deleted { get; set; }

    /// <summary>
    /// Method for checking if the object supports the deletable state.
    /// </summary>
    /// <returns>True if the object supports the deletable state.</returns>
    bool IsDeletable();
  }

  /// <summary>
  /// This interface defines a undeletable state.
  /// </summary>
  public interface IUndeletable
  {
    /// <summary>
    /// Method for setting the state as undeleted.
    /// </summary>
    void Undelete();

    /// <summary>
    /// Method for checking if the object supports the undeletable state.
    /// </summary>
    /// <returns>True if the object supports the undeletable state.</returns>
    bool IsUndeletable();
  }

  /// <summary>
  /// This interface defines a highlightable state.
  /// </summary>
  public interface IHighlightable
  {
    /// <summary>
    /// Property to read & write the highilghted state.
    /// </summary>
    bool Highlighted { get; set; }


    /// <summary>
    /// Method for checking if the object is part of a highlightable collection and so can receive
    /// the highlightable state.
    /// </summary>
    /// <returns>True if the object is part of a highlightable collection.</returns>
    bool IsHighlightable();
  }

  /// <summary>
  /// This interface defines a selectable state.
  /// </summary>
  public interface ISelectable
  {
    /// <summary>
    /// Property to read & write the selected state.
    /// </summary>
    bool Selected { get; set; }

    /// <summary>
    /// Method for checking if the object is part of a selectable collection and so can receive
    /// the selectable state.
    /// </summary>
    /// <returns>True if the object is part of a selectable collection.</returns>
    bool IsSelectable();
  }

  /// <summary>
  /// This interface defines a focusable state.
  /// </summary>
  public interface IFocusable
  {
    /// <summary>
    /// Property to read & write the focused state.
    /// </summary>
    bool Focused { get; set; }
  }
}
