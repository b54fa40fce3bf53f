/*
 * Serves as the main query interface for a printer device. It maps a half paper size to its
 * full-size equivalent, looks up input and PI trays by name, and returns staple, fold, punch and
 * center erase info objects. It also derives the feed direction and paper size details from a
 * media size namespace and name. The staple, fold and punch getters also set an out isDefault flag
 * alongside the returned object.
 */
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PrinterLib.DeviceOptions.CenterErase;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.PrinterLib.DeviceOptions.Punch;
using WELTAREL.PrinterLib.DeviceOptions.Staple;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;
using static PrintTicketLib.Device.PrintTicketSchema.JobFinishSchema;
using static PrintTicketLib.Device.PrintTicketSchema.JobFeedDirectionSchema;

namespace WELTAREL.PrinterLib
{
    public interface IPrinterDeviceInfo
    {
  
        #region media related

        // get paper size real activation by halfpapersize
        PrinterDevicePaperSizeInfo GetEquivalentFullPaperSize(string halfPaperSizeNamespaceUri, string halfPaperSizeName);

        #endregion

        IPrinterDeviceTrayInfo GetDeviceInputTray(string deviceTrayName);

        IPrinterDeviceTrayInfo GetDevicePITray(string devicePITrayName);

        IPrinterDeviceStapleInfo GetDeviceStapleInfo(EStapleMode stapleMode, EJobFinishOption jobFinish, out bool isDefault);

        IPrinterDeviceFoldInfo GetDeviceFoldInfo(EFoldMode foldMode, out bool isDefault);

        IPrinterDeviceCenterEraseInfo GetDeviceCenterEraseInfo();

        /// <summary>
        /// Punch info is selected by fold mode; the punch mode is passed afterwards to the returned
        /// object's GetPunchSettings.
        /// </summary>
        IPrinterDevicePunchInfo GetDevicePunchInfo(EFoldMode foldMode, out bool isDefault);

        EJobFeedDirectionOption GetFeedDirectionFromMediaSize(string mediaSizeNamespace, string mediaSizeName);

        #region prnPPDLib.dll Next Generation Interfaces

        PaperSize[] GetSupportedPaperSizes();

        PaperSize GetPaperSizeInfo(string paperSizeNamespace, string paperSizeName);

        #endregion

    }
}
