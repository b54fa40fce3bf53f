/*
 * Adds fold finishing to FoldProcessorBase. Each incoming sheet goes through
 * GetProcessedDocumentSheet, and its result, if any, is forwarded; the first sheet also triggers
 * document initialization. CheckIfValidForFoldProcess throws a FoldException naming the first fold
 * limit that fails, checking finisher, fold mode, media size, type, weight and sheet count in that
 * order. For page-unit folding, FinalizeDocument groups the sheets held in m_documentSheetList and
 * processes them twice. It then forwards one of the two result lists, depending on whether any
 * sheet reported an operation.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.XpsDocument;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrintPreview.Localization;

namespace FoldProcessing
{
    internal partial class FoldingDocumentPipeline : FoldProcessorBase
    {
        private bool m_mediaSizeChecked;
        /// <summary>
        /// Cleared after the first sheet so that document-level setup runs only once.
        /// </summary>
        private bool m_firstTime = true;
        /// <summary>
        /// The smallest non-zero sheet-count limit found so far; 0 means no limit has been read
        /// yet.
        /// </summary>
        private ulong m_maxFoldSheetCount;
        private FoldLimitSetting m_LimitSetting;
        /// <summary>
        /// Sheet groups built in FinalizeDocument; each group gets its own sheet count in the
        /// second pass.
        /// </summary>
        private Collection<Collection<IWritablePreviewDocumentSheet>> m_pageGroupList;
        private bool m_validFold;
        private bool m_inValidFoldHandlingPerformed;
        private MediaSizeSetting m_documentMediaSize;
        private Collection<IWritablePreviewDocumentSheet> m_documentSheetList = new Collection<IWritablePreviewDocumentSheet>();

        public FoldingDocumentPipeline(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings)
            : base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
        {
            m_LimitSetting = new FoldLimitSetting(false);
        }
        protected override List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode)
        {
            return ExtendedFoldMaps.GetFoldTypeMap(foldMode);
        }

        #region IDeviceDocumentConsumer Members

        public override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            if (m_firstTime)
            {
                this.InitializeDocument();

                // Redetermine page group and page orientation in document level, because the value might be overwritten during page subset and page reorder operations.
                this.ComputeItemLayoutPrintVariationInDocumentLevel(documentSheet);
                m_firstTime = false;
            }
            bool performdedAnyOperation;
            // A null result means nothing is sent for this sheet; the operation flag is not used
            // here.
            IWritablePreviewDocumentSheet documentSheetBeyondFinishingLimit = this.GetProcessedDocumentSheet(documentSheet, out performdedAnyOperation);

            if (documentSheetBeyondFinishingLimit != null)
            {
                documentConsumer.SendDocumentSheet(documentSheetBeyondFinishingLimit);
            }
        }
        #endregion

        /// <summary>
        /// Checks run in a fixed order and the first failing one throws, so a sheet that fails
        /// several limits is reported only for the earliest.
        /// </summary>
        protected override void CheckIfValidForFoldProcess(EFoldMode foldMode, EFoldModeType foldModeType, EPrintMode printMode,
            PageMediaTypeData mediaType, JobMediaWeightData mediaWeight, MediaSizeSetting sheetMediaSize, BindingPositionEnum bindingPos, WELTAREL.PrinterLib.EPaperFeedDirection paperFeedEdge)
        {
            ulong currentMaxFoldLimit = 0;
            // With no finisher information, the failure is reported with an empty argument.
            if (this.foldInfo == null)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");
            }
            if (!foldInfo.IsValidFoldMode(foldMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);
            }
            if (!IsValidMediaSizeForValid(sheetMediaSize))
            {
                // Failing this size check only blocks folding all pages or page units together or
                // multi-page folding; other modes go on to the device size check.
                if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit
                    || this.foldingData.JobFoldingPages > 1)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
                }
            }
            // Also reached when the size check above failed for other mode types; the device's own
            // size rule then decides.
            if (!foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, this.foldFlag))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
            }
            IFoldDeviceLimitation foldLimitation = this.foldInfo.GetFoldLimitation(foldMode);
            // Without a limitation for this mode, the type, weight and sheet-count checks are all
            // skipped.
            if (foldLimitation != null)
            {
                if (!foldLimitation.IsValidMediaType(mediaType, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }
                if (!foldLimitation.IsValidSheetWeight(mediaWeight, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
                }
                if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldModeType == EFoldModeType.OnePage)
                {
                    // The count limit is read for Side1 cast to a print mode, whatever printMode
                    // was passed in.
                    currentMaxFoldLimit = foldLimitation.GetSheetCountLimit(mediaType,(EPrintMode)WELTAREL.PrinterLib.DeviceOptions.Fold.ESideMode.Side1);
                    // A zero limit is treated as the media type not being foldable at all.
                    if (currentMaxFoldLimit == 0)
                    {
                        throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                    }
                    // Keeps the lowest limit seen: limits of 50 then 30 leave 30, and a later 40
                    // keeps it at 30.
                    if (m_maxFoldSheetCount == 0 || currentMaxFoldLimit < m_maxFoldSheetCount)
                    {
                        m_maxFoldSheetCount = currentMaxFoldLimit;
                    }
                    // sheetsProcessed comes from the base class; with a limit of 30, a value of 30
                    // or more throws with "30" as the argument.
                    if (sheetsProcessed >= m_maxFoldSheetCount)
                    {
                        throw new FoldException(FoldException.EFoldOptionWarning.MaxSheetCountExceeded, m_maxFoldSheetCount.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// If JobFolding is set and JobFoldingType is PageUnit then the pages are processed again by calling 
        /// GetProcessedDocumentSheet and SendDocumentSheet methods
        /// </summary>
        public override void FinalizeDocument()
        {
            // Runs only when folding is on and the folding type is page unit; otherwise finalizing
            // does nothing.
            if (this.foldingData != null && this.foldingData.JobFolding != JobFoldingSchema.EJobFoldingOption.Off
                && this.foldingData.JobFoldingType == JobFoldingSchema.EJobFoldingTypeOption.PageUnit)
            {
                // The fold mode is derived from the folding option together with the feed
                // direction.
                EFoldMode foldMode = SettingsDataConvert.ToPreviewDocumentSetting(foldingData.JobFolding,
                    feedDirectionData.JobFeedDirectionMode);
               
                // Groups are built before either pass; with no finisher, the grouper gets a null
                // limitation.
                m_pageGroupList = PageGrouper.GroupPagesForFoldPerPage(m_documentSheetList, foldingData.JobFoldingPages,
                    this.foldInfo != null ? this.foldInfo.GetFoldLimitation(foldMode) : null,
                    new PageMediaTypeSelector(SelectPageMediaType));
                // Both flags are set before the first pass, which processes sheets under them; the
                // second flag is cleared only if the second pass runs.
                m_validFold = true;
                m_inValidFoldHandlingPerformed = true;
                bool invalidFoldHandled = false;
                bool performedAnyOperation = false;
                Collection<IWritablePreviewDocumentSheet> resultDocumentSheetListWhileInValid = new Collection<IWritablePreviewDocumentSheet>();
                // First pass: every collected sheet in order, keeping each result, nulls included,
                // for use if any sheet reports an operation.
                foreach (IWritablePreviewDocumentSheet documentSheet in m_documentSheetList)
                {
                    performedAnyOperation = false;
                    IWritablePreviewDocumentSheet documentSheetBeyondFinishingLimit = this.GetProcessedDocumentSheet(documentSheet, out performedAnyOperation);
                    resultDocumentSheetListWhileInValid.Add(documentSheetBeyondFinishingLimit);
                    if (performedAnyOperation)
                    {
                        invalidFoldHandled = true;
                    }
                }
                // Second pass, which runs only when no sheet reported an operation in the first
                // pass.
                if (!invalidFoldHandled)
                {
                    m_inValidFoldHandlingPerformed = false;
                    Collection<IWritablePreviewDocumentSheet> AllDocumentSheetList = new Collection<IWritablePreviewDocumentSheet>();
                    foreach (Collection<IWritablePreviewDocumentSheet> documentSheets in m_pageGroupList)
                    {
                        // Reset per group so that the sheet count compared in
                        // CheckIfValidForFoldProcess starts at zero for each group.
                        sheetsProcessed = 0;
                        if (documentSheets.Count > 0)
                        {
                            foreach (IWritablePreviewDocumentSheet documentSheet in documentSheets)
                            {
                                IWritablePreviewDocumentSheet documentSheetBeyondFinishingLimit = this.GetProcessedDocumentSheet(documentSheet, out performedAnyOperation);
                                AllDocumentSheetList.Add(documentSheetBeyondFinishingLimit);
                                if (performedAnyOperation)
                                {
                                    invalidFoldHandled = true;
                                    // Stops only this group; later groups are still processed, but
                                    // none of the second-pass results will be sent.
                                    break;
                                }
                            }
                        }
                    }
                    // Second-pass results are sent only if no sheet in any group reported an
                    // operation.
                    if (!invalidFoldHandled)
                    {
                        foreach (IWritablePreviewDocumentSheet validFoldedSheet in AllDocumentSheetList)
                        {
                            this.documentConsumer.SendDocumentSheet(validFoldedSheet);
                        }
                    }
                }
                // If either pass reported an operation, the first-pass results are sent instead.
                if (invalidFoldHandled)
                {
                    foreach (IWritablePreviewDocumentSheet validFoldedSheet in resultDocumentSheetListWhileInValid)
                    {
                        this.documentConsumer.SendDocumentSheet(validFoldedSheet);
                    }
                }
            } // if
        } // method FinalizeDocument()
    } // class FoldingDocumentPipeline
} // namespace FoldProcessing
