/*
 * Defines the staple vocabulary and the device query surface for stapling: staple mode, side,
 * orientation, binding and feed edge, sheet orientation, and the paper error a lookup can report.
 * IPrinterDeviceStapleInfo can resolve a raw staple position from mode, print mode, side, sheet
 * orientation, edges and media size, then turn that raw position into a final StaplePosition. A
 * longer overload produces the final position in one call while also taking weight, type, staple
 * edge length and Z-fold. Validity checks are split by media weight, size and type.
 */
using System.Xml.XPath;

using WELTAREL.PrinterLib.Customize;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Staple
{
    public enum EStapleMode
    {
        OneStapleMode,
        TwoStapleMode,
        CenterStapleMode
    }

    public enum EStapleOrientationType
    {
        Parallel,
        Diagonal
    }

    public enum EStaplePositionSide
    {
        NearSide,
        BackSide
    }

    public enum EStaplePaperErrorType
    {
        StapleNoError,
        UnsupportedPaperSize,
        UnsupportedFeedEdge
    }

    public enum EStapleSheetOrientation
    {
        Portrait,
        Landscape
    }

    public enum EStapleBindingEdge
    {
        ShortEdge,
        LongEdge
    }

    public interface IPrinterDeviceStapleInfo
    {
        string DeviceName { get; }

        /// <summary>
        /// The out error uses EStaplePaperErrorType to tell an unsupported paper size apart from an
        /// unsupported feed edge.
        /// </summary>
        RawStaplePosition GetRawStaplePosition(
            EStapleMode stapleMode, EPrintMode printMode, EStaplePositionSide stapleSide, 
            OrientationEnum sheetOrientation, 
            EStapleBindingEdge bindingEdge, EStapleBindingEdge feedEdge, 
            PageMediaSizeData mediaSize, bool useDefault,
            out EStaplePaperErrorType error);

        StaplePosition GetStaplePosition(
            EStapleMode stapleMode, EStapleBindingEdge bindingEdge,
            PageMediaSizeData mediaSize, RawStaplePosition rawStaplePos);

        StaplePosition GetStaplePosition(
            EStapleMode stapleMode, EPrintMode printMode, EStaplePositionSide stapleSide, OrientationEnum sheetOrientation, 
            EStapleBindingEdge bindingEdge, EStapleBindingEdge feedEdge, 
            PageMediaSizeData mediaSize, 
            JobMediaWeightData mediaWeight, PageMediaTypeData mediaType, 
            int stapleEdgeLength, bool useDefault, bool zFoldON, 
            out EStaplePaperErrorType error);

        int GetStapleLength(EStapleMode stapleMode);

        bool IsValid(EStapleMode stapleMode, JobMediaWeightData mediaWeight, EPrintMode printMode);
        bool IsValid(EStapleMode stapleMode, PageMediaSizeData mediaSize, EPrintMode printMode);
        bool IsValid(EStapleMode stapleMode, PageMediaTypeData mediaType, int stapleEdgeLength, bool zFoldON, EPrintMode printMode);

        /// <summary>
        /// Failure is signalled through the out flag rather than through the returned count.
        /// </summary>
        int GetSheetCountLimit(EStapleMode stapleMode, SheetLimitSpecifier limitSpecifier,
            EPrintMode printMode, int stapleEdgeLength, bool zFoldON, out bool error);
    }
}
