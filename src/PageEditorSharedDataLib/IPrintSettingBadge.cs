using System;
using System.Configuration;
using System.Linq;
using PrintSettingLibrary;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// Delegate method for removing a Print Setting. Called when users remove a badge.
  /// </summary>
  /// <param name="ptlevel">What level the settings is to be removed on.</param>
  /// <param name="printTicket">Instance of the 'central' print ticket.</param>
  /// <param name="targetUri">Pages affected.</param>
  public delegate void IPrintSettingToolRemoveDelegate(
    PrintSettingLibrary.PrintTicketLevel ptlevel,
    IKmPrintTicket printTicket,
    Uri targetUri);

  /// <summary>
  /// This interface defines common print setting properties and tasks, 
  /// provided by most tools.
  /// </summary>
  public interface IPrintSettingBadge
  {
    /// <summary>
    /// Delegate for removing a tool from a badge.
    /// </summary>
    IPrintSettingToolRemoveDelegate Remove { get; set; }

    /// <summary>
    /// Expected ptlevel if the PT should be handled at another level.
    /// May differ from the one set in the tool,
    /// </summary>
    PrintTicketLevel PtLevel { get; set; }

    /// <summary>
    /// Id, corresponding to Tool's ID.
    /// </summary>
    PrintSettingId Id { get; set; }

  }
}
