/*
 * Translates print-ticket enum options into the preview document's own setting enums through
 * overloads of ToPreviewDocumentSetting, with the argument's enum type choosing the overload. The
 * methods keep no state and never throw on unknown input. Each has a fallback value, so an option
 * that is not listed quietly gets that fallback and cannot be told apart from it by the result.
 * Only the fold-mode overload takes two inputs, using the feed direction to split the Z-fold case.
 */
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Punch;
using WELTAREL.PreviewDocument.Settings;

using PT = PrintTicketLib.Device.PrintTicketSchema;

namespace WELTAREL.PreviewDocument
{
    //Used for convert  print ticket setting file information to PreviewDocument.Settings
    public static class SettingsDataConvert
    {
        /// <summary>
        /// Portrait and Landscape map across; any other option gives Portrait.
        /// </summary>
        public static OrientationEnum ToPreviewDocumentSetting(PT.PageOrientationDataSchema.EOrientationOption option)
        {
            switch (option)
            {
                case PT.PageOrientationDataSchema.EOrientationOption.Portrait:
                    return OrientationEnum.Portrait;
                case PT.PageOrientationDataSchema.EOrientationOption.Landscape:
                    return OrientationEnum.Landscape;
            }
            return OrientationEnum.Portrait;
        }

        /// <summary>
        /// Each of the three duplex options maps to the result of the same name; anything else
        /// gives OneSided.
        /// </summary>
        public static DuplexTypeEnum ToPreviewDocumentSetting(PT.PageDuplexSchema.EPageDuplexOption option)
        {
            switch (option)
            {
                case PT.PageDuplexSchema.EPageDuplexOption.OneSided:
                    return DuplexTypeEnum.OneSided;
                case PT.PageDuplexSchema.EPageDuplexOption.TwoSidedLongEdge:
                    return DuplexTypeEnum.TwoSidedLongEdge;
                case PT.PageDuplexSchema.EPageDuplexOption.TwoSidedShortEdge:
                    return DuplexTypeEnum.TwoSidedShortEdge;
            }
            return DuplexTypeEnum.OneSided;
        }

        /// <summary>
        /// The fold option alone picks the mode, except for zFold, where the feed direction decides
        /// horizontal or vertical. Unknown fold options give Off.
        /// </summary>
        public static EFoldMode ToPreviewDocumentSetting(PT.JobFoldingSchema.EJobFoldingOption foldOption, PT.JobFeedDirectionSchema.EJobFeedDirectionOption feedDirectionOption)
        {
            switch (foldOption)
            {
                case PT.JobFoldingSchema.EJobFoldingOption.Off:
                    return EFoldMode.Off;
                // Center folds give the two-fold modes and letter folds the three-fold modes,
                // keeping In or Out. The gate-fold, three-fold and four-fold options give the A3
                // modes.
                case PT.JobFoldingSchema.EJobFoldingOption.CenterFoldIn:
                    return EFoldMode.TwoFoldIn;
                case PT.JobFoldingSchema.EJobFoldingOption.CenterFoldOut:
                    return EFoldMode.TwoFoldOut;
                case PT.JobFoldingSchema.EJobFoldingOption.LetterFoldIn:
                    return EFoldMode.ThreeFoldIn;
                case PT.JobFoldingSchema.EJobFoldingOption.LetterFoldOut:
                    return EFoldMode.ThreeFoldOut;
                case PT.JobFoldingSchema.EJobFoldingOption.ZigzagIn:
                    return EFoldMode.ZigzagIn;
                case PT.JobFoldingSchema.EJobFoldingOption.ZigZagOut:
                    return EFoldMode.ZigZagOut;
                case PT.JobFoldingSchema.EJobFoldingOption.twoFoldGatefoldDouble:
                    return EFoldMode.A3GateFoldDouble;
                case PT.JobFoldingSchema.EJobFoldingOption.twoFoldGatefoldSingle:
                    return EFoldMode.A3GateFoldSingle;
                case PT.JobFoldingSchema.EJobFoldingOption.threeFold:
                    return EFoldMode.A3ThreeFolds;
                case PT.JobFoldingSchema.EJobFoldingOption.fourFold:
                    return EFoldMode.A3FourFolds;
                case PT.JobFoldingSchema.EJobFoldingOption.ZFold:
                    // A short-edge feed gives the horizontal Z-fold, Z fold 1. A long-edge feed or any
                    // other value gives the vertical Z-fold, Z fold 2.
                    if (feedDirectionOption == PT.JobFeedDirectionSchema.EJobFeedDirectionOption.SEF)
                    {
                        return EFoldMode.ZFold1;
                    }
                    return EFoldMode.ZFold2;
            }
            return EFoldMode.Off;
        }

        /// <summary>
        /// Each fold type gives the fold unit of the same name. Fold types that are not listed
        /// fall back to None.
        /// </summary>
        public static EFoldModeType ToPreviewDocumentSetting(PT.JobFoldingSchema.EJobFoldingTypeOption foldTypeOption)
        {
            switch (foldTypeOption)
            {
                case PT.JobFoldingSchema.EJobFoldingTypeOption.None:
                    return EFoldModeType.None;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.AllPage:
                    return EFoldModeType.AllPage;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.OnePage:
                    return EFoldModeType.OnePage;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.PageUnit:
                    return EFoldModeType.PageUnit;
            }
            return EFoldModeType.None;
        }

        /// <summary>
        /// None gives Off, and two, three and four holes give the matching hole modes; any other
        /// option also gives Off.
        /// </summary>
        public static EPunchMode ToPreviewDocumentSetting(PT.JobPunchSchema.EJobPunchOption option)
        {
            switch (option)
            {
                case PT.JobPunchSchema.EJobPunchOption.None:
                    return EPunchMode.Off;
                case PT.JobPunchSchema.EJobPunchOption.Num2:
                    return EPunchMode.TwoPunchHoles;
                case PT.JobPunchSchema.EJobPunchOption.Num4:
                    return EPunchMode.FourPunchHoles;
                case PT.JobPunchSchema.EJobPunchOption.Num3:
                    return EPunchMode.ThreePunchHoles;
            }
            return EPunchMode.Off;
        }

        /// <summary>
        /// Ticket colour names do not line up with result names: BlackBlue gives BlackCyan,
        /// BlackGreen gives BlackMagenta, BlackRed gives BlackYellow and brown gives BLACK_CMY. The
        /// ticket's own BlackCyan and BlackMagenta give the highlight variants. Any other option
        /// gives BlackCyan, the same as BlackBlue, so the two cannot be told apart afterwards.
        /// </summary>
        public static ColorTransform ToPreviewDocumentSetting(PT.JobTwoColorSchema.EJobTwoColorColorOption option)
        {
            switch (option)
            {
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.BlackBlue:
                    return ColorTransform.BlackCyan;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.BlackGreen:
                    return ColorTransform.BlackMagenta;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.BlackRed:
                    return ColorTransform.BlackYellow;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.brown:
                    return ColorTransform.BLACK_CMY;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.BlackCyan:
                    return ColorTransform.BLACK_CYAN_HIGHLIGHT_CYAN;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.BlackMagenta:
                    return ColorTransform.BLACK_MAGENTA_HIGHLIGHT_MAGENTA;
                 default:
                    return ColorTransform.BlackCyan;
            }
        }

        /// <summary>
        /// LEF gives long-edge feed; SEF and any other option give short-edge feed.
        /// </summary>
        public static EPaperFeedDirection ToPreviewDocumentSetting(PT.JobFeedDirectionSchema.EJobFeedDirectionOption option)
        {
            switch (option)
            {
                case PT.JobFeedDirectionSchema.EJobFeedDirectionOption.LEF:
                    return EPaperFeedDirection.LongEdgeFeed;
                case PT.JobFeedDirectionSchema.EJobFeedDirectionOption.SEF:
                    return EPaperFeedDirection.ShortEdgeFeed;
                default:
                    return EPaperFeedDirection.ShortEdgeFeed;
            }
        }

        /// <summary>
        /// Only tonerSave gives TonerSave. Off, photo and any other option all give Normal, so
        /// photo is not distinguished from Off here.
        /// </summary>
        public static PrintQualityTransform ToPreviewDocumentSetting(PT.JobTonerSaveSchema.EJobTonerSaveOption option)
        {
            switch (option)
            {
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.Off:
                    return PrintQualityTransform.Normal;
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.tonerSave:
                    return PrintQualityTransform.TonerSave;
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.photo:
                    return PrintQualityTransform.Normal;
            }
            return PrintQualityTransform.Normal;
        }

        /// <summary>
        /// Collated maps to Collated; Uncollated and any other option give Uncollated.
        /// </summary>
        public static SortEnum ToPreviewDocumentSetting(PT.DocumentCollateSchema.EDocumentCollateOption option)
        {
            switch (option)
            {
                case PT.DocumentCollateSchema.EDocumentCollateOption.Uncollated:
                    return SortEnum.Uncollated;
                case PT.DocumentCollateSchema.EDocumentCollateOption.Collated:
                    return SortEnum.Collated;
                default:
                    return SortEnum.Uncollated;
            }
        }
    }
}
