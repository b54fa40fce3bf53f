using PageEditorSharedDataLib;

namespace PrintSettingLibrary
{
  /// <summary>
  /// Interface for a print settings provider that both sets (and compares) a print setting in a
  /// print ticket and evaluates whether it is enabled.
  /// </summary>
  public interface IPrintSettingSetterEvaluator : IPrintSettingApplicator, IPrintSettingEvaluator
  {
  }
}
