using System;
using PrintSettingLibrary;

namespace PageEditorSharedDataLib
{
  /// <summary>
  /// Takes no arguments, unlike IPrintSettingToolIsAppliedDelegate, so the enabled check cannot
  /// depend on the level or the target page.
  /// </summary>
  public delegate bool IPrintSettingAppliedSettingIsEnabledDelegate();

  /// <summary>
  /// An applied setting read back from a print ticket; being a badge as well, the factory can turn
  /// it into a badge.
  /// </summary>
  public interface IPrintSettingAppliedSetting : IPrintSettingBadge
  {
    /// <summary>
    /// Delegate method for setting if tool is enabled.
    /// </summary>
    IPrintSettingAppliedSettingIsEnabledDelegate IsEnabled { get; set; }

    /// <summary>
    /// Delegate method for setting if tool is applied.
    /// </summary>
    IPrintSettingToolIsAppliedDelegate IsApplied { get; set; }
  }
}
