/*
 * Validates sheets against the mounted finisher's fold capabilities before folding. FoldOperator3
 * reads the job's fold, feed direction and finish settings and the device fold info on the first
 * sheet it sees. Each sheet then passes through GetProcessedDocumentSheet, and any sheet it
 * returns is sent to the consumer. CheckIfValidForFoldProcess is reached through
 * FoldDocumentSheet. It throws a FoldException at the first failed check, so the sheet counter is
 * only advanced for sheets that pass. BasicFoldOperator2 repeats the same checks but keeps no
 * running sheet count.
 */
using System;
using System.Collections.Generic;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.XpsDocument;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrinterLib.DeviceOptions;


using WELTAREL.PrinterLib;

namespace FoldProcessing
{
    /// <summary>
    /// Fold operator, which checks the fold settings including the sheet count limit.
    /// </summary>
    internal partial class FoldOperator3 : FoldProcessorBase
    {
        private bool hasSheetLimit;
        /// <summary>
        /// Smallest positive sheet count limit reported by the device limitation so far. Zero means
        /// no limit has been taken yet.
        /// </summary>
        private ulong sheetCountLimit;
        private FoldLimitSetting foldLimit;
        private MediaSizeSetting mediaSize;
        /// <summary>
        /// Makes initialization happen on the first sheet only, because the fold settings live on
        /// the fixed document sequence and are read once per document.
        /// </summary>
        private bool isFirstSheet = true;

        /// <summary>
        /// Constructur
        /// </summary>
        /// <param name="consumer"></param>
        /// <param name="xpsDocumentModel"></param>
        /// <param name="printerDeviceInfo"></param>
        /// <param name="printerDeviceWarnings"></param>
        public FoldOperator3(
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings
            )
            : base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
        {
            foldLimit = new FoldLimitSetting(false);
        }
        #region PrinterDeviceOperator implementation

        /// <summary>
        /// Nothing to finalize.
        /// </summary>
        public override void FinalizeDocument()
        {
        }

        /// <summary>
        /// Initializes the document with the first sheet and forwards each processed sheet.
        /// </summary>
        /// <param name="documentSheet">current document sheet</param>
        public override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            if (isFirstSheet)
            {
                // Must run first: it sets foldingData, feedDirectionData and foldInfo, which every
                // later fold check reads. foldInfo stays null when the job has no folding data or
                // folding is Off.
                InitializeDocument();
                InitializeFoldSettings(documentSheet);
                isFirstSheet = false;
            }

            bool exceptionOccured;
            IWritablePreviewDocumentSheet processedSheet = GetProcessedDocumentSheet(documentSheet, out exceptionOccured);
            // A null result sends nothing for this sheet.
            if (processedSheet != null)
            {
                documentConsumer.SendDocumentSheet(processedSheet);
            }
        }

        /// <summary>
        /// check fold download limitation.
        /// </summary>
        protected override void CheckIfValidForFoldProcess(
            EFoldMode foldMode,
            EFoldModeType foldModeType,
            EPrintMode printMode,
            PageMediaTypeData mediaType,
            JobMediaWeightData mediaWeight,
            MediaSizeSetting sheetMediaSize,
            BindingPositionEnum bindingPos,
            EPaperFeedDirection paperFeedEdge)
        {
            // The checks run in a fixed order, and the first one that fails throws, so a sheet
            // with several problems reports only the earliest.
            ulong limitationSheetCount = 0;
            //check mounted finisher
            if( foldInfo == null )
            {
                // foldInfo is null when no fold device was found, or when folding was off or
                // absent at initialization.
                throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable,"");
            }
            //check if fold mode is supported
            if ( !foldInfo.IsValidFoldMode( foldMode ) )
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported , null);
            }
            //check document mediasize
            if ( !this.IsPageSizeValid(sheetMediaSize))
            {
                // A bad page size is only an error for folding all pages or page units together or
                // for multi-page folding; single-page folding skips this check.
                if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldingData.JobFoldingPages > 1)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
                }
            }
            // The device's own media size check applies in every fold mode type, including
            // single-page folding. It uses foldFlag, which was set when the fold info was looked
            // up.
            if ( foldInfo.IsValidMediaSize( foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag) == false )
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize , null);
            }

            //check type and weight if media type selected
            IFoldDeviceLimitation foldLimitation = foldInfo.GetFoldLimitation(foldMode);
            // Without a device limitation for this mode, the media type, weight and sheet count
            // checks are all skipped.
            if ( foldLimitation != null )
            {
                //check media type
                if( foldLimitation.IsValidMediaType(mediaType,printMode) == false )
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType , null);
                }
                //check weight
                if( foldLimitation.IsValidSheetWeight(mediaWeight,printMode) == false )
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight , null);
                }
                //check sheet count limit
                limitationSheetCount = foldLimitation.GetSheetCountLimit(mediaType, default(EPrintMode));
                // A limit of zero for this media type is reported as an invalid media type rather
                // than as a count problem.
                if (limitationSheetCount == 0)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }
                // Keeps the tightest limit over all sheets. For example, limits of 50, then 30,
                // then 40 leave sheetCountLimit at 30.
                if (sheetCountLimit == 0 || limitationSheetCount < sheetCountLimit)
                {
                    sheetCountLimit = limitationSheetCount;
                }
                // sheetsProcessed is only incremented in FoldDocumentSheet after this check
                // passes, so it counts earlier sheets. With a limit of 30, sheets with counts 0 to
                // 29 pass, and the next sheet throws with "30" as the message text.
                if (sheetsProcessed >= sheetCountLimit)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.MaxSheetCountExceeded, sheetCountLimit.ToString());
                }
            }
        }

        /// <summary>
        /// Fold Type Map
        /// </summary>
        /// <param name="foldMode">Folding Mode</param>
        /// <returns>fold type map for corresponding fold mode</returns>
        protected override System.Collections.Generic.List<WELTAREL.PreviewDocument.Settings.FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            // The print ticket to fold type mapping is shared, so both operators get the same map
            // from BasicFoldMaps.
            return BasicFoldMaps.GetFoldTypeMap(foldMode);
        }
        #endregion
    }

    /// <summary>
    /// Fold operator, which checks the fold settings without a sheet count limit.
    /// </summary>
    internal class BasicFoldOperator2 : FoldOperator3
    {
        /// <summary>
        /// Constructur
        /// </summary>
        /// <param name="consumer"></param>
        /// <param name="xpsDocumentModel"></param>
        /// <param name="printerDeviceInfo"></param>
        /// <param name="printerDeviceWarnings"></param>
        public BasicFoldOperator2(
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings
            )
            : base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
        {
        }

        /// <summary>
        /// check fold download limitation.
        /// </summary>
        protected override void CheckIfValidForFoldProcess(
            EFoldMode foldMode,
            EFoldModeType foldModeType,
            EPrintMode printMode,
            PageMediaTypeData mediaType,
            JobMediaWeightData mediaWeight,
            MediaSizeSetting sheetMediaSize,
            BindingPositionEnum bindingPos,
            EPaperFeedDirection paperFeedEdge)
        {
            // Same order of checks as FoldOperator3. The difference is that the limit read here is
            // never stored or compared with sheetsProcessed.
            ulong sheetLimit = 0;
            if (foldInfo == null)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");
            }
            if (!foldInfo.IsValidFoldMode(foldMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);
            }
            // Single-page folding skips the general page size check. The device media size check
            // below still applies.
            bool multiPageOrManual = foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldingData.JobFoldingPages > 1;
            if (!IsPageSizeValid(sheetMediaSize) && multiPageOrManual)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
            }
            if (!foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
            }

            IFoldDeviceLimitation limitation = foldInfo.GetFoldLimitation(foldMode);
            if (limitation == null)
            {
                // No limitation for this mode means the sheet is accepted once the size checks
                // have passed.
                return;
            }
            if (!limitation.IsValidMediaType(mediaType, printMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
            }
            if (!limitation.IsValidSheetWeight(mediaWeight, printMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
            }
            sheetLimit = limitation.GetSheetCountLimit(mediaType, default(EPrintMode));
            // The limit only decides whether this media type can be folded at all. Any positive
            // value is accepted, however many sheets came before.
            if (sheetLimit == 0)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
            }
        }
    }

}
