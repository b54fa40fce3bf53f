/*
 * Fixed identifier strings for chapter, duplex, input tray, staple and punch settings; the two
 * duplex values equal those in PrintSettingLibraryIdStrings.
 */
using PrintSettingLibrary;

namespace PageEditorPrintSettingLib
{
  public static class PageEditorPrintSettingsLibIdStrings
  {
    public const string Chapter = "Chapter";
    public const string DuplexType_Simplex = "Simplex";
    public const string DuplexType_Duplex = "Duplex";
    public const string InputTray = "InputTray";
    public const string Staple = "Staple";
    public const string Punch = "Punch";
  }
}
