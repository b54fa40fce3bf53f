using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using PrintSettingLibrary;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// This interface defines the factory for retrieving classes connected to print settings.
  /// </summary>
  public interface IPrintSettingsFactory
  {
    /// <summary>
    /// Method for retrieving all Page Related PrintSettingIds
    /// </summary>
    /// <returns>Dictionary over all Page Related PrintSettingIds, key is the id and Value is PrintSettingIderName</returns>
    Dictionary<string, PrintSettingId> GetPageLevelSettingIds();

    /// <summary>
    /// Method for getting an instance of a print setting tool based upon a print settings group id.
    /// </summary>
    /// <param name="id">
    /// <para>The PrintSettingGroupId of the setting being requested.</para>
    /// <para>If the requested PrintSettingGroupId corresponds to a tool without any controls, eg, StapleTool, where all the
    /// instances will contain the exact same information, then it has to be returned the same tool instance</para>
    /// </param>
    /// <returns>A class implementing IPrintSettingTool interface.</returns>
    IPrintSettingTool GetPrintSettingTool(PrintSettingId id);

    /// <summary>
    /// Method for getting a list of badges for each tool (as IPrintSettingBadges), given a list of appliedsettings
    /// </summary>
    /// <param name="appliedSettings">Applied Print Settings</param> 
    /// <returns>List of IPrintSettingBadges</returns>
    Collection<IPrintSettingBadge> GetPrintSettingBadges(Collection<IPrintSettingAppliedSetting> appliedSettings);

    /// <summary>
    /// Method for getting a badge matching the provided tool.
    /// </summary>
    /// <param name="tool">The print setting tool to make a badge from.</param>
    /// <returns>A IPrintSettingBadge object.</returns>
    IPrintSettingBadge GetPrintSettingBadge(IPrintSettingTool tool);

    /// <summary>
    /// Method for getting a badge matching the provided applied setting.
    /// </summary>
    /// <param name="appliedSetting">The applied setting candidate to create a badge from.</param>
    /// <returns>A IPrintSettingBadge object.</returns>
    IPrintSettingBadge GetPrintSettingBadge(IPrintSettingAppliedSetting appliedSetting);

    /// <summary>
    /// Method for getting a list of IPrintSettingAppliedSetting settings from a provided Print Ticket.
    /// </summary>
    /// <param name="pt">The print ticket to retrieve data from.</param>
    /// <returns>List of IPrintSettingAppliedSettings, based upon the provided print ticket.</returns>
    Collection<IPrintSettingAppliedSetting> GetAppliedSettings(IKmPrintTicket pt);
  }
}
