using System.Configuration;
using System.Xml;

namespace PrintSettingLibrary
{
  /// <summary>Specifies so only PrintSettingLibrary instanciates providers.</summary>
  public interface IPrintSettingLibraryFactory
  {
    /// <summary>
    /// Returns a IPrintSettingRemover depending on PrintSetting group.
    /// </summary>
    /// <param name="groupId">Group ID to retrieve remover for.</param>
    /// <returns>IPrintSettingRemover implementation for matching groupId.</returns>
    IPrintSettingRemover GetRemover(PrintSettingIdType groupId);

    /// <summary>
    /// Returns a IPrintSettingEvaluator depending on PrintSetting group.
    /// </summary>
    /// <param name="groupId">Group ID to retrieve evaluator for.</param>
    /// <param name="pt">Printticket to control with.</param>
    /// <returns> IPrintSettingEvaluator implementation for matching groupId.</returns>
    IPrintSettingEvaluator GetEvaluator(PrintSettingIdType groupId, XmlDocument pt);

    /// <summary>
    /// Gets a print setting level enum value for a print setting.
    /// </summary>
    /// <param name="groupId">Provoder ID for access provider.</param>
    /// <returns>Ticket level for the setting corresponding to the provider ID.</returns>
    PrintTicketLevel GetPrintSettingLevel(PrintSettingIdType groupId);

    /// <summary>
    /// This method returns a Print Setting Setter Evaluator, when the the group id and sub group ids are provided
    /// </summary>
    /// <param name="groupId">Group ID to retrieve remover for.</param>
    /// <param name="subGroupId">Sub Group ID to retrieve remover for.</param>
    /// <returns>Print Setting Setter Evaluator implementation for matching groupId/subgroupId.</returns>
    IPrintSettingSetterEvaluator GetSetterEvaluator(PrintSettingIdType groupId, PrintSettingIdType subGroupId);

    /// <summary>
    /// This method returns a Print Setting Setter Evaluator, when the the group id and the print ticket (which has the sub group id) are provided
    /// </summary>
    /// <param name="groupId">Group ID to retrieve remover for.</param>
    /// <param name="pt">Print ticket with the subgroupId</param>
    /// <returns>Print Setting Setter Evaluator implementation for matching groupId/subgroupId given in the print ticket</returns>
    IPrintSettingApplicator GetSetterEvaluator(PrintSettingIdType groupId, XmlDocument pt);
  }

  /// <summary>Interface for a print settings remove provider.</summary>
  public interface IPrintSettingRemover
  {
    /// <summary>Removes (and cleans up) print setting out of the print ticket.</summary>
    void Remove(XmlDocument pt);
  }

  /// <summary>Interface for a print settings comparison provider.</summary>
  public interface IPrintSettingComparer
  {
    /// <summary>
    /// Checks whether the print setting the compare mechanism supports already has beeing configured.
    /// </summary>
    /// <param name="pt">Print ticket to look for the print setting in.</param>
    /// <returns>
    /// <para>True if print setting already had been configured, otherwise false.</para>
    /// <para>Print setting implementations that doesn't have the concept of "applied" always true.</para>
    /// </returns>
    bool IsApplied(XmlDocument pt);
  }
  
  /// <summary>Interface for a print settings set provider.</summary>
  public interface IPrintSettingApplicator : IPrintSettingComparer
  {
    /// <summary>
    /// Method for ensuring a certain print setting is applied in a print ticket.
    /// </summary>
    /// <remarks>
    /// <para>No need to use apply to setup the defaults (not applied) of the print setting.</para>
    /// <para>Supported by all groups of print settings.</para>
    /// </remarks>
    /// <param name="pt">Print ticket to apply print setting in.</param>
    void Apply(ref XmlDocument pt);
  }

  /// <summary>Interface for a print settings evaluator provider.</summary>
  public interface IPrintSettingEvaluator
  {
    /// <summary>Evaluates if the print setting is usable in the underlying printer connected to.</summary>
    /// <returns>Enabled status of print setting, true if enabled.</returns>
    bool IsEnabled();
  }
}
