/*
 * Builds a finisher's punch capabilities from the device's punch definitions once, when the
 * factory is constructed, and keeps the result for later reads. The constructor passes the
 * definitions and the device utility to CreateDefaultPunchInfo. It reads the first definition and,
 * for each enabled two-, three- or four-hole mode, builds hole settings with values resolved
 * through the definition's formulas and a map of allowed paper sizes. It also adds optional media
 * type limits. Paper sizes and types appear as name strings in the definition; the device utility
 * resolves them before they become print ticket data. GetPunchInfo only returns the stored result.
 */
using System;
using System.Collections.Generic;

using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrinterLib.Customize;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.PrinterLib.DeviceOptions.Punch
{
    /// <summary>
    /// This factory class acquires punch information and constructs <c>PrinterDevicePunchInfo</c> object.
    /// </summary>
    public class PrinterDevicePunchInfoFactory
    {
        /// <summary>
        /// Set once by the constructor and never replaced, so every GetPunchInfo call returns the
        /// same object.
        /// </summary>
        private IPrinterDevicePunchInfo importantPunchInfo;

        /// <summary>
        /// Construct an instance of <c>PrinterDevicePunchInfo</c>.
        /// </summary>
        public PrinterDevicePunchInfoFactory(IPrinterDeviceUtility printerDeviceUtility)
        {
            // The device utility is read here only, so later changes to its punch settings are not
            // picked up unless a new factory is built.
            importantPunchInfo = this.CreateDefaultPunchInfo(printerDeviceUtility.GetPunchSettings(), printerDeviceUtility);
        }

        /// <summary>
        /// Create an instance of <c>PrinterDevicePunchInfo</c>.
        /// </summary>
        /// <returns>constructed <c>PrinterDevicePunchInfo</c> object</returns>
        public IPrinterDevicePunchInfo GetPunchInfo()
        {
            // Nothing is rebuilt here; this is the object built in the constructor.
            return importantPunchInfo;
        }

        /// <summary>
        /// A null or empty definitions array yields a punch info that holds only the finisher name,
        /// with no modes, paper sizes or limits.
        /// </summary>
        private IPrinterDevicePunchInfo CreateDefaultPunchInfo(PunchDefinition[] punchSettings, IPrinterDeviceUtility printerDeviceUtility)
        {
            PrinterDevicePunchInfo imptantPunchInfoInt = new PrinterDevicePunchInfo(printerDeviceUtility.GetFinisherName());

            if (punchSettings != null
                && punchSettings.Length > 0)
            {
                // Only the first definition is read; any further entries in the array are ignored.
                PunchDefinition punchDefObj = punchSettings[0];

                Dictionary<EPunchMode, PunchDeviceSettings> punchSettingsMapInt = this.CreatePunchSettings(punchDefObj);
                // Keys follow the same mode flags as the settings map, except that a flagged mode
                // with a null allowed-size array is left out here.
                Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> punchAllowedPaperSizeListInt = this.CreateAllowedPaperSizeList(punchDefObj, printerDeviceUtility);

                // If the definition in PRT is ill-formed, do not punch
                if (punchSettingsMapInt.Count > 0)
                {
                    // Add punch position
                    imptantPunchInfoInt.AddPunchSettings(punchSettingsMapInt);

                    // Add punch media size
                    imptantPunchInfoInt.AddPunchAllowedPaperSizeList(punchAllowedPaperSizeListInt);
                }

                // Add punch limit
                if (punchDefObj.PunchLimitationsSpecified == true)
                {
                    // Added even when the settings map is empty, so a punch info can carry limits
                    // without any punch settings.
                    imptantPunchInfoInt.AddPunchLimitation(this.CreatePunchLimitation(
                        punchDefObj.PunchLimitations, printerDeviceUtility));
                }
            }

            return imptantPunchInfoInt;
        }

        /// <summary>
        /// Stores one named quantity of a punch definition into devSettings. Fresh position and
        /// size objects per call keep entries from sharing state. A name that matches no case is
        /// ignored. The tolerance is copied only when it is flagged as specified; otherwise the
        /// margin keeps its default.
        /// </summary>
        private void SetPunchSetting(ref PunchDeviceSettings punchDevInfo, Quantity quantity)
        {
            PunchHolePosition holePos = new PunchHolePosition();
            PunchHoleSize holeSize = new PunchHoleSize();

            switch (quantity.Name)
            {
                case ConstNames.Diameter:
                    // Kept as an expression; PunchModeSettings.GetPunchSettings evaluates it into
                    // Diameter later, as it does for the positions.
                    holeSize.DiameterExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holeSize.DiameterErrorMargin = quantity.Tolerance;
                    }

                    punchDevInfo.PunchHoleSize = holeSize;
                    break;
                case ConstNames.A:
                    holePos.PositionExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holePos.PositionErrorMargin = quantity.Tolerance;
                    }

                    punchDevInfo.PunchHolePositionA = holePos;
                    break;
                case ConstNames.B:
                    holePos.PositionExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holePos.PositionErrorMargin = quantity.Tolerance;
                    }

                    // A plain B replaces the whole list with a new one holding only itself, so any
                    // B1 or B2 seen earlier in the same definition is dropped.
                    punchDevInfo.PunchHolePointBList = new List<PunchHolePosition>();
                    punchDevInfo.PunchHolePointBList.Add(holePos);
                    break;
                case ConstNames.B1:
                    if (punchDevInfo.PunchHolePointBList == null)
                    {
                        punchDevInfo.PunchHolePointBList = new List<PunchHolePosition>();
                    }

                    holePos.PositionExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holePos.PositionErrorMargin = quantity.Tolerance;
                    }

                    // B1 always goes first. Example: the order B2, B1 gives [B2] and then [B1,
                    // B2]; the order B1, B2 gives [B1] and then [B1, B2].
                    punchDevInfo.PunchHolePointBList.Insert(0, holePos);
                    break;
                case ConstNames.B2:
                    if (punchDevInfo.PunchHolePointBList == null)
                    {
                        punchDevInfo.PunchHolePointBList = new List<PunchHolePosition>();
                    }

                    holePos.PositionExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holePos.PositionErrorMargin = quantity.Tolerance;
                    }

                    // B2 goes at index 1, or at the end when the list is still empty, so B1 added
                    // later still ends up first.
                    punchDevInfo.PunchHolePointBList.Insert(Math.Min(1, punchDevInfo.PunchHolePointBList.Count), holePos);
                    break;
                case ConstNames.C:
                    holePos.PositionExpression = quantity.Value;
                    if (quantity.ToleranceSpecified == true)
                    {
                        holePos.PositionErrorMargin = quantity.Tolerance;
                    }

                    // A later C overwrites an earlier one, as A and Diameter do for their own
                    // fields.
                    punchDevInfo.PunchHolePositionC = holePos;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a quantity whose Value is replaced by the value of the first formula whose id
        /// equals it exactly. With no formulas or no match, the original value is kept. Example:
        /// Value "F1" with formulas {F1 → "20"} gives "20". There is a single pass, so a formula
        /// value that is itself another id is not resolved further.
        /// </summary>
        private Quantity ConvertQuantityValue(Quantity quantity, Formulas formulas)
        {
            // Value is changed on this new Quantity, not on the object held by the definition.
            Quantity resultQuantity = new Quantity(quantity);

            if (formulas != null)
            {
                foreach (FormulasFormula formula in formulas.Formula)
                {
                    if (resultQuantity.Value == formula.id)
                    {
                        resultQuantity.Value = formula.value;
                        break;
                    }
                }
            }

            return resultQuantity;
        }

        /// <summary>
        /// Builds one settings object per mode whose Specified flag is set, keyed by mode. A
        /// definition with no flagged mode gives an empty map, which the caller treats as
        /// ill-formed. Quantities are applied in document order, so later ones overwrite earlier
        /// ones for A, C, Diameter and plain B.
        /// </summary>
        private Dictionary<EPunchMode, PunchDeviceSettings> CreatePunchSettings(PunchDefinition punchDefObj)
        {
            Dictionary<EPunchMode, PunchDeviceSettings> punchSettingsMap = new Dictionary<EPunchMode, PunchDeviceSettings>();

            // Two port punch
            if (punchDefObj.TwoHolePunchSpecified == true)
            {
                PunchDeviceSettings devSettings = new PunchDeviceSettings();
                TwoHolePunch twoHolePunchObj = punchDefObj.TwoHolePunch;
                foreach (Quantity quantity in twoHolePunchObj.TwoHolePunchDefinition)
                {
                    // Formulas are resolved before SetPunchSetting, so the stored expressions are
                    // the substituted ones.
                    Quantity valueConvertedQuantity = this.ConvertQuantityValue(quantity, punchDefObj.Formulas);

                    SetPunchSetting(ref devSettings, valueConvertedQuantity);
                }

                punchSettingsMap.Add(EPunchMode.TwoPunchHoles, devSettings);
            }

            // Three port punch
            if (punchDefObj.ThreeHolePunchSpecified == true)
            {
                PunchDeviceSettings devSettings = new PunchDeviceSettings();
                ThreeHolePunch threeHolePunchObj = punchDefObj.ThreeHolePunch;
                foreach (Quantity quantity in threeHolePunchObj.ThreeHolePunchDefinition)
                {
                    Quantity valueConvertedQuantity = this.ConvertQuantityValue(quantity, punchDefObj.Formulas);

                    SetPunchSetting(ref devSettings, valueConvertedQuantity);
                }

                punchSettingsMap.Add(EPunchMode.ThreePunchHoles, devSettings);
            }

            // Four port punch
            if (punchDefObj.FourHolePunchSpecified == true)
            {
                PunchDeviceSettings devSettings = new PunchDeviceSettings();
                FourHolePunch fourHolePunchObj = punchDefObj.FourHolePunch;
                foreach (Quantity quantity in fourHolePunchObj.FourHolePunchDefinition)
                {
                    Quantity valueConvertedQuantity = this.ConvertQuantityValue(quantity, punchDefObj.Formulas);
                    SetPunchSetting(ref devSettings, valueConvertedQuantity);
                }

                punchSettingsMap.Add(EPunchMode.FourPunchHoles, devSettings);
            }

            return punchSettingsMap;
        }

        /// <summary>
        /// Both gives long edge then short edge, LEF or SEF gives one entry, and any other value
        /// gives an empty list.
        /// </summary>
        private List<EPaperFeedDirection> CreateMediaSheetFeedDirection(AllowedPaperSize allowedPaperSize)
        {
            List<EPaperFeedDirection> mediaSheetFeedDirection = new List<EPaperFeedDirection>();

            if (allowedPaperSize.FeedDirection == SupportedFeedDirection.Both)
            {
                mediaSheetFeedDirection.Add(EPaperFeedDirection.LongEdgeFeed);
                mediaSheetFeedDirection.Add(EPaperFeedDirection.ShortEdgeFeed);
            }
            else if (allowedPaperSize.FeedDirection == SupportedFeedDirection.LEF)
            {
                mediaSheetFeedDirection.Add(EPaperFeedDirection.LongEdgeFeed);
            }
            else if (allowedPaperSize.FeedDirection == SupportedFeedDirection.SEF)
            {
                mediaSheetFeedDirection.Add(EPaperFeedDirection.ShortEdgeFeed);
            }

            return mediaSheetFeedDirection;
        }

        /// <summary>
        /// For each flagged mode with a non-null allowed-size array, maps every paper size to its
        /// feed directions. Each size is resolved by name through the device utility and wrapped as
        /// a portrait MediaSizeSetting. Dictionary.Add throws ArgumentException if two entries
        /// produce keys that MediaSizeSetting considers equal.
        /// </summary>
        private Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> CreateAllowedPaperSizeList(PunchDefinition punchDefObj, IPrinterDeviceUtility printerDeviceUtility)
        {
            Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> punchAllowedPaperSizeListMap = new Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>>();

            // Two port punch
            if (punchDefObj.TwoHolePunchSpecified == true)
            {
                Dictionary<MediaSizeSetting, List<EPaperFeedDirection>> allowedPaperSizeList = new Dictionary<MediaSizeSetting,List<EPaperFeedDirection>>();
                TwoHolePunch twoHolePunchObj = punchDefObj.TwoHolePunch;
                if (twoHolePunchObj.TwoHoleAllowedPaperSizes != null)
                {
                    TwoHolePunch twoHolePunch = punchDefObj.TwoHolePunch;
                    foreach (AllowedPaperSize allowedPaperSize in twoHolePunch.TwoHoleAllowedPaperSizes)
                    {
                        List<EPaperFeedDirection> mediaSheetFeedDirection = new List<EPaperFeedDirection>();
                        mediaSheetFeedDirection = CreateMediaSheetFeedDirection(allowedPaperSize);

                        // Orientation is fixed to portrait for every allowed size, whatever feed
                        // directions it supports.
                        MediaSizeSetting mediaSize = new MediaSizeSetting(CreatePageMediaSizeData(printerDeviceUtility.GetPaperSize(allowedPaperSize.PaperSize)), OrientationEnum.Portrait);
                        allowedPaperSizeList.Add(mediaSize, mediaSheetFeedDirection);
                    }

                    punchAllowedPaperSizeListMap.Add(EPunchMode.TwoPunchHoles, allowedPaperSizeList);
                }
            }

            // Three port punch
            if (punchDefObj.ThreeHolePunchSpecified == true)
            {
                Dictionary<MediaSizeSetting, List<EPaperFeedDirection>> allowedPaperSizeList = new Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>();
                ThreeHolePunch threeHolePunchObj = punchDefObj.ThreeHolePunch;
                if (threeHolePunchObj.ThreeHoleAllowedPaperSizes != null)
                {
                    ThreeHolePunch threeHolePunch = punchDefObj.ThreeHolePunch;
                    foreach (AllowedPaperSize allowedPaperSize in threeHolePunch.ThreeHoleAllowedPaperSizes)
                    {
                        List<EPaperFeedDirection> mediaSheetFeedDirection = new List<EPaperFeedDirection>();
                        mediaSheetFeedDirection = CreateMediaSheetFeedDirection(allowedPaperSize);

                        MediaSizeSetting mediaSize = new MediaSizeSetting(CreatePageMediaSizeData(printerDeviceUtility.GetPaperSize(allowedPaperSize.PaperSize)), OrientationEnum.Portrait);
                        allowedPaperSizeList.Add(mediaSize, mediaSheetFeedDirection);
                    }

                    punchAllowedPaperSizeListMap.Add(EPunchMode.ThreePunchHoles, allowedPaperSizeList);
                }
            }

            // Four port punch
            if (punchDefObj.FourHolePunchSpecified == true)
            {
                Dictionary<MediaSizeSetting, List<EPaperFeedDirection>> allowedPaperSizeList = new Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>();
                FourHolePunch fourHolePunchObj = punchDefObj.FourHolePunch;
                if (fourHolePunchObj.FourHoleAllowedPaperSizes != null)
                {
                    FourHolePunch foutHolePunch = punchDefObj.FourHolePunch;
                    foreach (AllowedPaperSize allowedPaperSize in foutHolePunch.FourHoleAllowedPaperSizes)
                    {
                        List<EPaperFeedDirection> mediaSheetFeedDirection = new List<EPaperFeedDirection>();
                        mediaSheetFeedDirection = CreateMediaSheetFeedDirection(allowedPaperSize);

                        MediaSizeSetting mediaSize = new MediaSizeSetting(CreatePageMediaSizeData(printerDeviceUtility.GetPaperSize(allowedPaperSize.PaperSize)), OrientationEnum.Portrait);
                        allowedPaperSizeList.Add(mediaSize, mediaSheetFeedDirection);
                    }

                    punchAllowedPaperSizeListMap.Add(EPunchMode.FourPunchHoles, allowedPaperSizeList);
                }
            }

            return punchAllowedPaperSizeListMap;
        }

        /// <summary>
        /// Sets only prohibited media types. No sheet weight range is set, so
        /// PunchDeviceLimitation.IsValidSheetWeight accepts any weight. With no paper type
        /// limitations, the limitation keeps the empty list from its constructor and accepts every
        /// media type.
        /// </summary>
        private IPunchDeviceLimitation CreatePunchLimitation(PunchLimitations punchLimitations, IPrinterDeviceUtility printerDeviceUtility)
        {
            PunchDeviceLimitation punchLimit = new PunchDeviceLimitation();

            if (punchLimitations.PaperTypeLimitations != null)
            {
                punchLimit.SetProhibitedMediaTypeLimitation(CreatePageMediaTypeDataList(punchLimitations.PaperTypeLimitations, printerDeviceUtility));
            }
            return punchLimit;
        }

        /// <summary>
        /// Convert string array to list of PageMediaTypeData
        /// </summary>
        private List<global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData> CreatePageMediaTypeDataList(string[] prohibited, IPrinterDeviceUtility printerDeviceUtility)
        {
            // An empty array returns null rather than an empty list; IsValidMediaType skips its
            // loop on null, so every media type passes.
            if (prohibited.Length > 0)
            {
                List<global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData> result = new List<global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData>();

                foreach (string str in prohibited)
                {
                    // Each name is resolved through the device utility into one entry, in input
                    // order, with duplicates kept.
                    result.Add(this.CreatePageMediaTypeData(printerDeviceUtility.GetPaperType(str)));
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Convert PaperType to PageMediaTypeData
        /// </summary>
        private global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData CreatePageMediaTypeData(PaperType paperType)
        {
            // Only the type name and namespace are carried over from the PaperType.
            global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData result = 
                new global::PrintTicketLib.Device.PrintSettingsData.PageMediaTypeData()
                {
                    PageMediaType = paperType.PaperTypeName,
                    Namespace = paperType.Namespace
                };

            return result;
        }

        /// <summary>
        /// Same two-field copy as CreatePageMediaTypeData, applied to a resolved paper size.
        /// </summary>
        private global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData CreatePageMediaSizeData(PaperSize paperSize)
        {
            global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData result =
                new global::PrintTicketLib.Device.PrintSettingsData.PageMediaSizeData()
                {
                    PageMediaSize = paperSize.PaperSizeName,
                    Namespace = paperSize.Namespace
                };

            return result;
        }
    }
}
