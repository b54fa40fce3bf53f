
/*
 * Constant identifier strings for print settings, compared as exact text wherever they are used.
 */
namespace PrintSettingLibrary
{
  public static class PrintSettingLibraryIdStrings
  {
    public const string Nin1 = "PagePelroRiaNin1";
    public const string Nin1_2in1 = "2in1";
    public const string Chapter = "JobPelroRiaChapter";
    public const string PageForceFrontSide = "PageForceFrontSide";
    public const string DuplexType = "PagePelroRiaDuplexType";
    /// <summary>
    /// Same text as the duplex constants in PageEditorPrintSettingsLibIdStrings.
    /// </summary>
    public const string DuplexType_Simplex = "Simplex";
    public const string DuplexType_Duplex = "Duplex";
  }
}
