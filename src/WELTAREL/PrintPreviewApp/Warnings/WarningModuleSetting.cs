using DorviVan;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    ///<summary>
    ///  Warning Settings which is used in the PreviewArea in the application side
    ///</summary>
    public class WarningModuleSetting : IWarningSetting
    {

        /// <summary>
        /// All three settings are set once in the constructor and stay fixed afterwards.
        /// </summary>
        public IBlankAdviceSetting BlankAdviceSetting { get; private set; }
        public IOutsidePrintAdviceSetting OutsidePrintAdviceSetting { get; private set; }
        public ISmallCharPrintAdviceSetting SmallCharPrintAdviceSetting { get; private set; }

        /// <summary>
        /// create WarningModuleSetting.
        /// </summary>
        /// <param name="warnBlank">if blank warning should be displayed on ImagePreview</param>
        /// <param name="blankRate">the rate of blank area in the sheet size</param>
        /// <param name="warnOverflow">if overflow warning should be displayed on ImagePreview</param>
        /// <param name="warnSmallText">if small-text warning should be displayed on ImagePreview</param>
        /// <param name="smallTextSize">the size of small text</param>
        public WarningModuleSetting(
            bool warnBlank, int blankRate,
            bool warnOverflow,
            bool warnSmallText, uint smallTextSize)
        {
            // The blank setting gets both the on/off flag and the rate, the overflow setting gets
            // only its flag, and the small-text setting gets its flag and size.
            this.BlankAdviceSetting = new WarningModuleBlankSetting(warnBlank, blankRate);
            this.OutsidePrintAdviceSetting = new WarningModuleOverflowSetting(warnOverflow);
            this.SmallCharPrintAdviceSetting = new WarningModuleSmallTextSetting(warnSmallText, smallTextSize);
        }
    }
}
