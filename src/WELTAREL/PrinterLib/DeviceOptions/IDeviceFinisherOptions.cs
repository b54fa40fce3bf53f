using WELTAREL.PrinterLib.Customize;

namespace WELTAREL.PrinterLib.DeviceOptions
{
    /// <summary>
    /// Every property is a presence flag, 1 when the unit is fitted and 0 when it is not.
    /// </summary>
    public interface IDeviceFinisherOptions
    {

        /// <summary>
        /// Input Tray Unit(2200 sheet) is exist. value is 1 or 0.
        /// </summary>
        int InTrayUnit { get;}

        /// <summary>
        /// Output Tray Unit is exist. value is 1 or 0.
        /// </summary>
        int OutTrayUnit { get;}

        /// <summary>
        /// Punch Kit is exist. value is 1 or 0.
        /// </summary>
        int PunchKit { get;}

        /// <summary>
        /// Saddle Kit Unit is exist. value is 1 or 0.
        /// </summary>
        int SaddleKit { get;}

        /// <summary>
        /// Cover sheet tray unit
        /// </summary>
        int CoverSheetUnit { get;}

        /// <summary>
        /// Zfold unit
        /// </summary>
        int ZFoldUnit { get;}
    }
}
