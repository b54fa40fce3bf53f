namespace WELTAREL.XpsDrv.Interop.Imports
{
    /// <summary>
    /// Defines the kinds of default DEVMODE.
    /// </summary>
    public enum EDefaultDevmodeType
    {
        /// <summary>
        /// kUserDefaultDevmode is zero, so a value that was never assigned selects it.
        /// </summary>
        kUserDefaultDevmode = 0,
        kPrinterDefaultDevmode = 1
    }
}
