using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib
{
    // cache the printerdevice tray info.
    public interface IPrinterDeviceTrayInfo
    {
        /// <summary>
        /// The cached media values below belong to the tray named here.
        /// </summary>
        string TrayName { get;}

        // return the cached output media size
        PageMediaSizeData MediaSize { get;}

        // return the cached output media type
        PageMediaTypeData MediaType { get;}

        JobMediaWeightData MediaWeight { get;}

        JobMediaColorData MediaColor { get;}

        JobMediaPrePunchedData MediaPrePunched { get;}

        /// <summary>
        /// Feed direction is stored per tray because the same size can be loaded short edge first
        /// or long edge first.
        /// </summary>
        JobFeedDirectionData FeedDirection { get;}
    }
}
