using System.Collections.ObjectModel;

namespace PageEditorLib
{
  /// <summary>
  /// This enum defines the possible document part types.
  /// </summary>
  public enum PageEditorDocumentPartType
  {
    /// <summary>Document part is a normal document part.</summary>
    Normal,
    /// <summary>Document part is a separator part.</summary>
    Separator,
    /// <summary>Document part is a blank part.</summary>
    Blank,
    /// <summary>Document part is a filler part.</summary>
    Filler,
    /// <summary>Document part is a cover part.</summary>
    Cover,
    /// <summary>Document part is a 'PageInfo' cover part.</summary>
    PICover,
  };

  /// <summary>
  /// This interface defines a container for document type information.
  /// </summary>
  public interface IPageEditorDocumentPartTypesContainer
  {
    /// <summary>
    /// Document part types accessor.
    /// </summary>
    ObservableCollection<PageEditorDocumentPartType> Types { get; }

    /// <summary>
    /// Functionality for checking if the object is part of the given part type.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="type">Part type to check against, must not be null.</param>
    /// <returns>True if the object is of given type, otherwise false.</returns>
    bool IsType(PageEditorDocumentPartType type);

    /// <summary>
    /// Removes the type if it matches any exiting in collection.
    /// </summary>
    /// <remarks>
    /// This method shall not throw.
    /// </remarks>
    /// <param name="type">Part type to be removed, must not be null.</param>
    void Remove(PageEditorDocumentPartType type);
  }
}
