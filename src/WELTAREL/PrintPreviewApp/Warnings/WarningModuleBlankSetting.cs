/*
 * Carries a blank-page warning switch and a blank rate, both fixed at construction, to code that
 * reads them through DorviVan.IBlankAdviceSetting.
 */
namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class WarningModuleBlankSetting : DorviVan.IBlankAdviceSetting
    {
        public bool BlankPage { get; private set; }

        public int BlankRate { get; private set; }

        public WarningModuleBlankSetting(bool warningOn, int blankRate)
        {
            this.BlankPage = warningOn;
            this.BlankRate = blankRate;
        }
    }
}
