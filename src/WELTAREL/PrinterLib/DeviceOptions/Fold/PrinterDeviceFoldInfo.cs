namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    using System.Collections.Generic;
    using WELTAREL.PreviewDocument.Settings;

    /// <summary>
    /// c class define all media and predefined folding positions with This class is used to register information 
    ///of fold. The information of each device should be registered referring to this class.
    /// </summary>
    public class PrinterDeviceFoldInfo : IPrinterDeviceFoldInfo
    {
        string deviceName;
        /// <summary>
        /// One settings entry per fold mode; the keys decide which modes the device supports.
        /// </summary>
        Dictionary<EFoldMode, IFoldModeSettings> foldSettingInfo;

        /// <summary>
        /// This form leaves DeviceName null.
        /// </summary>
        public PrinterDeviceFoldInfo()
        {
            this.foldSettingInfo = new Dictionary<EFoldMode, IFoldModeSettings>();
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="deviceName">specify device name</param>
        public PrinterDeviceFoldInfo(string deviceName)
        {
            this.foldSettingInfo = new Dictionary<EFoldMode, IFoldModeSettings>();
            this.deviceName = deviceName;
        }

        /// <summary>
        /// Get device name
        /// </summary>
        public string DeviceName
        {
            get { return this.deviceName; }
        }
        /// <summary>
        /// Get predefined fold information of related fold mode
        /// </summary>
        /// <param name="foldMode">Select FoldMode of object</param>
        /// <param name="mediaSize">Media size to be searched</param>
        /// <returns>return the target fold mode information</returns>
        public List<FoldPosition> GetFoldSettings(EFoldMode foldMode, MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault)
        {
            List<FoldPosition> foldList = null;
            // An unknown mode returns null. Only a long-edge miss falls back to short edge; a
            // short-edge miss stays null.
            if (foldSettingInfo.ContainsKey(foldMode))
            {
                IFoldModeSettings mode = foldSettingInfo[foldMode];
                foldList = mode.GetFoldSettings(mediaSize, paperFeedDirection, isDefault);
                if (foldList == null && paperFeedDirection == EPaperFeedDirection.LongEdgeFeed)
                {
                    // Select Short Edge feed because there is no long edge supported register.
                    foldList = mode.GetFoldSettings(mediaSize, EPaperFeedDirection.ShortEdgeFeed, isDefault);
                }
            }
            return foldList;
        }

        public IFoldDeviceLimitation GetFoldLimitation(EFoldMode foldMode)
        {
            IFoldDeviceLimitation limitation = null;
            if (foldSettingInfo.ContainsKey(foldMode))
            {
                // Null for a fold mode that was never registered.
                limitation = foldSettingInfo[foldMode].FoldDeviceLimitation;
            }
            return limitation;
        }
        /// <summary>
        /// Check if the fold mode is valid for device or not.
        /// </summary>
        public bool IsValidFoldMode(EFoldMode foldMode)
        {
            if (foldSettingInfo.ContainsKey(foldMode))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Check if the fold information is valid for selected folding or not.
        /// </summary>
        public bool IsValidMediaSize(EFoldMode foldMode, EPrintMode printMode, MediaSizeSetting mediaSize, EPaperFeedDirection paperFeedDirection, bool isDefault)
        {
            List<FoldPosition> foldList;
            // True whenever GetFoldSettings finds a list, including one found by the short-edge
            // fallback. An empty list also counts as valid.
            if ((foldList = GetFoldSettings(foldMode, mediaSize, paperFeedDirection, isDefault)) != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Add a set of fold mode information with fold mode information
        /// </summary>
        /// <param name="foldMode"></param>
        /// <param name="foldModeSettings"></param>
        public void AddFoldModeSettings(EFoldMode foldMode, IFoldModeSettings foldModeSettings)
        {
            if (foldSettingInfo == null)
            {
                foldSettingInfo = new Dictionary<EFoldMode, IFoldModeSettings>();
            }
            // Add throws ArgumentException for a fold mode that is already registered, so each
            // mode can be set only once.
            foldSettingInfo.Add(foldMode, foldModeSettings);
        }
    }
}
