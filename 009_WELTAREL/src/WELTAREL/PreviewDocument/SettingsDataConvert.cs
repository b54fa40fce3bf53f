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
        /// Orientation values other than portrait and landscape fall back to Portrait.
        /// </summary>
        public static OrientationEnum ToPreviewDocumentSetting(PT.PageOrientationDataSchema.EOrientationOption option)
        {
            switch (option)
            {
                case PT.PageOrientationDataSchema.EOrientationOption.portrait:
                    return OrientationEnum.Portrait;
                case PT.PageOrientationDataSchema.EOrientationOption.landscape:
                    return OrientationEnum.Landscape;
            }
            return OrientationEnum.Portrait;
        }

        /// <summary>
        /// A duplex option that is not listed maps to None, so the preview treats it as
        /// single-sided.
        /// </summary>
        public static DuplexTypeEnum ToPreviewDocumentSetting(PT.PageDuplexSchema.EPageDuplexOption option)
        {
            switch (option)
            {
                case PT.PageDuplexSchema.EPageDuplexOption.none:
                    return DuplexTypeEnum.None;
                case PT.PageDuplexSchema.EPageDuplexOption.longEdge:
                    return DuplexTypeEnum.LongEdge;
                case PT.PageDuplexSchema.EPageDuplexOption.shortEdge:
                    return DuplexTypeEnum.ShortEdge;
            }
            return DuplexTypeEnum.None;
        }

        /// <summary>
        /// The fold option alone picks the mode, except for zFold, where the feed direction decides
        /// horizontal or vertical. Unknown fold options give NoFold.
        /// </summary>
        public static EFoldMode ToPreviewDocumentSetting(PT.JobFoldingSchema.EJobFoldingOption foldOption, PT.JobFeedDirectionSchema.EJobFeedDirectionOption feedDirectionOption)
        {
            switch (foldOption)
            {
                case PT.JobFoldingSchema.EJobFoldingOption.none:
                    return EFoldMode.NoFold;
                case PT.JobFoldingSchema.EJobFoldingOption.oneFoldMiddle:
                    return EFoldMode.A4OneFoldInMiddle;
                case PT.JobFoldingSchema.EJobFoldingOption.twoFold:
                    return EFoldMode.A3TwoFolds;
                case PT.JobFoldingSchema.EJobFoldingOption.twoFoldGatefoldDouble:
                    return EFoldMode.A3GateFoldDouble;
                case PT.JobFoldingSchema.EJobFoldingOption.twoFoldGatefoldSingle:
                    return EFoldMode.A3GateFoldSingle;
                case PT.JobFoldingSchema.EJobFoldingOption.threeFold:
                    return EFoldMode.A3ThreeFolds;
                case PT.JobFoldingSchema.EJobFoldingOption.fourFold:
                    return EFoldMode.A3FourFolds;
                case PT.JobFoldingSchema.EJobFoldingOption.zFold:
                    // A short-edge feed gives the horizontal Z-fold. A long-edge feed or any other
                    // value gives the vertical Z-fold.
                    if (feedDirectionOption == PT.JobFeedDirectionSchema.EJobFeedDirectionOption.shortEdge)
                    {
                        return EFoldMode.LetterZFoldHorizontal;
                    }
                    return EFoldMode.LetterZFoldVertical;
            }
            return EFoldMode.NoFold;
        }

        /// <summary>
        /// Fold types that are not listed fall back to MonoFold.
        /// </summary>
        public static EFoldModeType ToPreviewDocumentSetting(PT.JobFoldingSchema.EJobFoldingTypeOption foldTypeOption)
        {
            switch (foldTypeOption)
            {
                case PT.JobFoldingSchema.EJobFoldingTypeOption.monoFold:
                    return EFoldModeType.MonoFold;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.doubleParallelFold:
                    return EFoldModeType.DoubleParallelFold;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.gate:
                    return EFoldModeType.Gate;
                case PT.JobFoldingSchema.EJobFoldingTypeOption.japanFold:
                    return EFoldModeType.JapanFold;
            }
            return EFoldModeType.MonoFold;
        }

        /// <summary>
        /// Each hole pattern maps only to its hole count. None is returned for unknown values.
        /// </summary>
        public static EPunchMode ToPreviewDocumentSetting(PT.JobPunchSchema.EJobPunchOption option)
        {
            switch (option)
            {
                case PT.JobPunchSchema.EJobPunchOption.none:
                    return EPunchMode.None;
                case PT.JobPunchSchema.EJobPunchOption.twoHolesSwedenFinland:
                    return EPunchMode.Two;
                case PT.JobPunchSchema.EJobPunchOption.fourHolesEurope:
                    return EPunchMode.Four;
                case PT.JobPunchSchema.EJobPunchOption.threeHolesNorthAmerica:
                    return EPunchMode.Three;
            }
            return EPunchMode.None;
        }

        /// <summary>
        /// Each two-color choice maps to a black-plus-one-channel transform. The default case also
        /// returns BLACK_CYAN, so an unknown option looks the same as blue.
        /// </summary>
        public static ColorTransform ToPreviewDocumentSetting(PT.JobTwoColorSchema.EJobTwoColorColorOption option)
        {
            switch (option)
            {
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.blue:
                    return ColorTransform.BLACK_CYAN;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.green:
                    return ColorTransform.BLACK_MAGENTA;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.red:
                    return ColorTransform.BLACK_YELLOW;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.brown:
                    return ColorTransform.BLACK_CMY;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.highlightCyan:
                    return ColorTransform.BLACK_CYAN_HIGHLIGHT_CYAN;
                case PT.JobTwoColorSchema.EJobTwoColorColorOption.highlightMagenta:
                    return ColorTransform.BLACK_MAGENTA_HIGHLIGHT_MAGENTA;
                 default:
                    return ColorTransform.BLACK_CYAN;
            }
        }

        /// <summary>
        /// Both the default and shortEdge give ShortEdgeFeed, so only longEdge yields a long-edge
        /// feed.
        /// </summary>
        public static EPaperFeedDirection ToPreviewDocumentSetting(PT.JobFeedDirectionSchema.EJobFeedDirectionOption option)
        {
            switch (option)
            {
                case PT.JobFeedDirectionSchema.EJobFeedDirectionOption.longEdge:
                    return EPaperFeedDirection.LongEdgeFeed;
                case PT.JobFeedDirectionSchema.EJobFeedDirectionOption.shortEdge:
                    return EPaperFeedDirection.ShortEdgeFeed;
                default:
                    return EPaperFeedDirection.ShortEdgeFeed;
            }
        }

        /// <summary>
        /// Photo has no preview transform of its own and renders as Normal, the same as none.
        /// </summary>
        public static PrintQualityTransform ToPreviewDocumentSetting(PT.JobTonerSaveSchema.EJobTonerSaveOption option)
        {
            switch (option)
            {
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.none:
                    return PrintQualityTransform.Normal;
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.tonerSave:
                    return PrintQualityTransform.TonerSave;
                case PT.JobTonerSaveSchema.EJobTonerSaveOption.photo:
                    return PrintQualityTransform.Normal;
            }
            return PrintQualityTransform.Normal;
        }

        /// <summary>
        /// Any value other than collated is previewed as Uncollated.
        /// </summary>
        public static SortEnum ToPreviewDocumentSetting(PT.DocumentCollateSchema.EDocumentCollateOption option)
        {
            switch (option)
            {
                case PT.DocumentCollateSchema.EDocumentCollateOption.uncollated:
                    return SortEnum.Uncollated;
                case PT.DocumentCollateSchema.EDocumentCollateOption.collated:
                    return SortEnum.Collated;
                default:
                    return SortEnum.Uncollated;
            }
        }
    }
}
