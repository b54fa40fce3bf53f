using System.Collections.Generic;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Utilities;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
    /// <summary>
    /// Represents Punch settings for a printer device
    /// This is not serializable and will be used for internal purposes only.
    /// </summary>
    public class PrinterDevicePunchInfo : IPrinterDevicePunchInfo
    {
        #region Data Members

        private string mDeviceName;
        private IPunchDeviceLimitation mPunchLimitation;
        private Dictionary<EPunchMode, IPunchModeSettings> mPunchModeSettings;
        /// <summary>
        /// Keyed by punch mode, then by media size, giving the feed directions allowed.
        /// AddPunchAllowedPaperSizeList replaces the whole dictionary rather than merging into it.
        /// </summary>
        private Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> mPunchAllowedPaperSizeList;

        #endregion

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public PrinterDevicePunchInfo()
        {
            this.mPunchModeSettings = new Dictionary<EPunchMode, IPunchModeSettings>();
            this.mPunchAllowedPaperSizeList = new Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>>();
        }

        /// <summary>
        /// Overloaded Constructor. 
        /// </summary>
        /// <param name="deviceName"></param>
        public PrinterDevicePunchInfo(string deviceName)
        {
            // This constructor does not create the allowed paper size dictionary.
            // GetPunchAllowedPaperSizeList returns null until AddPunchAllowedPaperSizeList is
            // called.
            this.mPunchModeSettings = new Dictionary<EPunchMode, IPunchModeSettings>();
            this.mDeviceName = deviceName;
        }

        #region Properties

        /// <summary>
        /// Name of the device.
        /// </summary>
        public string DeviceName
        {
            get { return this.mDeviceName; }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Gets Punch Mode Settings for the given mode and Paper Size.
        /// </summary>
        /// <param name="punchMode"></param>
        /// <param name="mediaSize"></param>
        /// <returns>PunchDeviceSettings</returns>
        public PunchDeviceSettings GetPunchSettings(EPunchMode punchMode, MediaSizeSetting mediaSize, BindingPositionEnum bindingPos)
        {
            // Returns null when no settings were added for the given mode.
            PunchDeviceSettings punchSettings = null;

            if (this.mPunchModeSettings.ContainsKey(punchMode) == true)
            {
                punchSettings = this.mPunchModeSettings[punchMode].GetPunchSettings(mediaSize, bindingPos);
            }

            return punchSettings;
        }

        /// <summary>
        /// Gets Punch Limitation.
        /// </summary>
        /// <returns>IPunchDeviceLimitation</returns>
        public IPunchDeviceLimitation GetPunchLimitation()
        {
            return this.mPunchLimitation;
        }

        /// <summary>
        /// Gets Punch Allowed Paper Size list.
        /// </summary>
        /// <returns>Dictionary of paper feed directions per media size, per punch mode</returns>
        public Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> GetPunchAllowedPaperSizeList()
        {
            // The stored dictionary itself is returned, so changes the caller makes to it also
            // change this object.
            return this.mPunchAllowedPaperSizeList;
        }
        #endregion

        /// <summary>
        /// Adds the Punch Mode (for 2, 3 & 4 holes) can handle.
        /// </summary>
        /// <param name="punchSettingsDictionary"></param>
        public void AddPunchSettings(Dictionary<EPunchMode, PunchDeviceSettings> punchSettingsDictionary)
        {
            // Each call adds to what earlier calls added. Dictionary.Add throws if a mode was
            // already added.
            foreach (KeyValuePair<EPunchMode, PunchDeviceSettings> punchModePair in punchSettingsDictionary)
            {
                PunchModeSettings punchModeSettings = new PunchModeSettings(punchModePair.Key);
                // A mode not listed below still gets an entry, but no settings are set on it.
                switch (punchModePair.Key)
                {
                    case EPunchMode.Off:
                    case EPunchMode.TwoPunchHoles:
                        punchModeSettings.SetPunchModeSettings(punchModePair.Value);
                        break;

                    // Three-hole and four-hole settings are rebuilt so that their B position list
                    // has the length each mode uses.
                    case EPunchMode.ThreePunchHoles:
                        punchModeSettings.SetPunchModeSettings(GetPunchSettingsFor3Holes(punchModePair.Value));
                        break;

                    case EPunchMode.FourPunchHoles:
                        punchModeSettings.SetPunchModeSettings(GetPunchSettingsFor4Holes(punchModePair.Value));
                        break;

                }
                this.mPunchModeSettings.Add(punchModePair.Key, punchModeSettings);
            }

        }

        /// <summary>
        /// Adds Allowed Paper Size list for each Punch Mode.
        /// </summary>
        /// <param name="allowedPaperSizeList"></param>
        public void AddPunchAllowedPaperSizeList(Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> allowedPaperSizeList)
        {
            // Keeps a reference to the caller's dictionary, not a copy.
            this.mPunchAllowedPaperSizeList = allowedPaperSizeList;
        }

        /// <summary>
        /// Adds the Punch limitation.
        /// </summary>
        /// <param name="punchLimitation"></param>
        public void AddPunchLimitation(IPunchDeviceLimitation punchLimitation)
        {
            this.mPunchLimitation = punchLimitation;
        }

        /// <summary>
        /// This routine returns the PunchDeviceSettings for 3 punch holes. Based on the order in which the 
        /// punch holes need to made, the Punch Positions B1,B2 & B3 should be either in ascending or
        /// descending order.
        /// </summary>
        /// <param name="punchdeviceSettings"></param>
        /// <returns></returns>
        private PunchDeviceSettings GetPunchSettingsFor3Holes(PunchDeviceSettings punchdeviceSettings)
        {
            PunchDeviceSettings punchSettings = new PunchDeviceSettings();
            punchSettings.PunchHoleSize = punchdeviceSettings.PunchHoleSize;
            punchSettings.PunchHolePositionA = punchdeviceSettings.PunchHolePositionA;
            punchSettings.PunchHolePositionC = punchdeviceSettings.PunchHolePositionC;
            punchSettings.PunchHolePointBList = new List<PunchHolePosition>();
            // Two B entries are produced. A single input entry is used twice; otherwise the first
            // two are taken and any further entries are dropped. An empty input list throws.
            if (punchdeviceSettings.PunchHolePointBList.Count < 2)
            {
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
            }
            else
            {
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[1]);
            }
            return punchSettings;
        }

        /// <summary>
        /// This routine returns the PunchDeviceSettings for 4 punch holes. Based on the order in which the 
        /// punch holes need to made, the Punch Positions B1, B2,B3 & B4 sequence will change.
        /// </summary>
        /// <param name="punchdeviceSettings"></param>
        /// <returns></returns>
        private PunchDeviceSettings GetPunchSettingsFor4Holes(PunchDeviceSettings punchdeviceSettings)
        {
            PunchDeviceSettings punchSettings = new PunchDeviceSettings();
            punchSettings.PunchHoleSize = punchdeviceSettings.PunchHoleSize;
            punchSettings.PunchHolePositionA = punchdeviceSettings.PunchHolePositionA;
            punchSettings.PunchHolePositionC = punchdeviceSettings.PunchHolePositionC;
            punchSettings.PunchHolePointBList = new List<PunchHolePosition>();
            // Three B entries are produced. For example, inputs [p0, p1] give [p1, p0, p1]. With
            // no input entries, or more than three, the list is left empty.
            if (punchdeviceSettings.PunchHolePointBList.Count == 1)
            {
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
            }
            else if (punchdeviceSettings.PunchHolePointBList.Count == 2)
            {
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[1]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[1]);
            }
            else if (punchdeviceSettings.PunchHolePointBList.Count == 3)
            {
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[0]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[1]);
                punchSettings.PunchHolePointBList.Add(punchdeviceSettings.PunchHolePointBList[2]);
            }
            return punchSettings;
        }

    }
}
