/*
 * Outside-print advice setting that holds a single on/off flag, fixed at construction and without
 * a public setter.
 */
namespace WELTAREL.PrintPreviewApp.Warnings
{
    using DorviVan;

    public class WarningModuleOverflowSetting : IOutsidePrintAdviceSetting
    {
        public bool OutsidePrint 
        {
            get;
            private set;
        }

        public WarningModuleOverflowSetting(bool warningOn)
        {
            this.OutsidePrint = warningOn;
        }
    }
}
