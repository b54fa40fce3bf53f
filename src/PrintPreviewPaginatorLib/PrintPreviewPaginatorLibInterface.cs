using System.Linq;
using System.Collections.ObjectModel;
using PrintSettingLibrary;
using System.Xml;

namespace PrintPreviewPaginatorLib
{
  /// <summary>
  /// Defines events from printsider.
  /// </summary>
  public delegate void NewSheetEventDelegate(NewSheetEventArgs args);

  /// <summary>
  /// This delegate is called when a new print side is completed.
  /// </summary>
  public delegate void NewPrintSideEventDelegate(NewPrintSideEventArgs args);

  /// <summary>
  /// This delegate is called when a print side collection is completed.
  /// </summary>
  public delegate void PrintSideCollectionCompleteEventDelegate();

  /// <summary>
  /// This delegate is called when pagination is completed.
  /// </summary>
  public delegate void PaginationCompleteEventDelegate();

  /// <summary>
  /// This enum represents the placement to locate a page relative another.
  /// </summary>
  public enum EPageLocation
  {
    /// <summary>On the same sheet side.</summary>
    SameSheetSide,
    /// <summary>On on the next sheet side.</summary>
    NextSheetSide,
    /// <summary>On the next sheet.</summary>
    NextSheet,
    /// <summary>No placement could be decided.</summary>
    None
  }

  /// <summary>
  /// This interface defines the possibilities to store page level settings.
  /// </summary>
  public interface IPageLevelSettingsContainer
  {
    /// <summary>
    /// Use this method on to get a list with all the sheet side indexes that has page level information
    /// </summary>
    /// <returns>A list with all sheetside indexes having page level information. The list will be empty if not present.</returns>
    Collection<int> GetSheetSideNumbersWithPageLevelSettings();

    /// <summary>
    /// Use this method to add a new page level settings on a sheet side index.
    /// </summary>
    /// <param name="sheetSideNumber">The sheet side index page level should be set on.</param>
    void AddPageLevelSettingsOnSheetSideNumber(int sheetSideNumber);

    /// <summary>
    /// Use this method to get a IPageLevelSettings matching the sheet side index.
    /// </summary>
    /// <param name="sheetSideNumber">The sheet side index.</param>
    /// <returns>Null if no page level was found with matching sheet side index. Otherwise it will return a IPageLevelSettings.</returns>
    IPageLevelSettings GetPageLevelSettings(int sheetSideNumber);
  }

  /// <summary>
  /// This interface defines what should be provided for setting page level settings.
  /// </summary>
  public interface IPageLevelSettings
  {
    /// <summary>
    /// Should hold the PerPageSettings object.
    /// </summary>
    PerPageSettings PerPageSettings { get; }

    /// <summary>
    /// Should hold the ChapterSettings object.
    /// </summary>
    ChapterSettings Chapter { get; }
  }

  /// <summary>
  /// This interface defines the possibilities to store setting information.
  /// </summary>
  public interface ISettingContainer
  {
    /// <summary>
    /// The print settings used.
    /// </summary>
    XmlDocument Settings { get; }
  }

  /// <summary>
  /// A print side handed to PrintPreviewPaginator: the pages of one side, classified by the
  /// print settings of the side.
  /// </summary>
  public interface IPrintSide : ISettingContainer
  {
  }

  /// <summary>
  /// This interface defines what is needed for PrintPreviewPaginator to create
  /// print sides.
  /// </summary>
  public interface IPrintSideCollection : ISettingContainer
  {
    /// <summary>
    /// Sides property.
    /// </summary>
    Collection<IPrintSide> Sides { get; }

    /// <summary>
    /// Completed flag.
    /// </summary>
    bool Completed { get; }

    /// <summary>
    /// This event is called for each new PrintSide.
    /// </summary>
    event NewPrintSideEventDelegate NewPrintSideEvent;

    /// <summary>
    /// This event is called when pagination has finished.
    /// </summary>
    event PrintSideCollectionCompleteEventDelegate PrintSideCollectionCompleteEvent;
  }

  /// <summary>
  /// This enum defines the different document part types.
  /// </summary>
  public enum DocumentPartType
  {
    /// <summary>
    /// Unlike PageEditorDocumentPartType, this has no Separator or Filler, and adds Chapter and the
    /// PPS duplex types, so the two enums cannot be converted by value.
    /// </summary>
    Normal,
    Blank,
    PICover,
    Cover,
    Chapter,
    PPSSimplex,
    PPSDuplex
  };

  /// <summary>
  /// This interface defines what a container with a colleciton of document types should support.
  /// </summary>
  public interface IDocumentPartTypeContainer
  {
    /// <summary>
    /// Document typ collection property.
    /// </summary>
    Collection<DocumentPartType> Types { get; }
  }
}
