using System;
using System.Collections.Generic;

using WELTAREL.PrinterLib.Customize;
using PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
    /// <summary>
    /// Contains all the limitations that apply to the punch mode on the printer.
    /// </summary>
    public class PunchDeviceLimitation : IPunchDeviceLimitation
    {
        /// <summary>
        /// Null means no weight limit is set, and every weight is then accepted.
        /// </summary>
        private SheetWeightRange sheetWeight;
        private List<PageMediaTypeData> prohibitedMediaTypeList;

        /// <summary>
        /// Constructor for the punch mode limitations class
        /// </summary>
        public PunchDeviceLimitation()
        {
            prohibitedMediaTypeList = new List<PageMediaTypeData>();
        }

        /// <summary>
        /// Check whether the input media weight is supported by punch finisher
        /// </summary>
        /// <param name="sheetWeight">The weight of the sheet media</param>
        /// <returns>true if sheetWeight is valid</returns>
        public bool IsValidSheetWeight(JobMediaWeightData sheetWeight)
        {
            // A weight is valid only when its whole range lies within the limit, for example 60 to
            // 90 passes against a limit of 52 to 105, but 40 to 90 does not.
            if ((this.sheetWeight != null && sheetWeight.WeightRangeMin >= this.sheetWeight.Min && sheetWeight.WeightRangeMax <= this.sheetWeight.Max)
                || this.sheetWeight == null) 
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the input media type is supported by punch finisher
        /// </summary>
        /// <param name="mediaType">The type of the media</param>
        /// <returns>true if mediaType is valid</returns>
        public bool IsValidMediaType(PageMediaTypeData mediaType)
        {
            bool isValid = true;
            // The list can become null through the setter, since the factory passes null for an
            // empty prohibited list; null means no type is prohibited.
            if (prohibitedMediaTypeList != null)
            {
                foreach (PageMediaTypeData inhibit in prohibitedMediaTypeList)
                {
                    // An entry with no media type name prohibits any pre-punched media; an entry
                    // with a name prohibits only media equal to it.
                    if (String.IsNullOrEmpty(inhibit.PageMediaType) && inhibit.IsPrePunched()
                        && mediaType.IsPrePunched() || !String.IsNullOrEmpty(inhibit.PageMediaType) && inhibit.Equals(mediaType))
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Set the limitation of paper weight
        /// </summary>
        /// <param name="sheetWeight">The available weight of mediaSheet</param>
        public void SetSheetWeightLimitation(SheetWeightRange sheetWeight)
        {
            this.sheetWeight = sheetWeight;
        }

        /// <summary>
        /// Set the limitation of media type
        /// </summary>
        /// <param name="prohibitedMediaTypeList">A list the media type that isn't supported by the punch finisher</param>
        public void SetProhibitedMediaTypeLimitation(List<PageMediaTypeData> prohibitedMediaTypeList)
        {
            this.prohibitedMediaTypeList = prohibitedMediaTypeList;
        }
    }
}
