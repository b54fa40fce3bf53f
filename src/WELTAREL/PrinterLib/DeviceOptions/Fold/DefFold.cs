using System.Collections.Generic;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// Printed side of the sheet; Side1 has the value of EPrintMode.Normal, the mode the fold
    /// limitations are registered under.
    /// </summary>
    public enum ESideMode
    {
        Side1 = 0
    }

    /// <summary>
    ///  this only carry the information to the printerdevice
    ///  only valid with foldmode whole.
    /// </summary>

    public interface IFoldDeviceLimitation
    {
        /// <summary>
        /// Each check is made for one fold mode, obtained through
        /// IPrinterDeviceFoldInfo.GetFoldLimitation.
        /// </summary>
        bool IsValidSheetWeight(JobMediaWeightData sheetWeight, EPrintMode printMode);

        bool IsValidMediaType(PageMediaTypeData mediaType, EPrintMode printMode);

        /// <summary>
        /// The limit is unsigned, so a result can never be negative.
        /// </summary>
        ulong GetSheetCountLimit(PageMediaTypeData mediaType, EPrintMode printMode);
    }

    /// <summary>
    /// provides an interface for accessing fold settings (fold positions)
    /// </summary>
    public interface IFoldModeSettings
    {
        /// <summary>
        /// Gets the FoldMode.
        /// </summary>        
        EFoldMode FoldMode
        {
            get;
        }

        /// <summary>
        /// Gets the fold settings for the specified media size and if UseDefault value is true,
        /// gets the default fold settings.
        /// </summary>        
        List<FoldPosition> GetFoldSettings(
            MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault);

        /// <summary>
        /// Gets fold related device limitation, for now this only carry the information to the printerdevice.
        /// </summary>   
        IFoldDeviceLimitation FoldDeviceLimitation
        {
            get;
        }
    }

    public interface IPrinterDeviceFoldInfo
    {
        string DeviceName
        {
            get;
        }

        /// <summary>
        /// When isDefault is true the default positions are returned instead of the ones for
        /// mediaSize.
        /// </summary>
        List<FoldPosition> GetFoldSettings(EFoldMode foldMode,
            MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault);

        IFoldDeviceLimitation GetFoldLimitation(EFoldMode foldMode);

        bool IsValidFoldMode(EFoldMode foldMode);

        /// <summary>
        /// A size passes only when the mode, print mode and feed direction all allow it.
        /// </summary>
        bool IsValidMediaSize(EFoldMode foldMode, EPrintMode printMode,
            MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault);
    }
}
