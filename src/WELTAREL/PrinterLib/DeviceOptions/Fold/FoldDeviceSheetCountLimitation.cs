using System;
using System.Collections.Generic;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Fold
{
    /// <summary>
    /// Maps paper media types to the most sheets that can be folded. A type that was never added
    /// gets the default limit.
    /// </summary>
    public class FoldDeviceSheetCountLimitation
    {
        private Dictionary<PageMediaTypeData, ulong> SheetCountPerMediaType = null;
        private ulong DefaultLimit = 0;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public FoldDeviceSheetCountLimitation()
        {
            // The default constructor leaves the default limit at 0.
            this.DefaultLimit = 0;
            this.SheetCountPerMediaType = new Dictionary<PageMediaTypeData, ulong>();
        }

        /// <summary>
        /// Value constructor.
        /// </summary>
        /// <param name="defaultSheetCountLimit"></param>
        public FoldDeviceSheetCountLimitation(ulong defaultSheetCountLimit)
        {
            this.DefaultLimit = defaultSheetCountLimit;
            this.SheetCountPerMediaType = new Dictionary<PageMediaTypeData, ulong>();
        }

        /// <summary>
        /// Adds media type and the corresponding sheet count limit.
        /// </summary>
        /// <param name="mediaType"></param>
        /// <param name="sheetCountLimit"></param>
        public void AddSheetCountLimit(PageMediaTypeData mediaType, ulong sheetCountLimit)
        {
            // Adding a type that is already present replaces its earlier limit.
            this.SheetCountPerMediaType[mediaType] = sheetCountLimit;
        }

        /// <summary>
        /// Gets the sheet count limit coresponding to the given media type.
        /// </summary>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        public ulong GetSheetCountLimit(PageMediaTypeData mediaType)
        {
            ulong sheetCount = this.DefaultLimit;

            // Query limit
            foreach (KeyValuePair<PageMediaTypeData, ulong> m in this.SheetCountPerMediaType)
            {
                // Matching uses PageMediaTypeData.Equals on each key in turn, and the first equal
                // key wins.
                if (m.Key.Equals(mediaType))
                {
                    sheetCount = m.Value;
                    break;
                }
            }

            return sheetCount;
        }
    }
}
