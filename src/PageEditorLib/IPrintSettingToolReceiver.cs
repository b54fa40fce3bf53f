using PageEditorSharedDataLib;

namespace PageEditorLib
{
  /// <summary>
  /// This interface defines a container for a single print setting tool.
  /// </summary>
  public interface IPrintSettingToolReceiver
  {
    /// <summary>
    /// Method for adding a tool to the container.
    /// </summary>
    /// <param name="tool">The print setting tool to add. Must not be null.</param>
    void AddPrintSettingTool(IPrintSettingTool tool);

    /// <summary>
    /// Returns whether the object that implements the container supports becoming printed (and so, needs,
    /// some fillers and pagination).
    /// </summary>
    /// <returns>True if the object that implements the container can receive a print setting tool.</returns>
    /// <remarks>This method shall not throw.</remarks>
    bool CanReceiveTool();
  }
}
