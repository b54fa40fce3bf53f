namespace PrintSettingLibrary
{
  /// <summary>
  /// This enum defines the levels the PrintTicket could set its values on.
  /// </summary>
  public enum PrintTicketLevel
  {
    /// <summary>
    /// Job is first, so a default PrintTicketLevel is Job.
    /// </summary>
    Job
    , Document
    , Page
  };
}
