using WELTAREL.PrinterLib.Customize;
using WELTAREL.PreviewDocument.Settings;
using System.Collections.Generic;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{ 
    /// <summary>
    /// Defines the number of holes to be punched.
    /// </summary>    
    public enum EPunchMode
    {        
        /// <summary>
        /// No punch        
        /// </summary>      
        Off,

        /// <summary>
        /// 2 punch holes              
        /// </summary>
        TwoPunchHoles,
        
        /// <summary>
        /// 3 punch holes        
        /// </summary> 
        ThreePunchHoles,

        /// <summary>
        /// 4 punch holes        
        /// </summary> 
        FourPunchHoles        	
    };
    
    /// <summary>
    /// This only carry the information to the printerdevice.
    /// </summary>  
    public interface IPunchDeviceLimitation
    {
        /// <summary>
        /// Punch limits depend only on the media; unlike the staple and fold checks they take no
        /// print mode.
        /// </summary>
        bool IsValidSheetWeight(JobMediaWeightData sheetWeight);

        bool IsValidMediaType(PageMediaTypeData mediaType);
    }

    /// <summary>
    /// provides an interface for accessing punch settings
    /// </summary>
    public interface IPunchModeSettings
    {
        /// <summary>
        /// Gets the PunchMode.
        /// </summary>        
        EPunchMode PunchMode
        {
            get;
        }

        /// <summary>
        /// Gets the punch settings for the specified media size and binding position.
        /// </summary>        
        PunchDeviceSettings GetPunchSettings(
            MediaSizeSetting mediaSize, BindingPositionEnum bindingPos);
    }

    public interface IPrinterDevicePunchInfo
    {
        string DeviceName
        {
            get;
        }

        PunchDeviceSettings GetPunchSettings(EPunchMode punchMode,
            MediaSizeSetting mediaSize, BindingPositionEnum bindingPos);

        IPunchDeviceLimitation GetPunchLimitation();

        /// <summary>
        /// The result is keyed by punch mode, then by media size, and lists the feed directions
        /// allowed for each.
        /// </summary>
        Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> GetPunchAllowedPaperSizeList();
    }
}
