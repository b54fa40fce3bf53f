namespace WELTAREL.XpsDrv.Interop.Imports
{
  /// <summary>
  /// Modes used when requesting document properties from the printer driver.
  /// </summary>
  public enum EDocumentPropertiesMode : int
  {
    /// <summary>
    /// Input and output flags share values with the request modes, so DM_IN_BUFFER equals DM_MODIFY
    /// and DM_OUT_BUFFER equals DM_COPY; combine them with bitwise OR.
    /// </summary>
    DM_GETSIZE = 0,
    DM_UPDATE = 1,
    DM_COPY = 2,
    DM_PROMPT = 4,
    DM_MODIFY = 8,
    DM_IN_BUFFER = 8,
    DM_IN_PROMPT = 4,
    DM_OUT_BUFFER = 2,
    DM_OUT_DEFAULT = 1,
  }

  /// <summary>
  /// The scope a print ticket applies to.
  /// </summary>
  public enum EPrintTicketScope : int
  {
    kPTPageScope = 0,
    kPTDocumentScope = 1,
    kPTJobScope = 2,
  }
}
