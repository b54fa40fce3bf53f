/*
 * Checks whether a staple job's media weight, size or type suits the stapler for a print mode, and
 * gives a sheet count limit. The type check and the limit also depend on the staple edge length
 * and whether Z-fold is on, and the limit reports failure through an out flag.
 */
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Customize;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    /// <summary>
    /// Adapter interface to device printer stapler limitation 
    /// </summary>
    public interface IStapleDeviceLimitation
    {
        bool IsValid(JobMediaWeightData mediaWeight, EPrintMode printMode);

        bool IsValid(PageMediaSizeData mediaSize, EPrintMode printMode);

        bool IsValid(PageMediaTypeData mediaType, int stapleEdgeLength, bool zFoldON,
            EPrintMode printMode);

        int GetSheetCountLimit(SheetLimitSpecifier limitSpecifier, EPrintMode printMode,
            int stapleEdgeLength, bool zFoldON, out bool error);
    }
}
