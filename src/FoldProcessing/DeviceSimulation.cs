/*
 * Five variants of one FoldProcessorBase override. Each folds a sheet with FoldDocumentSheet and
 * the instance's limit setting. Folding is skipped when folding data is null, folding is Off, the
 * sheet is fold-excluded, or a stop flag is already set. When FoldDocumentSheet throws a
 * FoldException, the method converts it into a FoldDeviceWarning through
 * DeviceFoldExceptionHandler. It adds that warning unless the collection already reports it,
 * traces the violation, and returns the input sheet with exceptionOccured true. The variants
 * differ in their stop flag, in whether PageUnit jobs are buffered, and in which failures they let
 * pass.
 */
using System.Diagnostics;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.PreviewDocument;
using PrintTicketLib.Device.PrintSettingsData;
using static PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema;

namespace FoldProcessing
{
    /// <summary>
    /// Signature for a function that picks the PageMediaTypeData for a given sheet.
    /// </summary>
    internal delegate PageMediaTypeData PageMediaTypeSelector(IWritablePreviewDocumentSheet documentSheet);
    internal partial class FoldOperator3 : FoldProcessorBase
    {
        /// <summary>
        /// Folds until the first FoldException. Once hasSheetLimit is set, later sheets skip the
        /// fold block and come back unchanged with exceptionOccured false.
        /// </summary>
        protected override IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured)
        {
            // Assigned first because every return path must set the out parameter; it becomes true
            // only inside a catch block.
            exceptionOccured = false;
            // The default result is the input sheet. Every skipped case, and a throw from
            // FoldDocumentSheet before assignment, therefore returns the sheet unchanged.
            IWritablePreviewDocumentSheet result = documentSheet;
            if (this.foldingData != null && this.foldingData.JobFolding != EJobFoldingOption.Off && !this.hasSheetLimit && !this.IsFoldExcluded(documentSheet))
            {
                try
                {
                    IWritablePreviewDocumentSheet writablePreviewDocumentSheet = this.FoldDocumentSheet(documentSheet, this.foldLimit);
                    result = writablePreviewDocumentSheet;
                }
                catch (FoldException ex)
                {
                    exceptionOccured = true;
                    // Latches the stop condition tested at the top of this method.
                    this.hasSheetLimit = true;
                    // Flags the limit object as well, separately from the local hasSheetLimit
                    // latch.
                    this.foldLimit.SetLimitExceeded(true);
                    if (this.pipelineWarnings != null)
                    {
                        DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                        FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(ex);
                        // Marked job-wide because no later sheet is folded once the latch is set.
                        foldDeviceWarning.IsEntireJob = true;
                        // Skips a warning the collection already reports, so repeated failures add
                        // no duplicates.
                        if (!this.pipelineWarnings.DoesWarningExist(foldDeviceWarning))
                        {
                            this.pipelineWarnings.Add(foldDeviceWarning);
                        }
                    }
                    // Traces the violation kind through a format string from StringTable.
                    Trace.WriteLine(string.Format(StringTable.GetFoldOperator3LimitMessage(), ex.LimitViolation));
                    result = documentSheet;
                }
            }
            return result;
        }
    }
    internal partial class FoldValidator : FoldProcessorBase
    {
        /// <summary>
        /// Unlike the other variants, this sets no stop flag. Every sheet is still tried after a
        /// failure, and each failing sheet sets exceptionOccured.
        /// </summary>
        protected override IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured)
        {
            exceptionOccured = false;
            IWritablePreviewDocumentSheet result = documentSheet;
            if (this.foldingData != null && this.foldingData.JobFolding != EJobFoldingOption.Off && !this.IsFoldExcluded(documentSheet))
            {
                try
                {
                    IWritablePreviewDocumentSheet writablePreviewDocumentSheet = this.FoldDocumentSheet(documentSheet, this.foldLimit);
                    result = writablePreviewDocumentSheet;
                }
                catch (FoldException ex)
                {
                    exceptionOccured = true;
                    // Warnings from this class are per-sheet rather than job-wide.
                    bool isEntireJob = false;
                    if (this.pipelineWarnings != null)
                    {
                        DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                        FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(ex);
                        foldDeviceWarning.IsEntireJob = isEntireJob;
                        // Only ZFold failures are recorded. For example, in a ZFold job a second
                        // failing sheet that yields an equal warning finds it present, so neither
                        // SetLimitExceeded nor Add runs again. For any other fold option, no limit
                        // is marked and no warning is added here, though the sheet still returns
                        // unfolded.
                        if (this.foldingData.JobFolding == EJobFoldingOption.ZFold && !this.pipelineWarnings.DoesWarningExist(foldDeviceWarning))
                        {
                            this.foldLimit.SetLimitExceeded(true);
                            this.pipelineWarnings.Add(foldDeviceWarning);
                        }
                    }
                    Trace.WriteLine(string.Format(StringTable.GetFoldValidatorLimitMessage(), ex.LimitViolation));
                    result = documentSheet;
                }
            }
            return result;
        }
    }
    internal partial class FoldingDocumentPipeline : FoldProcessorBase
    {
        /// <summary>
        /// The stop flag is m_mediaSizeChecked, and limits come from m_LimitSetting.
        /// </summary>
        protected override IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured)
        {
            exceptionOccured = false;
            IWritablePreviewDocumentSheet result = documentSheet;
            if (this.foldingData != null && this.foldingData.JobFolding != EJobFoldingOption.Off && !this.m_mediaSizeChecked && !this.IsFoldExcluded(documentSheet))
            {
                // For PageUnit, sheets are buffered until m_validFold is set, and are
                // then folded here one by one.
                if (this.foldingData.JobFoldingType == EJobFoldingTypeOption.PageUnit && !this.m_validFold)
                {
                    this.m_documentSheetList.Add(documentSheet);
                    // Returns null instead of a sheet while the input waits in
                    // m_documentSheetList.
                    result = null;
                }
                else
                {
                    try
                    {
                        IWritablePreviewDocumentSheet writablePreviewDocumentSheet = this.FoldDocumentSheet(documentSheet, this.m_LimitSetting);
                        result = writablePreviewDocumentSheet;
                    }
                    catch (FoldException ex)
                    {
                        // Once m_inValidFoldHandlingPerformed is true, a MaxSheetCountExceeded
                        // failure is let pass. exceptionOccured stays false, the stop flag stays
                        // clear, and the unfolded input is returned because result still holds it.
                        // Any other violation, or any violation while that flag is false, stops
                        // folding.
                        if (!this.m_inValidFoldHandlingPerformed || ex.LimitViolation != FoldException.EFoldOptionWarning.MaxSheetCountExceeded)
                        {
                            exceptionOccured = true;
                            // m_mediaSizeChecked stops folding for the rest of the job once a limit is
                            // hit.
                            this.m_mediaSizeChecked = true;
                            this.m_LimitSetting.SetLimitExceeded(true);
                            if (this.pipelineWarnings != null)
                            {
                                DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                                FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(ex);
                                foldDeviceWarning.IsEntireJob = true;
                                if (!this.pipelineWarnings.DoesWarningExist(foldDeviceWarning))
                                {
                                    this.pipelineWarnings.Add(foldDeviceWarning);
                                }
                            }
                            Trace.WriteLine(string.Format(StringTable.GetFoldPipelineLimitMessage(), ex.LimitViolation));
                            result = documentSheet;
                        }
                    }
                }
            }
            return result;
        }
    }
    internal partial class FoldOperator2 : FoldProcessorBase
    {
        /// <summary>
        /// Same flow as FoldOperator3, with isProcessingFold as the stop flag and foldLimitSetting
        /// as the limit.
        /// </summary>
        protected override IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured)
        {
            exceptionOccured = false;
            IWritablePreviewDocumentSheet result = documentSheet;
            if (this.foldingData != null && this.foldingData.JobFolding != EJobFoldingOption.Off && !this.isProcessingFold && !this.IsFoldExcluded(documentSheet))
            {
                try
                {
                    IWritablePreviewDocumentSheet writablePreviewDocumentSheet = this.FoldDocumentSheet(documentSheet, this.foldLimitSetting);
                    result = writablePreviewDocumentSheet;
                }
                catch (FoldException ex)
                {
                    exceptionOccured = true;
                    this.isProcessingFold = true;
                    this.foldLimitSetting.SetLimitExceeded(true);
                    if (this.pipelineWarnings != null)
                    {
                        DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                        FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(ex);
                        foldDeviceWarning.IsEntireJob = true;
                        if (!this.pipelineWarnings.DoesWarningExist(foldDeviceWarning))
                        {
                            this.pipelineWarnings.Add(foldDeviceWarning);
                        }
                    }
                    Trace.WriteLine(string.Format(StringTable.GetFoldOperator2LimitMessage(), ex.LimitViolation));
                    result = documentSheet;
                }
            }
            return result;
        }
    }
    internal partial class BufferedLimitFoldProcessor : FoldProcessorBase
    {
        /// <summary>
        /// Same flow as FoldingDocumentPipeline. isFoldPending is the stop flag, hasGroupedPages
        /// gates PageUnit buffering into allDocumentSheets, and isSendingGroupedPages decides when
        /// MaxSheetCountExceeded is let pass.
        /// </summary>
        protected override IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured)
        {
            exceptionOccured = false;
            IWritablePreviewDocumentSheet result = documentSheet;
            if (this.foldingData != null && this.foldingData.JobFolding != EJobFoldingOption.Off && !this.isFoldPending && !this.IsFoldExcluded(documentSheet))
            {
                if (this.foldingData.JobFoldingType == EJobFoldingTypeOption.PageUnit && !this.hasGroupedPages)
                {
                    this.allDocumentSheets.Add(documentSheet);
                    result = null;
                }
                else
                {
                    try
                    {
                        IWritablePreviewDocumentSheet writablePreviewDocumentSheet = this.FoldDocumentSheet(documentSheet, this.foldLimitSetting);
                        result = writablePreviewDocumentSheet;
                    }
                    catch (FoldException ex)
                    {
                        // For example, while isSendingGroupedPages is true, a
                        // MaxSheetCountExceeded throw returns the sheet unfolded and later sheets
                        // are still folded.
                        if (!this.isSendingGroupedPages || ex.LimitViolation != FoldException.EFoldOptionWarning.MaxSheetCountExceeded)
                        {
                            exceptionOccured = true;
                            this.isFoldPending = true;
                            this.foldLimitSetting.SetLimitExceeded(true);
                            if (this.pipelineWarnings != null)
                            {
                                DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                                FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(ex);
                                foldDeviceWarning.IsEntireJob = true;
                                if (!this.pipelineWarnings.DoesWarningExist(foldDeviceWarning))
                                {
                                    this.pipelineWarnings.Add(foldDeviceWarning);
                                }
                            }
                            Trace.WriteLine(string.Format(StringTable.DecodeTextAt4700Len114(), ex.LimitViolation));
                            result = documentSheet;
                        }
                    }
                }
            }
            return result;
        }
    }
}
