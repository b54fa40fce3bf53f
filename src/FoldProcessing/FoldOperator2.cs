using System.Collections.Generic;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.XpsDocument;
using SettingsData = PrintTicketLib.Device.PrintSettingsData;

namespace FoldProcessing
{
    /// <summary>
    /// FoldOperator2 is used to simulate the Generic Print Job Fold and does the folding process.
    /// </summary>
    internal partial class FoldOperator2 : FoldProcessorBase
    {
        /// <summary>
        /// This class never reads or writes this field.
        /// </summary>
        private bool isProcessingFold;

        /// <summary>
        /// Smallest limit sheet count in the job
        /// </summary>
        private ulong minSheetCountLimit;

        /// <summary>
        /// Whether FoldLimitSetting has been already added to the job.
        /// </summary>
        private FoldLimitSetting foldLimitSetting;

        /// <summary>
        /// Whether MediaSizeSetting for SimulatorPipeline has been already added to the job.
        /// </summary>
        private MediaSizeSetting foldMediaSetting;

        /// <summary>
        /// Whether the module is the first time to be processed
        /// </summary>
        private bool isFirstPart = true;

        public FoldOperator2(IDeviceDocumentConsumer consumer,
                            IXpsDocumentModel xpsDocumentModel,
                            IPrinterDeviceInfo printerDeviceInfo,
                            IPrinterDevicePipelineWarnings printerDeviceWarnings)
            : base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
        {
            // One fold limit for the whole operator, not per section.
            foldLimitSetting = new FoldLimitSetting(false);
        }       

        /// <summary>
        /// Finalize the processing of the document.
        /// Do not finalize, to have MediaSimulator settings for future processing.
        /// </summary>
        public override void FinalizeDocument()
        {
        }

        /// <summary>
        /// Processing one document part.
        /// </summary>
        /// <param name="documentSheet">IWritablePreviewDocumentSheet type document part to be processed</param>
        public override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // Job data and the simulator media size are set once, from the first sheet.
            if (isFirstPart)
            {
                InitializeDocument();
                AddMediaSizeSettingForSimulator(documentSheet);
                isFirstPart = false;
            }
            bool isSettingsAdded;
            IWritablePreviewDocumentSheet modifiedDocSheet = GetProcessedDocumentSheet(documentSheet, out isSettingsAdded);
        
            // A null from GetProcessedDocumentSheet means the sheet is not sent on from here.
            if (modifiedDocSheet != null)
            {
                base.documentConsumer.SendDocumentSheet(modifiedDocSheet);
            }
        }

        protected override List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            return ExtendedFoldMaps.GetFoldTypeMap(foldMode);
        }

        /// <summary>
        /// Helper function to check whether all conditions are matched for fold mode
        /// </summary>
        /// <param name="foldMode">Fold Mode to validate</param>
        /// <param name="foldModeType">Fold Mode type of the fold Mode ( Plane/Saddle/Bind)</param>
        /// <param name="printMode">Print mode (Simplex/Duplex)</param>
        /// <param name="mediaType">Media type</param>
        /// <param name="mediaWeight">Media Weight</param>
        /// <param name="sheetMediaSize">Media Size of the Sheet.</param>
        /// <param name="bindingPos">Binding position of the job</param>
        /// <param name="paperFeedEdge">Paper feed edge i.e. LEF/SEF</param>
        protected override void CheckIfValidForFoldProcess(EFoldMode foldMode,
                                                            EFoldModeType foldModeType,
                                                            EPrintMode printMode,
                                                            SettingsData.PageMediaTypeData mediaType,
                                                            SettingsData.JobMediaWeightData mediaWeight,
                                                            MediaSizeSetting sheetMediaSize,
                                                            BindingPositionEnum bindingPos,
                                                            EPaperFeedDirection paperFeedEdge)
        {
            // Checks run in order and the first failure sets the warning, so changing the order
            // changes which warning is shown.
            ulong actSheetCntLimit = 0;
            if (foldInfo == null)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");
            }

            if (!foldInfo.IsValidFoldMode(foldMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);
            }

            // Non-standard sizes can only take a plain fold of a single page; folding all pages or
            // page units together, or more than one page, is refused.
            if (!IsStandardMedia(sheetMediaSize))
            {
                if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldingData.JobFoldingPages > 1)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
                }
            }

            if (!foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
            }

            IFoldDeviceLimitation foldDeviceLimitation = foldInfo.GetFoldLimitation(foldMode);
            if (foldDeviceLimitation != null)
            {
                if (!foldDeviceLimitation.IsValidMediaType(mediaType, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }

                if (!foldDeviceLimitation.IsValidSheetWeight(mediaWeight, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
                }

                // The count limit is always looked up for the Normal mode, whatever the print mode.
                actSheetCntLimit = foldDeviceLimitation.GetSheetCountLimit(mediaType, EPrintMode.Normal);
                // A limit of zero means the device cannot fold this media type, so it is reported
                // as an invalid type.
                if (actSheetCntLimit == 0)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }

                // Keeps the smallest limit seen across the job, so one restrictive media type
                // lowers the cap for every later sheet.
                if (minSheetCountLimit == 0 || actSheetCntLimit < minSheetCountLimit)
                {
                    minSheetCountLimit = actSheetCntLimit;
                }

                // Example: limits of 50 and then 30 give a cap of 30, so the 31st sheet processed
                // is refused.
                if (sheetsProcessed >= minSheetCountLimit)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.MaxSheetCountExceeded, minSheetCountLimit.ToString());
                }
            }
        }
    }
}
