using System;
using PrintSettingLibrary;

namespace PageEditorSharedDataLib
{
  #region Delegate definitions

  /// <summary>
  /// Delegate method for applying the changes made to the print setting tool in the printticket.
  /// </summary>
  /// <param name="ptlevel">What level the settings is to be applied on.</param>
  /// <param name="printTicket">Instance of the 'central' print ticket.</param>
  /// <param name="targetUri">Pages affected.</param>
  public delegate void IPrintSettingToolApplyDelegate(PrintTicketLevel ptlevel, IKmPrintTicket printTicket, Uri targetUri);

  /// <summary>
  /// Delegate method for evaluating if tool is applied.
  /// </summary>
  /// <param name="ptlevel">What level the settings is to be checked on.</param>
  /// <param name="printTicket">Instance of the 'central' print ticket.</param>
  /// <param name="targetUri">Pages affected.</param>
  public delegate bool IPrintSettingToolIsAppliedDelegate(PrintTicketLevel ptlevel, IKmPrintTicket printTicket, Uri targetUri);

  #endregion  Delegate definitions



  /// <summary>
  /// This interface defines what a print setting tool is required to implement.
  /// </summary>
  public interface IPrintSettingTool : IPrintSettingBadge
  {
    /// <summary>
    /// Delegate for applying a tool.
    /// </summary>
    IPrintSettingToolApplyDelegate Apply { get; set; }

    /// <summary>
    /// Delegate for checking if tool is applied.
    /// </summary>
    IPrintSettingToolIsAppliedDelegate IsApplied { get; set; }
  }
}
