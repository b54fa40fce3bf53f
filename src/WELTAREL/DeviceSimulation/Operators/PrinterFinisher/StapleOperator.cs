namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using FoldProcessing;
    using WELTAREL.DeviceSimulation.Pipeline;
    using WELTAREL.PreviewDocument;
    using WELTAREL.PreviewDocument.Settings;
    using WELTAREL.PrinterLib;
    using WELTAREL.PrinterLib.DeviceOptions;
    using WELTAREL.PrinterLib.DeviceOptions.Fold;
    using WELTAREL.PrinterLib.DeviceOptions.Staple;
    using WELTAREL.PrintPreview.Localization;
    using WELTAREL.PrintTicketLib.Settings;
    using WELTAREL.XpsDocument;
    using global::PrintTicketLib.Device.PrintSettingsData;
    using global::PrintTicketLib.Device.PrintTicketSchema;
    using global::PrintTicketLib.Device.PTHandler;

    /// <summary>
    /// Class for Staple Operator.
    /// </summary>
    public class StapleOperator : PrinterDeviceOperator
    {
        /// <summary>
        /// The finisher pipeline warnings.
        /// </summary>
        private readonly IPrinterDevicePipelineWarnings stapleDeviceWarnings;

        /// <summary>
        /// The this.stapleDeviceInfo reference
        /// </summary>
        private IPrinterDeviceStapleInfo stapleDeviceInfo;

        /// <summary>
        /// This staple inboard binder flag.
        /// </summary>
        private bool isInboardBinder;

        /// <summary>
        /// This finish state.
        /// </summary>
        private bool hasFinishState;

        /// <summary>
        /// The document settings.
        /// </summary>
        private IWritableSettings documentSettings;

        /// <summary>
        /// The document sheet that is held back before it is sent on.
        /// </summary>
        private IWritablePreviewDocumentSheet documentSheet;

        /// <summary>
        /// The staple state of the current staple group.
        /// </summary>
        private StapleFinishingState stapleOption;

        /// <summary>
        /// The folding data to control the center staple fold.
        /// </summary>
        private JobFoldingData foldData;

        /// <summary>
        /// The device name used in staple warnings.
        /// </summary>
        private string deviceName;

        /// <summary>
        /// The finishing state built once from the job-wide finish data on the first sheet. While
        /// its staple is enabled, GetNewStapleOption and IsStapleEnd return false at once, so
        /// per-page runs never open or close groups. After a per-page group ends on a held sheet,
        /// stapleOption falls back to this state.
        /// </summary>
        private StapleFinishingState stapleOptionForDelay = null;

        /// <summary>
        /// The per page set data of the job.
        /// </summary>
        private JobPerPageSetCollectionData jobPerPageSetData;

        /// <summary>
        /// Initializes a new instance of the <see cref="StapleOperator" /> class.
        /// </summary>
        /// <param name="provider">The device document provider interface.</param>
        /// <param name="consumer">The device document consumer interface.</param>
        /// <param name="xpsDocumentModel">The xps document model interface.</param>
        /// <param name="pipelineControl">The device pipeline control interface.</param>
        /// <param name="printerDeviceInfo">The printer device info.</param>
        /// <param name="printerDeviceWarnings">The printer device warnings.</param>
        public StapleOperator(IDeviceDocumentProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings)
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
            // The warnings sink may be null; both AddWarning overloads then drop every warning
            // instead of adding it.
            this.stapleDeviceWarnings = printerDeviceWarnings;
        }

        /// <summary>
        /// Operate PrinterFinisher abilities by this method.
        /// </summary>
        /// <param name="documentSettings">Current document setting.</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // Stored because InitStapleOption, on the first sheet, adds a center staple fold
            // setting to this object through AddCenterStapleFoldSetting. The settings therefore
            // have to come through this overload before the first sheet does, or that call reads a
            // null field when center stapling is enabled.
            this.documentSettings = documentSettings;
            // Settings go downstream at once; only sheets are held back by this operator.
            this.documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// This method is used for handling finish.
        /// </summary>
        /// <param name="documentSheet">This documentSheet</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // Runs first on every sheet. On the first sheet it builds the job-wide finishing
            // state; on later sheets it refreshes the current state's media type and weight from
            // the incoming sheet's front side, before any limit check below reads them.
            this.InitStapleOption(documentSheet);
            // A held sheet exists only when the previous call left an enabled state. Its back side
            // could not be finished then, because whether it closes its staple group depends on
            // the sheet that has just arrived.
            if (this.documentSheet != null)
            {
                try
                {
                    // True when the held sheet closes its group: a per-page staple run ends on it,
                    // or a new group starts on the incoming sheet. A true result gives the held
                    // back side a BackStaple setting; a false result with an enabled state gives a
                    // ForDevice one. The closing back staple marks therefore appear only on the
                    // last sheet of a group.
                    if (this.GetUpdateStapleOptionDelay(this.documentSheet, this.stapleOption, documentSheet))
                    {
                        // The group closes on the same sheet that opened it when the state still
                        // reports zero sent sheets. In that case no back staple is placed; instead
                        // the group's staple control is switched off, its fold limit is marked
                        // exceeded and a CannotStapleOneSheet warning is recorded.
                        if (this.stapleOption != null && this.stapleOption.IsEnabled && this.stapleOption.SentSheetCount == 0)
                        {
                            //According to MFP personality behaviour
                            //This point for a job which only contain one sheet
                            //Here will add a staple limit warning
                            this.stapleOption.StapleControl.IsEnabled = false;
                            // The same FoldLimit object is handed to SetLimitDelegate of the fold
                            // settings built below, so its exceeded flag is already set when the
                            // back side fold is added.
                            this.stapleOption.FoldLimit.SetLimitExceeded(true);
                            DeviceStapleExceptionHandler deviceStapleExceptionHandler =
                                                new DeviceStapleExceptionHandler();
                            // The local starts as the group's own warning;
                            // GetUpdateStapleDeviceWarning takes it by reference and updates it
                            // from the exception, and SendSheetWithStapleWarning later reports the
                            // group's warning once the group is finalized.
                            StapleDeviceWarning tempStapleDeviceWarning =
                                this.stapleOption.StapleDeviceWarning;
                            // Only center stapling retags the warning as a center staple setting;
                            // other modes keep whatever setting the warning already carries.
                            if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
                            {
                                tempStapleDeviceWarning.Setting = EDeviceSimulation.
                                    CenterStaple;
                            }
                            // Nothing is thrown here. A StapleException is only built so that the
                            // one-sheet case goes through the same warning handler as any other
                            // staple limit.
                            StapleException stapleException =
                                new StapleException(
                                StapleException.EStapleOptionWarning.CannotStapleOneSheet, null);
                            deviceStapleExceptionHandler.GetUpdateStapleDeviceWarning(
                                stapleException, ref tempStapleDeviceWarning);
                            Trace.WriteLine(string.Format(Resources.StapleOperator_Debug3,
                                stapleException.LimitViolation));
                        }
                        else
                        {
                            // Computes the back side marks as the mirror of the front side layout.
                            // ToBackSideStaple runs all the limit checks in GetStaplePosition
                            // first, so it may throw StapleException, which the catch below turns
                            // into a warning in place of a staple.
                            StapleSetting tempStaple = this.ToBackSideStaple(this.documentSheet.BackSide,
                                                        this.stapleOption);
                            // The setting is added to the held sheet's back side before the sheet
                            // is sent on further down.
                            this.documentSheet.GetBackSide().WritableSettings.AddSetting(SettingNameEnum.StapleSetting,
                                                                               tempStaple);
                        }
                    }
                    else if (this.stapleOption.IsEnabled)
                    {
                        // Middle sheet of a group: the same back side geometry is computed, which
                        // also runs the limit checks again, but the setting is marked ForDevice in
                        // place of BackStaple.
                        StapleSetting tempStaple = this.ToBackSideStaple(this.documentSheet.BackSide,
                                                            this.stapleOption);
                        tempStaple.InfoType = StapleInfoType.ForDevice;
                        this.documentSheet.GetBackSide().WritableSettings.AddSetting(SettingNameEnum.StapleSetting,
                                                                               tempStaple);
                    }

                    // A fold is added only for Center finishing combined with MultiCenterFold in
                    // the job fold data. Back side folds pass isFrontSide false, so ToFolder
                    // reverses their fold types.
                    if (this.HasStapleFold(this.stapleOption, this.documentSheet.GetBackSide()))
                    {
                        FoldSetting foldSetting = this.ToFolder(this.documentSheet.BackSide, false);
                        // Hands the group's FoldLimit to the fold setting; this is the same object
                        // that the limit failure paths mark as exceeded.
                        foldSetting.SetLimitDelegate(this.stapleOption.FoldLimit);
                        this.documentSheet.GetBackSide().WritableSettings.AddSetting(
                            SettingNameEnum.FoldSetting, foldSetting);
                    }
                }
                catch (StapleException stapleException)
                {
                    // A limit failure finalizes a non-center group and switches off its staple
                    // control and fold limit, which ends stapling for that group. A center group
                    // stays open and only gets the warning, tagged as center staple.
                    if (stapleOption.Staple.JobFinish != JobFinishSchema.EJobFinishOption.Center)
                    {
                        this.stapleOption.IsFinalized = true;
                        this.stapleOption.StapleControl.IsEnabled = false;
                        this.stapleOption.FoldLimit.SetLimitExceeded(true);
                    }
                    // Same warning path as the one-sheet case above: the handler updates the
                    // group's warning from the exception, and the violation is written to the
                    // trace output.
                    DeviceStapleExceptionHandler deviceStapleExceptionHandler =
                                        new DeviceStapleExceptionHandler();
                    StapleDeviceWarning tempStapleDeviceWarning =
                        this.stapleOption.StapleDeviceWarning;
                    if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
                    {
                        tempStapleDeviceWarning.Setting = EDeviceSimulation.
                            CenterStaple;
                    }
                    deviceStapleExceptionHandler.GetUpdateStapleDeviceWarning(
                        stapleException, ref tempStapleDeviceWarning);
                    Trace.WriteLine(string.Format(Resources.StapleOperator_Debug3,
                         stapleException.LimitViolation));
                }

                // A per-page staple run whose last page is on the held sheet closes the group,
                // whatever the incoming sheet holds. GetJobPerPageSetData returns null when no
                // non-cover page of the sheet carries enabled per-page staple data, which skips
                // this branch.
                if (this.GetJobPerPageSetData(this.documentSheet) != null &&
                    this.ContainsStapleEnd(this.documentSheet, this.GetJobPerPageSetData(this.documentSheet).PageList))
                {
                    // Finalizing before the send makes SendSheetWithStapleWarning report the
                    // group's warning and apply the center staple sheet count check on this last
                    // sheet.
                    this.stapleOption.IsFinalized = true;
                    this.SendSheetWithStapleWarning(this.documentSheet, this.stapleOption);
                    // Falls back to the job-wide state once the per-page group ends. The front
                    // side step below may still replace it if the incoming sheet starts a new run.
                    this.stapleOption = this.stapleOptionForDelay;
                }
                else
                {
                    // The held sheet is sent as part of its group, which is still open unless an
                    // exception above finalized it, and it is counted against that group.
                    this.SendSheetWithStapleWarning(this.documentSheet, this.stapleOption);
                }
            }
            // Front side of the incoming sheet. At this point this.documentSheet still refers to
            // the previous held sheet. It is null on the first sheet, or after an unstapled sheet
            // was sent at once, and the check below treats that null as the start of a group.
            try
            {
                // The out argument writes this.stapleOption directly. It becomes the new group's
                // state when a per-page run starts on the incoming sheet, and otherwise keeps the
                // current state. True also covers an enabled state with no held sheet, so the
                // first stapled sheet after an unstapled one opens a group.
                if (this.GetUpdateStapleOptionDelay(this.documentSheet, this.stapleOption, documentSheet, out this.stapleOption))
                {
                    // Group start: the front side staple keeps the ForDocument type that ToStaple
                    // assigns.
                    StapleSetting tempStaple =
                        ToStaple(documentSheet.FrontSide, this.stapleOption);
                    documentSheet.GetFrontSide().WritableSettings.AddSetting(SettingNameEnum.StapleSetting,
                                                                        tempStaple);
                }
                else if (this.stapleOption.IsEnabled)
                {
                    // Inside a group: the staple is still computed, so that its limit checks run,
                    // but it is marked ForDevice.
                    StapleSetting tempStaple = ToStaple(documentSheet.FrontSide,
                                                        this.stapleOption);
                    tempStaple.InfoType = StapleInfoType.ForDevice;
                    documentSheet.GetFrontSide().WritableSettings.AddSetting(SettingNameEnum.StapleSetting,
                                                                        tempStaple);
                }

                // Front side folds pass isFrontSide true and so use the fold types in the order
                // ToFoldType gives them.
                if (this.HasStapleFold(this.stapleOption, documentSheet.GetFrontSide()))
                {
                    FoldSetting foldSetting = this.ToFolder(documentSheet.FrontSide, true);
                    foldSetting.SetLimitDelegate(this.stapleOption.FoldLimit);
                    documentSheet.GetFrontSide().WritableSettings.AddSetting(
                       SettingNameEnum.FoldSetting, foldSetting);
                }
            }
            catch (StapleException stapleException)
            {
                // Same failure handling as for the held back side: non-center groups are finalized
                // and disabled, while center groups only collect the warning.
                if (stapleOption.Staple.JobFinish != JobFinishSchema.EJobFinishOption.Center)
                {
                    this.stapleOption.IsFinalized = true;
                    this.stapleOption.StapleControl.IsEnabled = false;
                    this.stapleOption.FoldLimit.SetLimitExceeded(true);
                }
                DeviceStapleExceptionHandler deviceStapleExceptionHandler =
                                    new DeviceStapleExceptionHandler();
                StapleDeviceWarning tempStapleDeviceWarning =
                    this.stapleOption.StapleDeviceWarning;
                if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
                {
                    tempStapleDeviceWarning.Setting = EDeviceSimulation.
                        CenterStaple;
                }
                deviceStapleExceptionHandler.GetUpdateStapleDeviceWarning(
                    stapleException, ref tempStapleDeviceWarning);
                Trace.WriteLine(string.Format(Resources.StapleOperator_Debug3,
                     stapleException.LimitViolation));
            }

            // The incoming sheet becomes the held sheet. Its back side is finished on the next
            // call, or in FinalizeDocument if no further sheet arrives.
            this.documentSheet = documentSheet;

            // With the current state not enabled there is no group end to wait for, so the sheet
            // is sent at once and nothing stays held.
            if (!this.stapleOption.IsEnabled)
            {
                this.SendSheetWithStapleWarning(this.documentSheet, this.stapleOption);
                this.documentSheet = null;
            }
        }

        /// <summary>
        /// Init blank StapleSetting.
        /// </summary>
        /// <param name="documentSheet">PreviewDocument sheet.</param>
        private void InitStapleOption(IPreviewDocumentSheet documentSheet)
        {
            // hasFinishState is set only in this branch and is never reset in this class, so the
            // job-wide state is built on the first sheet alone.
            if (!this.hasFinishState)
            {
                // A warning with default values. The per-page path builds its warning with the
                // start sheet number instead.
                StapleDeviceWarning stapleDeviceWarning = new StapleDeviceWarning();
                // The job-wide state combines the job finish data of the document sequence, the
                // binding and media of the first sheet's front side, the sheet's media size
                // setting, and a fold limit that starts as not exceeded.
                this.stapleOptionForDelay = new StapleFinishingState(
                    GetControl(), GetFinishData(documentSheet), GetBindingPosition(
                        documentSheet.FrontSide), this.GetMediaType(documentSheet.FrontSide),
                    this.GetMediaSizeData(documentSheet.FrontSide), this.GetMediaWeight(
                    documentSheet.FrontSide), documentSheet.Settings.GetSetting(
                    SettingNameEnum.MediaSizeSetting) as MediaSizeSetting, stapleDeviceWarning,
                    new FoldLimitSetting(false));
                MediaSizeSetting tempMedia =
                    documentSheet.Settings.GetSetting(
                        SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                // ReferenceStapleEdgeLength is the media's shorter effective edge for short edge
                // feed and its longer one for long edge feed. For example, 210000 by 297000
                // microns with long edge feed gives 297000.
                EStapleBindingEdge tempBindingEdge = this.ToMediaFeedDirection(
                    tempMedia, BindingPositionEnum.Left);
                this.stapleOptionForDelay.ReferenceStapleEdgeLength = this.GetSheetEffectiveEdgeLength(
                    tempMedia, tempBindingEdge);
                // The current group starts as the job-wide state. While the job-wide staple is
                // enabled, per-page detection is off, so sheets keep this one state.
                this.stapleOption = this.stapleOptionForDelay;
                // Relies on this.documentSettings, which the settings overload of
                // ProcessDocumentPart must already have stored.
                this.AddCenterStapleFoldSetting(this.stapleOptionForDelay);
                // Fold data is read only here and cached. HasStapleFold and HasStaticFold read
                // this cached value.
                this.foldData = this.GetFoldData(documentSheet);
                this.hasFinishState = true;
                return;
            }

            // On later sheets only media type and weight are refreshed. Binding, media size and
            // the reference edge length stay as they were when the state was created.
            this.stapleOption.MediaType = this.GetMediaType(documentSheet.FrontSide);
            this.stapleOption.MediaWeight = this.GetMediaWeight(documentSheet.FrontSide);
        }

        /// <summary>
        /// Finalize document
        /// </summary>
        protected override void FinalizeDocument()
        {
            // Sends on the sheet still held back when the stream ends; with no held sheet, only
            // the base finalization runs.
            if (this.documentSheet != null)
            {
                try
                {
                    // A single-sheet group at the end of the stream. Stapling is switched off and
                    // the one-sheet warning is recorded, but unlike the same case in
                    // ProcessDocumentPart, the fold limit is not marked exceeded here. A center
                    // fold is still added to the back side when HasStapleFold is true.
                    if (this.stapleOption != null && this.stapleOption.IsEnabled && this.stapleOption.SentSheetCount == 0)
                    {
                        //According to MFP personality behaviour
                        //This point for a job which only contain one sheet
                        //Here will add a staple limit warning
                        this.stapleOption.StapleControl.IsEnabled = false;
                        DeviceStapleExceptionHandler deviceStapleExceptionHandler =
                                            new DeviceStapleExceptionHandler();
                        StapleDeviceWarning tempStapleDeviceWarning =
                            this.stapleOption.StapleDeviceWarning;
                        if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
                        {
                            tempStapleDeviceWarning.Setting = EDeviceSimulation.
                                CenterStaple;
                        }
                        StapleException stapleException =
                            new StapleException(
                            StapleException.EStapleOptionWarning.CannotStapleOneSheet, null);
                        deviceStapleExceptionHandler.GetUpdateStapleDeviceWarning(
                            stapleException, ref tempStapleDeviceWarning);
                        Trace.WriteLine(string.Format(Resources.StapleOperator_Debug3,
                             stapleException.LimitViolation));
                        if (this.HasStapleFold(this.stapleOption, documentSheet.GetBackSide()))
                        {
                            FoldSetting foldSetting = this.ToFolder(documentSheet.BackSide, false);
                            foldSetting.SetLimitDelegate(this.stapleOption.FoldLimit);
                            documentSheet.GetBackSide().WritableSettings.AddSetting(
                                SettingNameEnum.FoldSetting, foldSetting);
                        }
                    }
                    else
                    {
                        // With no next sheet, the three-argument check is true whenever the state
                        // is enabled, so the last sheet of an enabled group gets BackStaple marks.
                        if (this.GetUpdateStapleOptionDelay(this.documentSheet, this.stapleOption, null))
                        {
                            StapleSetting tempStaple = this.ToBackSideStaple(documentSheet.BackSide,
                                                                this.stapleOption);
                            documentSheet.GetBackSide().WritableSettings.AddSetting(SettingNameEnum.StapleSetting,
                                                                               tempStaple);
                        }

                        // Back side fold for center stapling with multi center folding, as in
                        // ProcessDocumentPart.
                        if (this.HasStapleFold(this.stapleOption, documentSheet.GetBackSide()))
                        {
                            FoldSetting foldSetting = this.ToFolder(documentSheet.BackSide, false);
                            foldSetting.SetLimitDelegate(this.stapleOption.FoldLimit);
                            documentSheet.GetBackSide().WritableSettings.AddSetting(
                                SettingNameEnum.FoldSetting, foldSetting);
                        }
                    }
                }
                catch (StapleException stapleException)
                {
                    // At the end of the stream a failure switches off staple control and fold
                    // limit whatever the staple mode is, center stapling included.
                    this.stapleOption.StapleControl.IsEnabled = false;
                    this.stapleOption.FoldLimit.SetLimitExceeded(true);
                    DeviceStapleExceptionHandler deviceStapleExceptionHandler =
                                        new DeviceStapleExceptionHandler();
                    StapleDeviceWarning tempStapleDeviceWarning =
                        this.stapleOption.StapleDeviceWarning;
                    if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
                    {
                        tempStapleDeviceWarning.Setting = EDeviceSimulation.
                            CenterStaple;
                    }
                    deviceStapleExceptionHandler.GetUpdateStapleDeviceWarning(
                        stapleException, ref tempStapleDeviceWarning);
                    Trace.WriteLine(string.Format(Resources.StapleOperator_Debug3,
                         stapleException.LimitViolation));
                }

                // The group is always finalized before this last send, so its warning is reported
                // even when no limit failed.
                this.stapleOption.IsFinalized = true;
                this.SendSheetWithStapleWarning(this.documentSheet, this.stapleOption);
                this.documentSheet = null;
            }
            // Base finalization runs only after the held sheet has been sent downstream.
            base.FinalizeDocument();
        }

        #region xml mode
        /// <summary>
        /// Checks whether the center staple of this side is folded.
        /// </summary>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="sheetSide">This IPreviewDocumentSheetSide.</param>
        /// <returns>True if the side gets a fold.</returns>
        private bool HasStapleFold(StapleFinishingState stapleOption,
            IPreviewDocumentSheetSide sheetSide)
        {
            // True only for Center finishing when the cached job fold data asks for
            // MultiCenterFold; with null fold data the result is false.
            bool staple = false;
            if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
            {
                if (this.foldData != null)
                {
                    if (this.foldData.JobFolding == JobFoldingSchema.EJobFoldingOption.MultiCenterFold)
                    {
                        staple = true;
                    }
                }
            }
            return staple;
        }

        /// <summary>
        /// Checks whether a stapled job is folded statically.
        /// </summary>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="sheetSide">This IPreviewDocumentSheetSide.</param>
        /// <returns>True if the job is folded statically.</returns>
        private bool HasStaticFold(StapleFinishingState stapleOption,
            IPreviewDocumentSheetSide sheetSide)
        {
            bool static_fold = false;
            // Any finish mode whose enum value is above None counts as stapled. The result feeds
            // the device sheet count limit and the media type check in GetStaplePosition.
            if (stapleOption.Staple.JobFinish > JobFinishSchema.EJobFinishOption.None)
            {
                if (this.foldData != null)
                {
                    if (this.foldData.JobFolding == JobFoldingSchema.EJobFoldingOption.StaticFold)
                    {
                        static_fold = true;
                    }
                }
            }
            return static_fold;
        }

        /// <summary>
        /// Adds the center staple fold setting to the document settings.
        /// </summary>
        /// <param name="stapleOption">This stapleOption.</param>
        private void AddCenterStapleFoldSetting(StapleFinishingState stapleOption)
        {
            // Only an enabled Center staple adds the setting, and the setting is built around the
            // group's staple control.
            if (stapleOption.Staple != null && stapleOption.Staple.IsEnabled &&
                stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Center)
            {
                CenterStapleFoldSetting centerStapleFoldSetting = new CenterStapleFoldSetting(stapleOption.StapleControl);
                this.documentSettings.AddSetting(SettingNameEnum.CenterStapleFoldSetting, centerStapleFoldSetting);
            }
        }

        /// <summary>
        /// Counts the sheet for the staple group, reports the warnings and sends the sheet on.
        /// </summary>
        /// <param name="sheet">The sheet to send.</param>
        /// <param name="stapleOption">This stapleOption.</param>
        private void SendSheetWithStapleWarning(IWritablePreviewDocumentSheet sheet, StapleFinishingState stapleOption)
        {
            // Every sent sheet is counted and moves the warning's end page forward. A group's
            // warning therefore spans from the sheet number it started with to the number of the
            // last sheet sent.
            stapleOption.IncrementSheetCount();
            stapleOption.StapleDeviceWarning.EndDevicePage = (uint)sheet.SheetNum;
            if (stapleOption.IsFinalized)
            {
                // The warning is consumed only for a finalized group, so it is reported when the
                // group closes. AddWarning then drops it if its Reason is empty.
                this.AddWarning(stapleOption.ConsumeStapleDeviceWarning());
                // For center stapling, exceeding the sheet count limit adds a separate fold
                // warning with MaxSheetCount as text, and switches off stapling and folding for
                // the group.
                if (stapleOption.IsSheetCountLimitExceeded &&
                    this.ToEStapleMode(stapleOption.Staple.JobFinish) == EStapleMode.CenterStapleMode)
                {
                    DeviceFoldExceptionHandler deviceFoldExceptionHandler = new DeviceFoldExceptionHandler();
                    FoldDeviceWarning foldDeviceWarning = deviceFoldExceptionHandler.GetFoldDeviceWarning(
                        new FoldException(FoldException.EFoldOptionWarning.MaxSheetCountExceeded,
                            stapleOption.MaxSheetCount.ToString()));
                    this.AddWarning(foldDeviceWarning);
                    stapleOption.IsFinalized = true;
                    stapleOption.StapleControl.IsEnabled = false;
                    stapleOption.FoldLimit.SetLimitExceeded(true);
                }
            }

            // The sheet goes downstream last, after its own settings and the group's warnings are
            // in place.
            this.documentConsumer.SendDocumentSheet(sheet);
        }

        /// <summary>
        /// Adds a staple warning to the pipeline warnings.
        /// </summary>
        /// <param name="warning">The staple warning.</param>
        private void AddWarning(StapleDeviceWarning warning)
        {
            // A warning with a null or empty Reason is skipped. So is every warning when no
            // warnings sink was given to the constructor.
            if (!string.IsNullOrEmpty(warning.Reason) && this.stapleDeviceWarnings != null)
            {
                this.stapleDeviceWarnings.Add(warning);
            }
        }

        /// <summary>
        /// Adds a fold warning to the pipeline warnings.
        /// </summary>
        /// <param name="warning">The fold warning.</param>
        private void AddWarning(FoldDeviceWarning warning)
        {
            // Same filtering as the staple warning overload, applied to fold warnings.
            if (!string.IsNullOrEmpty(warning.Reason) && this.stapleDeviceWarnings != null)
            {
                this.stapleDeviceWarnings.Add(warning);
            }
        }

        /// <summary>
        /// Checks whether a new staple group starts on the new sheet.
        /// </summary>
        /// <param name="sheet">The held back sheet.</param>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="newSheet">The new sheet.</param>
        /// <param name="newStapleOption">The staple option for the new sheet.</param>
        /// <returns>True if the staple option changes.</returns>
        private bool GetUpdateStapleOptionDelay(IPreviewDocumentSheet sheet,
            StapleFinishingState stapleOption, IPreviewDocumentSheet newSheet, out StapleFinishingState newStapleOption)
        {
            // newStapleOption starts as the current state, so a caller that passes a field as the
            // out argument keeps its value when nothing changes.
            bool isUpdated = false;
            newStapleOption = stapleOption;
            // A null newSheet, as in FinalizeDocument, never starts a group and gives false.
            if (newSheet != null)
            {
                isUpdated = this.GetNewStapleOption(sheet, stapleOption, newSheet, out newStapleOption);
                // An enabled state with no held sheet also counts as a group start. This is how
                // the first sheet of a job-wide staple group is detected, since GetNewStapleOption
                // always returns false while the job-wide staple is enabled.
                if (!isUpdated && stapleOption.IsEnabled && (sheet == null))
                {
                    isUpdated = true;
                }
            }

            return isUpdated;
        }

        /// <summary>
        /// Checks whether the staple group of the held back sheet ends.
        /// </summary>
        /// <param name="sheet">The held back sheet.</param>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="newSheet">The new sheet.</param>
        /// <returns>True if the staple group ends.</returns>
        private bool GetUpdateStapleOptionDelay(IPreviewDocumentSheet sheet,
            StapleFinishingState stapleOption, IPreviewDocumentSheet newSheet)
        {
            bool isUpdated = false;
            // With no held sheet there is no group to close, so the result stays false.
            if (sheet != null)
            {
                StapleFinishingState tempStapleOption;
                // The group ends either on a per-page staple end on the held sheet or when the
                // incoming sheet starts another group. The out state is discarded here, because
                // the caller runs the four-argument check again for the front side.
                isUpdated = this.IsStapleEnd(sheet, stapleOption, newSheet) ||
                    this.GetUpdateStapleOptionDelay(sheet, stapleOption, newSheet, out tempStapleOption);
                // At the end of the stream, an enabled group always closes on the held sheet.
                if (!isUpdated && stapleOption.IsEnabled && (newSheet == null))
                {
                    isUpdated = true;
                }
            }

            return isUpdated;
        }

        /// <summary>
        /// Creates the staple option of a staple group that starts on the new sheet.
        /// </summary>
        /// <param name="sheet">The held back sheet.</param>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="newSheet">The new sheet.</param>
        /// <param name="newStapleOption">The staple option for the new sheet.</param>
        /// <returns>True if a new staple group starts.</returns>
        private bool GetNewStapleOption(IPreviewDocumentSheet sheet,
            StapleFinishingState stapleOption, IPreviewDocumentSheet newSheet, out StapleFinishingState newStapleOption)
        {
            bool isStapling = false;
            // While the job-wide staple is enabled, per-page runs never start groups, and the
            // current state is kept.
            if (stapleOptionForDelay != null && stapleOptionForDelay.Staple != null && stapleOptionForDelay.Staple.IsEnabled)
            {
                newStapleOption = stapleOption;
                return isStapling;
            }

            // The per-page data of the incoming sheet is the first entry with an enabled staple
            // found on its non-cover pages, front side first.
            JobPerPageSetData jobPerPage = this.GetJobPerPageSetData(newSheet);
            newStapleOption = stapleOption;
            // The incoming sheet must hold the first page of a run of consecutive stapled pages. A
            // sheet that only continues or ends a run never starts a group here.
            if (jobPerPage != null && jobPerPage.Staple.IsEnabled &&
                this.ContainsStapleStart(newSheet, jobPerPage.PageList))
            {
                // With no held sheet, any run start opens a group.
                if (sheet == null)
                {
                    isStapling = true;
                }
                else
                {
                    JobPerPageSetData jobPerPage2 = this.GetJobPerPageSetData(sheet);
                    // With a held sheet, a run start opens a new group when the held sheet has no
                    // stapled per-page data, uses another finish mode, has another binding edge,
                    // marks its staple end, or when the current state is disabled. In every other
                    // case the incoming sheet joins the current group.
                    if (jobPerPage2 == null ||
                        (jobPerPage2 != null && jobPerPage2.Staple == null) ||
                        (jobPerPage2 != null && jobPerPage2.Staple != null && !jobPerPage2.Staple.IsEnabled))
                    {
                        isStapling = true;
                    }
                    else if (jobPerPage2.Staple.JobFinish != jobPerPage.Staple.JobFinish)
                    {
                        isStapling = true;
                    }
                    else if (jobPerPage2.Binding != null &&
                             jobPerPage.Binding != null &&
                             jobPerPage2.Binding.BindingEdge != jobPerPage.Binding.BindingEdge)
                    {
                        isStapling = true;
                    }
                    else if (jobPerPage2.StapleEnd == JobPerPageSetSchema.EStapleEndOption.End)
                    {
                        isStapling = true;
                    }
                    else if (!stapleOption.IsEnabled)
                    {
                        isStapling = true;
                    }
                }

                if (isStapling)
                {
                    // The warning starts and ends at the incoming sheet's number; later sends move
                    // its end page forward.
                    StapleDeviceWarning stapleDeviceWarning = new StapleDeviceWarning(null, null, false,
                        (uint)newSheet.SheetNum, (uint)newSheet.SheetNum, false);
                    // The new state takes its staple and binding from the per-page data rather
                    // than from the job-wide data, and its media from the incoming sheet's front
                    // side.
                    newStapleOption = new StapleFinishingState(GetControl(), jobPerPage.Staple, new BindingPositionSetting(jobPerPage.Binding),
                        this.GetMediaType(newSheet.FrontSide), this.GetMediaSizeData(newSheet.FrontSide),
                        this.GetMediaWeight(newSheet.FrontSide),
                        this.ToMediaSizeSetting(newSheet.Settings), stapleDeviceWarning,
                        new FoldLimitSetting(false));

                    // Same reference edge length rule as the job-wide state in InitStapleOption:
                    // the effective edge length along the media's feed direction.
                    MediaSizeSetting tempMedia =
                        newSheet.Settings.GetSetting(
                            SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                    EStapleBindingEdge tempBindingEdge = this.ToMediaFeedDirection(
                        tempMedia, BindingPositionEnum.Left);
                    newStapleOption.ReferenceStapleEdgeLength = this.GetSheetEffectiveEdgeLength(
                        tempMedia, tempBindingEdge);
                }
            }

            return isStapling;
        }

        /// <summary>
        /// Checks whether the staple group ends on the sheet.
        /// </summary>
        /// <param name="sheet">The held back sheet.</param>
        /// <param name="stapleOption">This stapleOption.</param>
        /// <param name="newSheet">The new sheet.</param>
        /// <returns>True if the staple group ends.</returns>
        private bool IsStapleEnd(IPreviewDocumentSheet sheet,
            StapleFinishingState stapleOption, IPreviewDocumentSheet newSheet)
        {
            bool isStapleEnd = false;
            // Per-page ends are ignored while the job-wide staple is enabled.
            if (stapleOptionForDelay != null && stapleOptionForDelay.Staple != null && stapleOptionForDelay.Staple.IsEnabled)
            {
                return isStapleEnd;
            }

            // True when the held sheet has stapled per-page data and the last page of any stapled
            // run lies on one of its non-cover sides.
            JobPerPageSetData jobPerPage = this.GetJobPerPageSetData(sheet);
            if (jobPerPage != null && jobPerPage.Staple.IsEnabled &&
                this.ContainsStapleEnd(sheet, jobPerPage.PageList))
            {
                isStapleEnd = true;
            }

            return isStapleEnd;
        }

        /// <summary>
        /// Creates a setting control.
        /// </summary>
        /// <returns>The setting control.</returns>
        private ISettingControl GetControl()
        {
            // Each finishing state gets its own new control, so switching off one group's stapling
            // does not touch another group's control.
            return new SettingControl();
        }

        /// <summary>
        /// Checks whether a page collection holds the page.
        /// </summary>
        /// <param name="pageCollection">The page collection.</param>
        /// <param name="pageNum">The pipeline page number.</param>
        /// <returns>True if the page is found.</returns>
        private bool ContainsPage(IEnumerable<KeyValuePair<IPreviewPage, Point>> pageCollection, int pageNum)
        {
            // Matches on VirtualPipelinePageNum, the page number that the per-page lists use. The
            // first match stops the scan, and an empty collection gives false.
            bool found = false;
            foreach (KeyValuePair<IPreviewPage, Point> pageItem in pageCollection)
            {
                IPreviewPage page = pageItem.Key;
                if (page.VirtualPipelinePageNum == pageNum)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Splits page numbers into runs of consecutive numbers.
        /// </summary>
        /// <param name="pageList">The page numbers.</param>
        /// <returns>The runs.</returns>
        private List<List<int>> ToContinues(IList<int> pageList)
        {
            // Splits the list, in its given order, into runs in which each number is the previous
            // one plus one. For example, [3,4,5,8,9,12] gives [3,4,5], [8,9] and [12]. An empty
            // list gives no runs, and a repeated or smaller number starts a new run. Because
            // previous starts at -1, the first number always opens a run, 0 included.
            List<List<int>> continues = new List<List<int>>();
            List<int> current = null;
            int previous = -1;
            foreach (int page in pageList)
            {
                if (previous >= 0 && previous + 1 == page)
                {
                    current.Add(page);
                }
                else
                {
                    current = new List<int>();
                    current.Add(page);
                    continues.Add(current);
                }

                previous = page;
            }

            return continues;
        }

        /// <summary>
        /// Checks whether a staple run starts on the sheet.
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet.</param>
        /// <param name="newSheet">The stapled page numbers.</param>
        /// <returns>True if a staple run starts on the sheet.</returns>
        private bool ContainsStapleStart(IPreviewDocumentSheet sheet,
            List<int> newSheet)
        {
            // A null page list means no stapled pages, so the result is false.
            bool IsStapling = false;
            if (newSheet != null)
            {
                // The first page of each run is looked up on the front side, then on the back
                // side. Cover print sides are skipped, so a run that begins on a cover print side
                // does not count. For runs [3,4,5] and [8,9], a sheet holding page 8 gives true
                // and one holding only page 4 gives false.
                List<List<int>> tempLists = this.ToContinues(newSheet);

                foreach (List<int> intList in tempLists)
                {
                    if (sheet.FrontSide != null &&
                         sheet.FrontSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                    {
                        IsStapling = this.ContainsPage(
                            sheet.FrontSide.PageCollection, intList[0]);
                        if (IsStapling)
                        {
                            break;
                        }
                    }

                    if (!IsStapling && sheet.BackSide != null &&
                         sheet.BackSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                    {
                        IsStapling = this.ContainsPage(
                            sheet.BackSide.PageCollection, intList[0]);
                        if (IsStapling)
                        {
                            break;
                        }
                    }
                }
            }

            return IsStapling;
        }

        /// <summary>
        /// Checks whether a staple run ends on the sheet.
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet.</param>
        /// <param name="newSheet">The stapled page numbers.</param>
        /// <returns>True if a staple run ends on the sheet.</returns>
        private bool ContainsStapleEnd(IPreviewDocumentSheet sheet,
          List<int> newSheet)
        {
            bool IsStapling = false;
            if (newSheet != null)
            {
                // Same scan as ContainsStapleStart, but with the last page of each run. For runs
                // [3,4,5] and [8,9], a sheet holding page 5 or page 9 gives true.
                List<List<int>> tempLists = this.ToContinues(newSheet);

                foreach (List<int> intList in tempLists)
                {
                    if (sheet.FrontSide != null &&
                         sheet.FrontSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                    {
                        IsStapling = this.ContainsPage(
                            sheet.FrontSide.PageCollection, intList[intList.Count - 1]);
                        if (IsStapling)
                        {
                            break;
                        }
                    }

                    if (!IsStapling && sheet.BackSide != null &&
                         sheet.BackSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                    {
                        IsStapling = this.ContainsPage(
                            sheet.BackSide.PageCollection, intList[intList.Count - 1]);
                        if (IsStapling)
                        {
                            break;
                        }
                    }
                }
            }

            return IsStapling;
        }

        /// <summary>
        /// Get finish data from the document model.
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet</param>
        /// <returns>The JobFinishData</returns>
        private JobFinishData GetFinishData(IPreviewDocumentSheet sheet)
        {
            JobFinishData tempFinishData = null;
            // Reads the finish data from the job-level settings of the fixed document sequence,
            // not from the sheet.
            this.documentModel.GetFixedDocumentSequence().Settings.Get(
                out tempFinishData);
            return tempFinishData;
        }

        /// <summary>
        /// Get fold data from the document model.
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet</param>
        /// <returns>The FoldData</returns>
        private JobFoldingData GetFoldData(IPreviewDocumentSheet sheet)
        {
            JobFoldingData tempFoldData = null;
            // Job-level fold data; InitStapleOption reads it once and caches it in foldData.
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out tempFoldData);
            return tempFoldData;
        }

        /// <summary>
        /// Selects JobPerPageSetData from sheet.
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet</param>
        /// <returns>The JobPerPageSetData </returns>
        private JobPerPageSetData GetJobPerPageSetData(IPreviewDocumentSheet sheet)
        {
            // The per-page set collection is loaded on first use and cached. While the load yields
            // null, it is tried again on each call.
            if (this.jobPerPageSetData == null)
            {
                this.documentModel.GetFixedDocumentSequence().Settings.Get(out this.jobPerPageSetData);
            }
            if (this.jobPerPageSetData != null)
            {
                JobPerPageSetData tempJobPerPageSetData = null;
                // Cover print sides are skipped. The first page, front side first, whose per-page
                // list holds an enabled staple entry decides the result, so a sheet that mixes
                // stapled and unstapled pages still returns the stapled data.
                if (sheet.FrontSide != null && sheet.FrontSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                {
                    foreach (IPreviewPage pageItem in sheet.FrontSide.PageCollection.Keys)
                    {
                        tempJobPerPageSetData = this.SelectStaple(this.jobPerPageSetData.GetJobPerPageSetDataList(
                            pageItem.VirtualPipelinePageNum));
                        if (tempJobPerPageSetData != null)
                        {
                            return tempJobPerPageSetData;
                        }
                    }
                }
                if (sheet.BackSide != null && sheet.BackSide.SheetSideType != EDocumentSheetSideType.CoverPrint)
                {
                    foreach (IPreviewPage pageItem in sheet.BackSide.PageCollection.Keys)
                    {
                        tempJobPerPageSetData = this.SelectStaple(this.jobPerPageSetData.GetJobPerPageSetDataList(
                            pageItem.VirtualPipelinePageNum));
                        if (tempJobPerPageSetData != null)
                        {
                            return tempJobPerPageSetData;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Selects staple data.
        /// </summary>
        /// <param name="jobPerPageSetDataList">The jobPerPageSet data list</param>
        /// <returns>The jobPerPageSet data of staple</returns>
        private JobPerPageSetData SelectStaple(IEnumerable<JobPerPageSetData> jobPerPageSetDataList)
        {
            if (jobPerPageSetDataList != null)
            {
                // Picks the first entry in list order whose staple is present and enabled; a null
                // list, or one with no such entry, gives null.
                foreach (JobPerPageSetData tempData in jobPerPageSetDataList)
                {
                    if (tempData.Staple != null && tempData.Staple.IsEnabled)
                    {
                        return tempData;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This method is used for converting degree to radian.
        /// </summary>
        /// <param name="degree">The degree.</param>
        /// <returns>The radian.</returns>
        private static double DegreeToRadian(double degree)
        {
            // For example, 90 degrees gives about 1.5708 radians. The staple geometry passes the
            // result to Math.Sin, Math.Cos and Math.Tan.
            return (degree * Math.PI) / 180.0;
        }
        #endregion

        #region Xki
        /// <summary>
        /// This method is used for creating stapleAreaInfo.
        /// </summary>
        /// <param name="stapleInfo">The StapleInfo.</param>
        /// <param name="widthError">The widthError.</param>
        /// <param name="lengthError">The lengthError.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>The StapleAreaInfo.</returns>
        private StapleAreaInfo CreateStapleAreaInfoV(StapleInfo stapleInfo, double widthError, double lengthError,
            double orientation)
        {
            // Grows the staple line into a tolerance box. The origin moves back by widthError
            // along X and by lengthError along Y, the length grows by widthError at both ends, and
            // the width is twice lengthError. For a staple at (100, 50) of length 40 with
            // widthError 3 and lengthError 5, the box starts at (97, 45), is 46 long and 10 wide.
            Point positionTemp = new Point(
                stapleInfo.Position.X - (widthError),
                stapleInfo.Position.Y - (lengthError));
            double lengthTemp = stapleInfo.Length + ((widthError) * 2);
            double widthTemp = (lengthError) * 2;

            return new StapleAreaInfo(positionTemp, lengthTemp, widthTemp, orientation, stapleInfo);
        }

        /// <summary>
        /// This method is used for creating stapleAreaInfo.
        /// </summary>
        /// <param name="stapleInfo">The StapleInfo.</param>
        /// <param name="widthError">The widthError.</param>
        /// <param name="lengthError">The lengthError.</param>
        /// <param name="orientation">The orientation.</param>
        /// <returns>The StapleAreaInfo.</returns>
        private StapleAreaInfo CreateStapleAreaInfoH(StapleInfo stapleInfo, double widthError, double lengthError,
            double orientation)
        {
            // Same as CreateStapleAreaInfoV except that the origin is not moved along Y. With the
            // same example values, the box starts at (97, 50), is 46 long and 10 wide.
            Point positionTemp = new Point(
                stapleInfo.Position.X - (widthError),
                stapleInfo.Position.Y);
            double lengthTemp = stapleInfo.Length + ((widthError) * 2);
            double widthTemp = (lengthError) * 2;

            return new StapleAreaInfo(positionTemp, lengthTemp, widthTemp, orientation, stapleInfo);
        }

        /// <summary>
        /// This method is used to ToStaple.
        /// </summary>
        /// <param name="sheetSide">the IPreviewDocumentSheetSide.</param>
        /// <param name="stapleOption">The StapleFinishingState.</param>
        /// <returns>The StapleSetting.</returns>
        private StapleSetting ToStaple(IPreviewDocumentSheetSide sheetSide,
            StapleFinishingState stapleOption)
        {
            int stapleDistance;
            // May throw StapleException when a limit check fails. stapleDistance comes back as the
            // device staple length for the group's finish mode.
            StaplePosition ret = GetStaplePosition(stapleOption, sheetSide, out stapleDistance);
            Size effectiveMeida = ToMediaSizeSetting(sheetSide.Settings).EffectiveMediaSize;
            StapleSetting tempStapleSetting;
            // The overload's bindingEdge parameter receives the media feed direction from
            // ToMediaFeedDirection, not the bound edge from ToEStapleBindingEdge.
            tempStapleSetting = ToStaple(stapleOption.Binding.BindingPosition,
                                            stapleOption.Staple.JobFinish, effectiveMeida,
                                            ret, stapleDistance, ToMediaSizeSetting(sheetSide.Settings).MediaOrientation,
                                            this.ToMediaFeedDirection(ToMediaSizeSetting(sheetSide.Settings),
                                            stapleOption.Binding.BindingPosition), stapleOption.StapleControl);

            return tempStapleSetting;
        }

        /// <summary>
        /// This method is used to ToStaple.
        /// </summary>
        /// <param name="bindingPosition">The bindingPosition.</param>
        /// <param name="stapleMode">The stapleMode.</param>
        /// <param name="effectiveMeida">The effectiveMeida.</param>
        /// <param name="ret">The ret.</param>
        /// <param name="stapleDistance">The stapleDistance.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="bindingEdge">The bindingEdge.</param>
        /// <param name="control">The setting control.</param>
        /// <returns>The StapleSetting.</returns>
        private StapleSetting ToStaple(BindingPositionEnum bindingPosition, JobFinishSchema.EJobFinishOption stapleMode,
            Size effectiveMeida, StaplePosition ret, int stapleDistance, OrientationEnum orientation,
            EStapleBindingEdge bindingEdge, ISettingControl control)
        {
            // The type set here never changes within this method, so front side staples come out
            // as ForDocument. ProcessDocumentPart switches sheets inside a group to ForDevice.
            StapleInfoType infoType = StapleInfoType.ForDocument;
            List<StapleAreaInfo> stapleAreaInfos =
                new List<StapleAreaInfo>();
            // Every staple in this method is drawn with the device staple length converted to
            // pixels. Positions are added up in the device values first and converted afterwards.
            double stapleLength = PrinterDeviceOperator.HundredthsToPixels(stapleDistance);
            switch (stapleMode)
            {
                case JobFinishSchema.EJobFinishOption.Right1Point:
                case JobFinishSchema.EJobFinishOption.Left1Point:
                case JobFinishSchema.EJobFinishOption.Left1PointZero:
                    Point tempPoint = new Point(0.0, 0.0);
                    double stapleOrientation = 90;
                    double radian = DegreeToRadian(stapleOrientation);
                    StapleInfo tempStapleInfo;
                    double widthError;
                    double lengthError;
                    // Parallel one-point staples lie along an edge. Where feed edge and
                    // orientation make the staple run along X, orientation 0 is used, with X taken
                    // from PointB and Y from PointC. Otherwise orientation 90 is used, with X from
                    // PointC and Y from PointB plus the staple length.
                    if (ret.OrientationType ==
                        EStapleOrientationType.Parallel)
                    {
                        if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                                        (orientation == OrientationEnum.Portrait)) ||
                                    (bindingEdge == EStapleBindingEdge.LongEdge &&
                                    (orientation == OrientationEnum.Landscape)))
                        {
                            stapleOrientation = 0;
                            radian = DegreeToRadian(stapleOrientation);
                            if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                (bindingPosition == BindingPositionEnum.Left ||
                                 bindingPosition == BindingPositionEnum.Top))
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                     bindingPosition == BindingPositionEnum.Left)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     (bindingPosition == BindingPositionEnum.Right ||
                                      bindingPosition == BindingPositionEnum.Top))
                            {
                                // Left1PointZero is measured from the right edge. The staple
                                // starts PointB plus its own length in from that edge, so its far
                                // end sits PointB from it. On a sheet 800 px wide, with PointB
                                // plus the length converting to 60 px, X is 740.
                                tempPoint = new Point(
                                    effectiveMeida.Width - (PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointB.Value + stapleDistance)),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                // With Bottom binding, Y is measured up from the bottom edge, so
                                // PointC gives the distance from that edge.
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    effectiveMeida.Height - (PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value)));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - (PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointB.Value + stapleDistance)),
                                    effectiveMeida.Height - (PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value)));
                            }
                            else
                            {
                                // A mode and binding pair not listed above throws
                                // ArgumentOutOfRangeException. That is not a StapleException, so
                                // the catch blocks in ProcessDocumentPart and FinalizeDocument do
                                // not handle it.
                                throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                            }
                        }
                        else if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                                    (orientation == OrientationEnum.Landscape)) ||
                                (bindingEdge == EStapleBindingEdge.LongEdge &&
                                (orientation == OrientationEnum.Portrait)))
                        {
                            stapleOrientation = 90;
                            radian = DegreeToRadian(stapleOrientation);
                            if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                (bindingPosition == BindingPositionEnum.Left ||
                                 bindingPosition == BindingPositionEnum.Top))
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                     bindingPosition == BindingPositionEnum.Left)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     (bindingPosition == BindingPositionEnum.Right ||
                                      bindingPosition == BindingPositionEnum.Top))
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value));
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                            }
                        }
                        // For both parallel orientations, the box takes widthError from PointB's
                        // margin and lengthError from PointC's margin.
                        tempStapleInfo = new StapleInfo(tempPoint, stapleLength);
                        widthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin);
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.ErrorMargin);
                    }
                    else if (ret.OrientationType ==
                        EStapleOrientationType.Diagonal)
                    {
                        // A diagonal staple is centred on the corner offsets PointB (X) and PointA
                        // (Y), and its start point is half the length back along the angle.
                        // stapleDistance / 2 is integer division, so 105 gives 52. With 100 and 45
                        // degrees, X is PointB minus about 35.4 and Y is PointA plus about 35.4,
                        // before conversion.
                        if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                             stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                            (bindingPosition == BindingPositionEnum.Left ||
                             bindingPosition == BindingPositionEnum.Top))
                        {
                            stapleOrientation = ret.OrientationAngle;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            tempPoint = new Point(PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value -
                                ((stapleDistance / 2) * Math.Cos(radian))),
                                PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                                ((stapleDistance / 2) * Math.Sin(radian))));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 (bindingPosition == BindingPositionEnum.Right ||
                                  bindingPosition == BindingPositionEnum.Top))
                        {
                            // Right-side placement mirrors the angle to 180 minus it and measures
                            // X from the right edge. The offsets still use the unmirrored angle,
                            // and the X offset is added rather than subtracted.
                            stapleOrientation = 180 - ret.OrientationAngle;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double rightX = effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value);
                            tempPoint = new Point(rightX + PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Cos(radian)),
                                PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                                ((stapleDistance / 2) * Math.Sin(radian))));
                        }
                        else if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                                  stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                                 bindingPosition == BindingPositionEnum.Bottom)
                        {
                            // Bottom binding negates the angle and measures Y up from the bottom
                            // edge, so the Y offset is subtracted rather than added.
                            stapleOrientation = ret.OrientationAngle * -1;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double bottomY = effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointA.Value);
                            tempPoint = new Point(PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value - ((stapleDistance / 2) * Math.Cos(radian))),
                                bottomY - PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Sin(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 bindingPosition == BindingPositionEnum.Bottom)
                        {
                            // Right side and bottom at once: the mirrored angle is negated, and
                            // both coordinates are measured from the far edges.
                            stapleOrientation = (180 - ret.OrientationAngle) * -1;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double bottomY = effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value);
                            double rightX = effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value);
                            tempPoint = new Point(rightX + PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Cos(radian)), bottomY -
                                PrinterDeviceOperator.HundredthsToPixels((stapleDistance / 2) * Math.Sin(radian)));
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                        }

                        tempStapleInfo = new StapleInfo(tempPoint, stapleLength);
                        // The diagonal of the tolerance box spans twice each corner margin, and
                        // widthError works out to 2A times 2B divided by that diagonal. With
                        // margins 3 for PointA and 4 for PointB, the diagonal is sqrt(6² + 8²) =
                        // 10, widthError is 0.6 × 8 = 4.8 and lengthError is 5, all before
                        // conversion to pixels.
                        double tempDiagonalLine = Math.Sqrt(Math.Pow(ret.PointA.ErrorMargin * 2, 2.0) +
                            Math.Pow(ret.PointB.ErrorMargin * 2, 2.0));
                        widthError = Math.Sin(Math.Acos((ret.PointB.ErrorMargin * 2) /
                            tempDiagonalLine)) * (ret.PointB.ErrorMargin * 2);
                        widthError = PrinterDeviceOperator.HundredthsToPixels(widthError);
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(tempDiagonalLine / 2);
                    }
                    else
                    {
                        // Orientation types other than Parallel and Diagonal throw
                        // ArgumentOutOfRangeException, which the StapleException handlers do not
                        // catch.
                        throw new ArgumentOutOfRangeException(Resources.NotSupportDimensionType);
                    }

                    stapleAreaInfos.Add(this.CreateStapleAreaInfoV(
                        tempStapleInfo, widthError, lengthError, stapleOrientation));
                    break;

                case JobFinishSchema.EJobFinishOption.Any2Point:
                    Point[] pointBC = new Point[2];
                    double[] widthErrors = new double[2];
                    double[] lengthErrors = new double[2];
                    double hOrientation = 0.0;
                    // && binds tighter than ||, so this reads as (ShortEdge and Portrait) or
                    // (LongEdge and Landscape), the same test as in the one-point case.
                    if (bindingEdge == EStapleBindingEdge.ShortEdge &&
                                (orientation == OrientationEnum.Portrait) ||
                        (bindingEdge == EStapleBindingEdge.LongEdge &&
                        (orientation == OrientationEnum.Landscape)))
                    {
                        // Two staples along X need a Top or Bottom binding. Left or Right throws
                        // StapleException UnsupportedMediaSize, which the callers turn into a
                        // warning.
                        if (bindingPosition == BindingPositionEnum.Left ||
                            bindingPosition == BindingPositionEnum.Right)
                        {
                            throw new StapleException(StapleException.EStapleOptionWarning.UnsupportedMediaSize, null);
                        }
                        else if (bindingPosition == BindingPositionEnum.Top)
                        {
                            hOrientation = 0;
                            // Both staples are measured from the right edge: the first sits PointB
                            // plus the staple length in, the second a further PointC in. With
                            // width 800 px, PointB plus length converting to 60 px, and PointB
                            // plus PointC plus length converting to 360 px, the X values are 740
                            // and 440.
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance),
                                        PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value));
                            pointBC[1] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + ret.PointC.Value + stapleDistance), pointBC[0].Y);
                        }
                        else if (bindingPosition == BindingPositionEnum.Bottom)
                        {
                            hOrientation = 0;
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance),
                                        effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                        ret.PointA.Value));
                            pointBC[1] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value +
                                ret.PointC.Value + stapleDistance), pointBC[0].Y);
                        }
                    }
                    else if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                        (orientation == OrientationEnum.Landscape)) ||
                        (bindingEdge == EStapleBindingEdge.LongEdge &&
                        (orientation == OrientationEnum.Portrait)))
                    {
                        // Two staples along Y need a Left or Right binding, and Top or Bottom
                        // throws UnsupportedMediaSize. X is PointA from the left or from the right
                        // edge, and the two Y values step by PointB and PointC as above.
                        if (bindingPosition == BindingPositionEnum.Top ||
                                    bindingPosition == BindingPositionEnum.Bottom)
                        {
                            throw new StapleException(StapleException.EStapleOptionWarning.UnsupportedMediaSize, null);
                        }
                        else if (bindingPosition == BindingPositionEnum.Left)
                        {
                            hOrientation = 90;
                            pointBC[0] =
                                new Point(PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value), PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance));
                            pointBC[1] =
                                new Point(pointBC[0].X, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + ret.PointC.Value + stapleDistance));
                        }
                        else if (bindingPosition == BindingPositionEnum.Right)
                        {
                            hOrientation = 90;
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value), PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance));
                            pointBC[1] =
                                new Point(pointBC[0].X,
                                           PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value +
                                            ret.PointC.Value +
                                            stapleDistance));
                        }
                    }

                    // The second staple's along-edge tolerance adds PointC's margin to PointB's,
                    // because its position stacks both offsets. Both staples use PointA's margin
                    // for the across-edge tolerance.
                    widthErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin);
                    widthErrors[1] = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin +
                        ret.PointC.ErrorMargin);
                    lengthErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin);
                    lengthErrors[1] = lengthErrors[0];
                    for (int i = 0; i < 2; i++)
                    {
                        StapleAreaInfo stapleAreaTemp = this.CreateStapleAreaInfoV(
                            new StapleInfo(pointBC[i], stapleLength), widthErrors[i],
                            lengthErrors[i], hOrientation);
                        stapleAreaInfos.Add(stapleAreaTemp);
                    }

                    break;
                case JobFinishSchema.EJobFinishOption.Center:
                    Point[] pointAB = new Point[2];
                    double[] widthsErrors = new double[2];
                    double[] lengthsErrors = new double[2];
                    double vOrientation = 0.0;
                    // Center staples sit on the sheet's centre line. On a sheet wider than tall,
                    // they stand at half the width, rotated 90, with Y at PointA plus the length
                    // and then a further PointB. Otherwise they lie at half the height, with X
                    // measured the same way from the right edge.
                    if (effectiveMeida.Width > effectiveMeida.Height)
                    {
                        vOrientation = 90.0;
                        pointAB[0] = new Point(effectiveMeida.Width / 2, PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value + stapleDistance));
                        pointAB[1] = new Point(pointAB[0].X, PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value + ret.PointB.Value + stapleDistance));
                    }
                    else
                    {
                        vOrientation = 0.0;
                        pointAB[0] = new Point(effectiveMeida.Width -
                            (PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value + stapleDistance)),
                                                effectiveMeida.Height / 2);
                        pointAB[1] = new Point(effectiveMeida.Width -
                            (PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                            ret.PointB.Value + stapleDistance)), pointAB[0].Y);
                    }

                    widthsErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin);
                    widthsErrors[1] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin +
                        ret.PointB.ErrorMargin);
                    // The across tolerance is half of PointC's value itself, not a margin; with
                    // PointC 10, the box is 10 wide in total, 5 each way, before conversion.
                    lengthsErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value / 2.0);
                    lengthsErrors[1] = lengthsErrors[0];
                    for (int i = 0; i < 2; i++)
                    {
                        // The H variant keeps Y unshifted for both centre staples.
                        StapleAreaInfo stapleAreaTemp = this.CreateStapleAreaInfoH(
                            new StapleInfo(pointAB[i], stapleLength), widthsErrors[i],
                            lengthsErrors[i], vOrientation);
                        stapleAreaInfos.Add(stapleAreaTemp);
                    }

                    break;
                // Any other finish mode, None included, yields a setting with an empty list of
                // staple areas.
                default:
                    break;
            }

            // The finish mode's enum member name is passed as the setting's text.
            return new StapleSetting(control, infoType, stapleAreaInfos,
                stapleMode.ToString());
        }

        /// <summary>
        /// This method is used to create the staple fold setting.
        /// </summary>
        /// <param name="sheetSide">The sheetSide.</param>
        /// <param name="stapleOption">The stapleOption.</param>
        /// <param name="isFrontSide">The isFrontSide.</param>
        /// <returns>The StapleSetting.</returns>
        private StapleSetting ToStapleFoldSetting(IPreviewDocumentSheetSide sheetSide, StapleFinishingState stapleOption, bool isFrontSide)
        {
            int stapleDistance;
            StaplePosition ret = GetStaplePosition(stapleOption, sheetSide, out stapleDistance);
            Size effectiveMeida = ToMediaSizeSetting(sheetSide.Settings).EffectiveMediaSize;
            return ToStapleFoldSetting(stapleOption.Binding.BindingPosition, stapleOption.Staple.JobFinish,
                effectiveMeida, ret, isFrontSide, stapleOption.StapleControl);
        }

        private StapleSetting ToStapleFoldSetting(
            BindingPositionEnum bindingPosition,
            JobFinishSchema.EJobFinishOption stapleMode,
            Size effectiveMeida,
            StaplePosition ret,
            bool isFrontSide,
            ISettingControl control)
        {
            List<StapleAreaInfo> stapleAreaInfos =
                new List<StapleAreaInfo>();
            double foldLength = 0;
            double stapleLength = 0;
            Point position;
            double stapleOrientation;
            double radian;
            StapleInfo tempStapleInfo;
            double widthError;
            double lengthError;
            switch (stapleMode)
            {
                case JobFinishSchema.EJobFinishOption.Right1Point:
                case JobFinishSchema.EJobFinishOption.Left1Point:
                case JobFinishSchema.EJobFinishOption.Left1PointZero:
                    stapleOrientation = 90;
                    radian = DegreeToRadian(stapleOrientation);
                    if (ret.OrientationType ==
                        EStapleOrientationType.Parallel)
                    {
                        stapleOrientation = 90;
                        radian = DegreeToRadian(stapleOrientation);
                        stapleLength = effectiveMeida.Height;
                        if ((isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Right1Point) ||
                            (isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) ||
                            (!isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero))
                        {
                            position = new Point(
                                PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value), effectiveMeida.Height);
                        }
                        else
                        {
                            position = new Point(
                                effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                effectiveMeida.Height);
                        }

                        tempStapleInfo = new StapleInfo(position, stapleLength);
                        widthError = 0;
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.ErrorMargin);
                    }
                    else if (ret.OrientationType ==
                        EStapleOrientationType.Diagonal)
                    {
                        radian = DegreeToRadian(ret.OrientationAngle);
                        foldLength = ret.PointA.Value / Math.Sin(radian) + ret.PointB.Value / Math.Cos(radian);
                        stapleLength = PrinterDeviceOperator.HundredthsToPixels(foldLength);
                        if ((isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                bindingPosition == BindingPositionEnum.Left) ||
                            (isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                bindingPosition == BindingPositionEnum.Left) ||
                            (!isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                bindingPosition == BindingPositionEnum.Right))
                        {
                            stapleOrientation = ret.OrientationAngle;
                            position = new Point(0, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if ((isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                    bindingPosition == BindingPositionEnum.Right) ||
                                 (!isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                    bindingPosition == BindingPositionEnum.Left) ||
                                 (!isFrontSide && stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                    bindingPosition == BindingPositionEnum.Left))
                        {
                            stapleOrientation = 180 - ret.OrientationAngle;
                            position = new Point(effectiveMeida.Width, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                 ((isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (!isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = ret.OrientationAngle;
                            position = new Point(0, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                 ((!isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = ret.OrientationAngle * -1;
                            position = new Point(0, effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                 ((isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (!isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = ret.OrientationAngle;
                            position = new Point(0, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1Point &&
                                 ((!isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = ret.OrientationAngle * -1;
                            position = new Point(0, effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 ((isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (!isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = 180 - ret.OrientationAngle;
                            position = new Point(effectiveMeida.Width, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 ((!isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                  (isFrontSide && bindingPosition == BindingPositionEnum.Bottom)))
                        {
                            stapleOrientation = (180 - ret.OrientationAngle) * -1;
                            position = new Point(effectiveMeida.Width, effectiveMeida.Height -
                                PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value + ret.PointB.Value * Math.Tan(radian)));
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                        }

                        tempStapleInfo = new StapleInfo(position, stapleLength);
                        widthError = 0;
                        double tempDiagonalLine = Math.Sqrt(Math.Pow(ret.PointA.ErrorMargin * 2, 2.0) +
                            Math.Pow(ret.PointB.ErrorMargin * 2, 2.0));
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(tempDiagonalLine / 2);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException(Resources.NotSupportDimensionType);
                    }

                    stapleAreaInfos.Add(this.CreateStapleAreaInfoV(
                        tempStapleInfo, widthError, lengthError, stapleOrientation));
                    break;

                case JobFinishSchema.EJobFinishOption.Any2Point:
                    position = default(Point);
                    stapleOrientation = 0;
                    switch (bindingPosition)
                    {
                        case BindingPositionEnum.Left:
                        case BindingPositionEnum.Right:
                            stapleLength = effectiveMeida.Height;
                            stapleOrientation = 90;
                            if ((isFrontSide && bindingPosition == BindingPositionEnum.Left) ||
                                (!isFrontSide && bindingPosition == BindingPositionEnum.Right))
                            {
                                position = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value), effectiveMeida.Height);
                            }
                            else
                            {
                                position = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value),
                                    effectiveMeida.Height);
                            }

                            break;
                        case BindingPositionEnum.Top:
                        case BindingPositionEnum.Bottom:
                            stapleLength = effectiveMeida.Width;
                            stapleOrientation = 0;
                            if ((isFrontSide && bindingPosition == BindingPositionEnum.Top) ||
                                (!isFrontSide && bindingPosition == BindingPositionEnum.Bottom))
                            {
                                position = new Point(0, PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value));
                            }
                            else
                            {
                                position = new Point(0,
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value));
                            }

                            break;
                    }

                    widthError = 0;
                    lengthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin);
                    stapleAreaInfos.Add(this.CreateStapleAreaInfoV(
                        new StapleInfo(position, stapleLength), widthError, lengthError, stapleOrientation));
                    break;
                case JobFinishSchema.EJobFinishOption.Center:
                    if (effectiveMeida.Width > effectiveMeida.Height)
                    {
                        stapleOrientation = 90;
                        stapleLength = effectiveMeida.Height;
                        position = new Point(effectiveMeida.Width / 2, effectiveMeida.Height);
                    }
                    else
                    {
                        stapleOrientation = 0;
                        stapleLength = effectiveMeida.Width;
                        position = new Point(0, effectiveMeida.Height / 2);
                    }

                    widthError = 0;
                    lengthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value / 2.0);
                    stapleAreaInfos.Add(this.CreateStapleAreaInfoH(
                        new StapleInfo(position, stapleLength), widthError, lengthError, stapleOrientation));
                    break;
                default:
                    break;
            }

            return new StapleSetting(control, StapleInfoType.ForDevice, stapleAreaInfos,
                stapleMode.ToString());
        }

        /// <summary>
        /// This method is used to create the staple setting of a back side.
        /// </summary>
        /// <param name="sheetSide">the IPreviewDocumentSheetSide.</param>
        /// <param name="stapleOption">The StapleFinishingState.</param>
        /// <returns>The StapleSetting.</returns>
        private StapleSetting ToBackSideStaple(IPreviewDocumentSheetSide sheetSide,
            StapleFinishingState stapleOption)
        {
            int stapleDistance;
            // Same inputs and limit checks as ToStaple, including the StapleException that
            // GetStaplePosition can throw; only the geometry of the overload differs.
            StaplePosition ret = GetStaplePosition(stapleOption, sheetSide, out stapleDistance);
            Size effectiveMeida = ToMediaSizeSetting(sheetSide.Settings).EffectiveMediaSize;
            return ToBackSideStaple(stapleOption.Binding.BindingPosition,
                                    stapleOption.Staple.JobFinish, effectiveMeida,
                                    ret, stapleDistance, ToMediaSizeSetting(sheetSide.Settings).MediaOrientation,
                                    this.ToMediaFeedDirection(ToMediaSizeSetting(sheetSide.Settings),
                                    stapleOption.Binding.BindingPosition), stapleOption.StapleControl);
        }

        /// <summary>
        /// This method is used to create the staple setting of a back side.
        /// </summary>
        /// <param name="bindingPosition">The bindingPosition.</param>
        /// <param name="stapleMode">The stapleMode.</param>
        /// <param name="effectiveMeida">The effectiveMeida.</param>
        /// <param name="ret">The ret.</param>
        /// <param name="stapleDistance">The stapleDistance.</param>
        /// <param name="orientation">The orientation.</param>
        /// <param name="bindingEdge">The bindingEdge.</param>
        /// <param name="control">The setting control.</param>
        /// <returns>The StapleSetting.</returns>
        private StapleSetting ToBackSideStaple(BindingPositionEnum bindingPosition, JobFinishSchema.EJobFinishOption stapleMode,
            Size effectiveMeida, StaplePosition ret, int stapleDistance, OrientationEnum orientation,
            EStapleBindingEdge bindingEdge, ISettingControl control)
        {
            List<StapleAreaInfo> stapleAreaInfos =
                new List<StapleAreaInfo>();
            // Back side marks mirror the front side: Left and Right bindings flip X about the
            // sheet width, and Top and Bottom bindings flip Y about its height. For example, front
            // Right1Point with Top binding places the staple at (PointB, PointC), while the back
            // side places it at (PointB, height minus PointC).
            double stapleLength = PrinterDeviceOperator.HundredthsToPixels(stapleDistance);
            switch (stapleMode)
            {
                case JobFinishSchema.EJobFinishOption.Right1Point:
                case JobFinishSchema.EJobFinishOption.Left1Point:
                case JobFinishSchema.EJobFinishOption.Left1PointZero:
                    Point tempPoint = new Point(0.0, 0.0);
                    double stapleOrientation = 90;
                    double radian = DegreeToRadian(stapleOrientation);
                    StapleInfo tempStapleInfo;
                    double widthError;
                    double lengthError;
                    if (ret.OrientationType ==
                        EStapleOrientationType.Parallel)
                    {
                        if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                                        (orientation == OrientationEnum.Portrait)) ||
                                    (bindingEdge == EStapleBindingEdge.LongEdge &&
                                    (orientation == OrientationEnum.Landscape)))
                        {
                            stapleOrientation = 0;
                            radian = DegreeToRadian(stapleOrientation);
                            if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                                 stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                                bindingPosition == BindingPositionEnum.Left)
                            {
                                // Left binding seen from the back: X is measured from the right
                                // edge, so the staple's far end sits PointB from that edge.
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointB.Value + stapleDistance),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Right)
                            {
                                // Right binding seen from the back: X is simply PointB from the
                                // left edge.
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Top)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Top)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointB.Value + stapleDistance),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointB.Value + stapleDistance),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value));
                            }
                            else
                            {
                                // An unlisted mode and binding pair throws
                                // ArgumentOutOfRangeException, which the StapleException handlers
                                // do not catch.
                                throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                            }
                        }
                        else if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                                    (orientation == OrientationEnum.Landscape)) ||
                                (bindingEdge == EStapleBindingEdge.LongEdge &&
                                (orientation == OrientationEnum.Portrait)))
                        {
                            stapleOrientation = 90;
                            radian = DegreeToRadian(stapleOrientation);
                            if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                                 stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                                bindingPosition == BindingPositionEnum.Left)
                            {
                                // A vertical one-point staple on the back with Left binding: X is
                                // PointC in from the right edge, and Y is PointB plus the staple
                                // length.
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Right)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Top)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Top)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                     bindingPosition == BindingPositionEnum.Bottom)
                            {
                                tempPoint = new Point(
                                    effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value),
                                    PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value + stapleDistance));
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                            }
                        }
                        tempStapleInfo = new StapleInfo(tempPoint, stapleLength);
                        widthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin);
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.ErrorMargin);
                    }
                    else if (ret.OrientationType ==
                        EStapleOrientationType.Diagonal)
                    {
                        // Back side diagonal staples use the same centring as the front side: half
                        // the staple length, from integer division, is moved along the angle from
                        // the corner offsets. The angle is mirrored or negated to match the
                        // flipped corner.
                        if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                             stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                            bindingPosition == BindingPositionEnum.Left)
                        {
                            // Left binding moves to the right edge: the mirrored angle is used,
                            // and X is the front side value measured from the right edge instead
                            // of the left.
                            stapleOrientation = 180 - ret.OrientationAngle;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            tempPoint = new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value - ((stapleDistance / 2) * Math.Cos(radian))),
                                PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                                ((stapleDistance / 2) * Math.Sin(radian))));
                        }
                        else if ((stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                  bindingPosition == BindingPositionEnum.Right) ||
                                 (stapleMode == JobFinishSchema.EJobFinishOption.Right1Point &&
                                  bindingPosition == BindingPositionEnum.Bottom))
                        {
                            // These two pairs use the front side's left-and-top form unchanged.
                            stapleOrientation = ret.OrientationAngle;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            tempPoint = new Point(PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value -
                                ((stapleDistance / 2) * Math.Cos(radian))),
                                PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                                ((stapleDistance / 2) * Math.Sin(radian))));
                        }
                        else if ((stapleMode == JobFinishSchema.EJobFinishOption.Right1Point ||
                                  stapleMode == JobFinishSchema.EJobFinishOption.Left1Point) &&
                                 bindingPosition == BindingPositionEnum.Top)
                        {
                            // Top binding on the back is placed against the bottom edge with the
                            // negated angle, and the Y offset is subtracted.
                            stapleOrientation = ret.OrientationAngle * -1;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double bottomY = effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                    ret.PointA.Value);
                            tempPoint = new Point(PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value - ((stapleDistance / 2) * Math.Cos(radian))),
                                bottomY - PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Sin(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 bindingPosition == BindingPositionEnum.Top)
                        {
                            stapleOrientation = (180 - ret.OrientationAngle) * -1;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double bottomY = effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value);
                            double rightX = effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value);
                            tempPoint = new Point(rightX + PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Cos(radian)), bottomY -
                                PrinterDeviceOperator.HundredthsToPixels((stapleDistance / 2) * Math.Sin(radian)));
                        }
                        else if (stapleMode == JobFinishSchema.EJobFinishOption.Left1PointZero &&
                                 bindingPosition == BindingPositionEnum.Bottom)
                        {
                            stapleOrientation = ret.OrientationAngle * -1;
                            radian = DegreeToRadian(ret.OrientationAngle);
                            double bottomY = effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value);
                            tempPoint = new Point(PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value - ((stapleDistance / 2) * Math.Cos(radian))),
                                bottomY - PrinterDeviceOperator.HundredthsToPixels(
                                (stapleDistance / 2) * Math.Sin(radian)));
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException(Resources.NotSupportUJITExType);
                        }

                        tempStapleInfo = new StapleInfo(tempPoint, stapleLength);
                        // Same diagonal tolerance as on the front side: with corner margins 3 and
                        // 4, widthError is 4.8 and lengthError is 5 before conversion.
                        double tempDiagonalLine = Math.Sqrt(Math.Pow(ret.PointA.ErrorMargin * 2, 2.0) +
                            Math.Pow(ret.PointB.ErrorMargin * 2, 2.0));
                        widthError = Math.Sin(Math.Acos((ret.PointB.ErrorMargin * 2) /
                            tempDiagonalLine)) * (ret.PointB.ErrorMargin * 2);
                        widthError = PrinterDeviceOperator.HundredthsToPixels(widthError);
                        lengthError = PrinterDeviceOperator.HundredthsToPixels(tempDiagonalLine / 2);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException(Resources.NotSupportDimensionType);
                    }

                    stapleAreaInfos.Add(this.CreateStapleAreaInfoV(
                        tempStapleInfo, widthError, lengthError, stapleOrientation));
                    break;

                case JobFinishSchema.EJobFinishOption.Any2Point:
                    Point[] pointBC = new Point[2];
                    double[] widthErrors = new double[2];
                    double[] lengthErrors = new double[2];
                    double hOrientation = 0.0;
                    if (bindingEdge == EStapleBindingEdge.ShortEdge &&
                                (orientation == OrientationEnum.Portrait) ||
                        (bindingEdge == EStapleBindingEdge.LongEdge &&
                        (orientation == OrientationEnum.Landscape)))
                    {
                        // As on the front side, two staples along X need Top or Bottom binding,
                        // but here Bottom takes PointA from the top edge and Top takes it from the
                        // bottom edge.
                        if (bindingPosition == BindingPositionEnum.Left ||
                            bindingPosition == BindingPositionEnum.Right)
                        {
                            throw new StapleException(StapleException.EStapleOptionWarning.UnsupportedMediaSize, null);
                        }
                        else if (bindingPosition == BindingPositionEnum.Bottom)
                        {
                            hOrientation = 0;
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance),
                                        PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value));
                            pointBC[1] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + ret.PointC.Value + stapleDistance), pointBC[0].Y);
                        }
                        else if (bindingPosition == BindingPositionEnum.Top)
                        {
                            hOrientation = 0;
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance),
                                        effectiveMeida.Height - PrinterDeviceOperator.HundredthsToPixels(
                                        ret.PointA.Value));
                            pointBC[1] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value +
                                ret.PointC.Value + stapleDistance), pointBC[0].Y);
                        }
                    }
                    else if ((bindingEdge == EStapleBindingEdge.ShortEdge &&
                        (orientation == OrientationEnum.Landscape)) ||
                        (bindingEdge == EStapleBindingEdge.LongEdge &&
                        (orientation == OrientationEnum.Portrait)))
                    {
                        // Along Y, Right binding takes PointA from the left edge and Left binding
                        // takes it from the right edge, the reverse of the front side.
                        if (bindingPosition == BindingPositionEnum.Top ||
                                    bindingPosition == BindingPositionEnum.Bottom)
                        {
                            throw new StapleException(StapleException.EStapleOptionWarning.UnsupportedMediaSize, null);
                        }
                        else if (bindingPosition == BindingPositionEnum.Right)
                        {
                            hOrientation = 90;
                            pointBC[0] =
                                new Point(PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value), PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance));
                            pointBC[1] =
                                new Point(pointBC[0].X, PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + ret.PointC.Value + stapleDistance));
                        }
                        else if (bindingPosition == BindingPositionEnum.Left)
                        {
                            hOrientation = 90;
                            pointBC[0] =
                                new Point(effectiveMeida.Width - PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointA.Value), PrinterDeviceOperator.HundredthsToPixels(
                                ret.PointB.Value + stapleDistance));
                            pointBC[1] =
                                new Point(pointBC[0].X,
                                           PrinterDeviceOperator.HundredthsToPixels(ret.PointB.Value +
                                            ret.PointC.Value +
                                            stapleDistance));
                        }
                    }

                    widthErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin);
                    widthErrors[1] = PrinterDeviceOperator.HundredthsToPixels(ret.PointB.ErrorMargin +
                        ret.PointC.ErrorMargin);
                    lengthErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin);
                    lengthErrors[1] = lengthErrors[0];
                    for (int i = 0; i < 2; i++)
                    {
                        StapleAreaInfo stapleAreaTemp = this.CreateStapleAreaInfoV(
                            new StapleInfo(pointBC[i], stapleLength), widthErrors[i],
                            lengthErrors[i], hOrientation);
                        stapleAreaInfos.Add(stapleAreaTemp);
                    }

                    break;
                case JobFinishSchema.EJobFinishOption.Center:
                    Point[] pointAB = new Point[2];
                    double[] widthsErrors = new double[2];
                    double[] lengthsErrors = new double[2];
                    double vOrientation = 0.0;
                    // Back side centre staples add no staple length step. On a sheet wider than
                    // tall, they stand at half the width, rotated -90, at PointA and PointA plus
                    // PointB from the top. Otherwise they lie at half the height, at those offsets
                    // from the left edge.
                    if (effectiveMeida.Width > effectiveMeida.Height)
                    {
                        vOrientation = -90.0;
                        pointAB[0] = new Point(effectiveMeida.Width / 2, PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value));
                        pointAB[1] = new Point(pointAB[0].X, PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value + ret.PointB.Value));
                    }
                    else
                    {
                        vOrientation = 0.0;
                        pointAB[0] = new Point(PrinterDeviceOperator.HundredthsToPixels(
                            ret.PointA.Value), effectiveMeida.Height / 2);
                        pointAB[1] = new Point(PrinterDeviceOperator.HundredthsToPixels(ret.PointA.Value +
                            ret.PointB.Value), pointAB[0].Y);
                    }

                    widthsErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin);
                    widthsErrors[1] = PrinterDeviceOperator.HundredthsToPixels(ret.PointA.ErrorMargin +
                        ret.PointB.ErrorMargin);
                    // As on the front side, the across tolerance is half of PointC's value, shared
                    // by both staples.
                    lengthsErrors[0] = PrinterDeviceOperator.HundredthsToPixels(ret.PointC.Value / 2.0);
                    lengthsErrors[1] = lengthsErrors[0];
                    for (int i = 0; i < 2; i++)
                    {
                        StapleAreaInfo stapleAreaTemp = this.CreateStapleAreaInfoH(
                            new StapleInfo(pointAB[i], stapleLength), widthsErrors[i],
                            lengthsErrors[i], vOrientation);
                        stapleAreaInfos.Add(stapleAreaTemp);
                    }

                    break;
                default:
                    break;
            }

            // Back side settings are always typed BackStaple here; ProcessDocumentPart switches
            // middle sheets of a group to ForDevice.
            return new StapleSetting(control, StapleInfoType.BackStaple, stapleAreaInfos,
                stapleMode.ToString());
        }

        /// <summary>
        /// This method is used for getting StaplePosition.
        /// </summary>
        /// <param name="stapleOption">StapleFinishingState.</param>
        /// <param name="side">The sheet side.</param>
        /// <param name="stapleDistance">The staple length.</param>
        /// <returns>StaplePosition.</returns>
        private StaplePosition GetStaplePosition(StapleFinishingState stapleOption, IPreviewDocumentSheetSide side, out int stapleDistance)
        {
            EStaplePaperErrorType paperError = EStaplePaperErrorType.StapleNoError;
            int maxSheetCount;
            bool isInboard = false;

            // The device staple info is looked up once and cached. Without it no staple can be
            // placed, so FinisherNotAvailable is thrown with the deviceName field.
            IPrinterDeviceStapleInfo stapleInfo = this.GetDeviceStapleInfo(stapleOption, out isInboard);
            if (stapleInfo == null)
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.FinisherNotAvailable,
                    this.deviceName);
            }

            EStapleMode stapleMode = this.ToEStapleMode(stapleOption.Staple.JobFinish);
            // The staple length for the mode comes back through stapleDistance. The geometry
            // methods also use it as the drawn staple length.
            stapleDistance = stapleInfo.GetStapleLength(stapleMode);

            // Media type and weight come from the group state, which InitStapleOption refreshes
            // from the latest incoming sheet. The media size is read from the side being stapled.
            PageMediaTypeData mediaType = stapleOption.MediaType;
            JobMediaWeightData mediaWeight = stapleOption.MediaWeight;

            MediaSizeSetting mediaSize = ToMediaSizeSetting(
                side.Settings);
            PageMediaSizeData mediaSizeData = mediaSize.MediaSizePTData;

            EPrintMode printMode = ToPrintMode(side);
            BindingPositionEnum bindingPosition =
                stapleOption.Binding.BindingPosition;
            EStaplePositionSide stapleSide;
            // Only Left1Point asks the device for back side positions; every other mode uses the
            // near side.
            if (stapleOption.Staple.JobFinish ==
                    JobFinishSchema.EJobFinishOption.Left1Point)
            {
                stapleSide = EStaplePositionSide.BackSide;
            }
            else
            {
                stapleSide = EStaplePositionSide.NearSide;
            }

            EStapleBindingEdge bindingEdge;
            EStapleBindingEdge mediaFeedDirection;

            PageMediaSizeData mediaSizeTemp = mediaSizeData;
            // Center stapling needs every sheet of the group in the media size the state accepts;
            // any other size throws MediaSizeNotMatched.
            if (stapleMode == EStapleMode.CenterStapleMode && !stapleOption.IsSameMediaSize(mediaSizeTemp))
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.MediaSizeNotMatched, null);
            }

            // Center stapling always binds on the short edge. The other modes derive the edge from
            // orientation and binding position; for example, Portrait with Left binding gives
            // LongEdge.
            if (stapleMode == EStapleMode.CenterStapleMode)
            {
                bindingEdge = EStapleBindingEdge.ShortEdge;
            }
            else
            {
                bindingEdge = this.ToEStapleBindingEdge(mediaSize, bindingPosition);
            }

            mediaFeedDirection = ToMediaFeedDirection(mediaSize, bindingPosition);

            // Two staples on a long bound edge of short edge fed media throw UnsupportedMediaSize,
            // named with the localized paper size.
            if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Any2Point &&
                mediaFeedDirection == EStapleBindingEdge.ShortEdge &&
                bindingEdge == EStapleBindingEdge.LongEdge)
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                    LocalizationData.QueryOutputPaperSize(mediaSizeData.PageMediaSize));
            }

            // Left1Point has further rules for two pairs of media size names from the string
            // table. The first pair passes only with short edge feed, Landscape and Left binding.
            // For the second pair, long edge feed needs Portrait and Left binding, and short edge
            // feed needs Top or Left binding.
            if (stapleOption.Staple.JobFinish == JobFinishSchema.EJobFinishOption.Left1Point)
            {
                if (mediaSizeData.PageMediaSize == StringTable.DecodeTextAt4054Len10() ||
                    mediaSizeData.PageMediaSize == StringTable.DecodeTextAt828Len38())
                {
                    if (mediaFeedDirection != EStapleBindingEdge.ShortEdge ||
                        mediaSize.MediaOrientation != OrientationEnum.Landscape ||
                        stapleOption.Binding.BindingPosition != BindingPositionEnum.Left)
                    {
                        throw new StapleException(
                            StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                            LocalizationData.QueryOutputPaperSize(mediaSizeData.PageMediaSize));
                    }
                }
                else if (mediaSizeData.PageMediaSize == StringTable.DecodeTextAt1908Len10() ||
                         mediaSizeData.PageMediaSize == StringTable.DecodeTextAt346Len36())
                {
                    if ((mediaFeedDirection == EStapleBindingEdge.LongEdge &&
                            (mediaSize.MediaOrientation != OrientationEnum.Portrait ||
                             stapleOption.Binding.BindingPosition != BindingPositionEnum.Left)) ||
                        (mediaFeedDirection == EStapleBindingEdge.ShortEdge &&
                            stapleOption.Binding.BindingPosition != BindingPositionEnum.Top &&
                            stapleOption.Binding.BindingPosition != BindingPositionEnum.Left))
                    {
                        throw new StapleException(
                            StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                            LocalizationData.QueryOutputPaperSize(mediaSizeData.PageMediaSize));
                    }
                }
            }

            // Orientation is always passed as landscape, the one orientation the device's staple
            // positions are stored under; orientation is handled by the callers through
            // bindingEdge and mediaFeedDirection.
            RawStaplePosition rawStaplePosition =
                            stapleInfo.GetRawStaplePosition(
                                stapleMode,
                                printMode,
                                stapleSide,
                                OrientationEnum.Landscape,
                                bindingEdge,
                                mediaFeedDirection,
                                mediaSizeData,
                                isInboard,
                                out paperError);

            // Only the unsupported paper size and unsupported feed edge errors throw, both as
            // UnsupportedMediaSize; any other error value carries on to the checks below.
            if (paperError != EStaplePaperErrorType.StapleNoError)
            {
                if (paperError == EStaplePaperErrorType.UnsupportedPaperSize)
                {
                    throw new StapleException(
                        StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                        LocalizationData.QueryOutputPaperSize(mediaSizeData.PageMediaSize));
                }
                else if (paperError == EStaplePaperErrorType.UnsupportedFeedEdge)
                {
                    throw new StapleException(
                        StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                        LocalizationData.QueryOutputPaperSize(mediaSizeData.PageMediaSize));
                }
            }

            // IsSameEdgeLength of the group state has to accept this side's feed edge length, or
            // MediaWidthNotMatched is thrown. For a side of 210000 by 297000 microns with short
            // edge feed, the length is 210000.
            int stapleLength = GetSheetEffectiveEdgeLength(mediaSize, mediaFeedDirection);
            if (!stapleOption.IsSameEdgeLength(stapleLength))
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.MediaWidthNotMatched,
                    null);
            }

            // The sheet count limit depends on media size, weight and type, on the edge length,
            // and on whether the job is statically folded.
            SheetLimitSpecifier sheetLimitSepcifier =
                new SheetLimitSpecifier(mediaSizeData,
                                        mediaWeight, mediaType);
            bool useFinisherSpecificationSettingByMedia = false;
            maxSheetCount = stapleInfo.GetSheetCountLimit(stapleMode,
                sheetLimitSepcifier, printMode, stapleLength, this.HasStaticFold(stapleOption, side),
                out useFinisherSpecificationSettingByMedia);

            // When the device reports a media-specific finisher setting, size, weight and type are
            // checked in that order, each with its own StapleException. If all three pass,
            // ArgumentOutOfRangeException is thrown, so this path never returns a position.
            if (useFinisherSpecificationSettingByMedia)
            {
                if (!stapleInfo.IsValid(stapleMode,
                    mediaSizeData, printMode))
                {
                    throw new StapleException(
                        StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                        LocalizationData.QueryOutputPaperSize(
                        mediaSizeData.PageMediaSize));
                }
                if (!stapleInfo.IsValid(stapleMode,
                    mediaWeight, printMode))
                {
                    throw new StapleException(
                        StapleException.EStapleOptionWarning.UnsupportedMediaWeight,
                        mediaWeight.JobMediaWeight);
                }

                if (!stapleInfo.IsValid(stapleMode,
                    mediaType, stapleLength, this.HasStaticFold(stapleOption, side), printMode))
                {
                    throw new StapleException(
                        StapleException.EStapleOptionWarning.UnsupportedMediaType,
                        LocalizationData.QueryMediaType(mediaType.PageMediaType));
                }

                throw new ArgumentOutOfRangeException(
                    Resources.UseFinisherSpecificationSettingByMediaWarning);
            }

            // The limit is stored on the group before the check, so SendSheetWithStapleWarning can
            // report the same number in a later fold warning.
            stapleOption.MaxSheetCount = maxSheetCount;

            // Throws MaxSheetCountExceeded, with the limit as text, once the group has reached its
            // limit. The caller's catch then finalizes a non-center group.
            if (stapleOption.IsSheetCountLimitReached)
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.MaxSheetCountExceeded,
                    stapleOption.MaxSheetCount.ToString());
            }

            // Resolves the raw device position into the final offsets and orientation type for
            // this feed direction and media.
            StaplePosition ret =
                stapleInfo.GetStaplePosition(stapleMode,
                                                   mediaFeedDirection,
                                                   mediaSizeData,
                                                   rawStaplePosition);
            // Left1Point supports only edge-parallel staples; a diagonal result throws
            // UnsupportedMediaSize.
            if (stapleOption.Staple.JobFinish ==
                    JobFinishSchema.EJobFinishOption.Left1Point &&
                ret.OrientationType !=
                    EStapleOrientationType.Parallel)
            {
                throw new StapleException(
                    StapleException.EStapleOptionWarning.UnsupportedMediaSize,
                    LocalizationData.QueryOutputPaperSize(
                    mediaSizeData.PageMediaSize));
            }

            return ret;
        }

        /// <summary>
        /// Gets the effective edge length of the sheet.
        /// </summary>
        /// <param name="mediaSize">The mediasize.</param>
        /// <param name="bindingEdge">The binding edge.</param>
        /// <returns>The edge length in microns.</returns>
        private int GetSheetEffectiveEdgeLength(MediaSizeSetting mediaSize, EStapleBindingEdge bindingEdge)
        {
            // The short edge is the smaller of effective width and height, and the long edge the
            // larger; 210000 by 297000 microns gives 210000 and 297000. Square media gives the
            // same value for both, and any other edge value returns 0.
            if (bindingEdge == EStapleBindingEdge.ShortEdge)
            {
                if (mediaSize.EffectiveMediaSizeHeightInMicrons <
                        mediaSize.EffectiveMediaSizeWidthInMicrons)
                {
                    return mediaSize.EffectiveMediaSizeHeightInMicrons;
                }
                else
                {
                    return mediaSize.EffectiveMediaSizeWidthInMicrons;
                }
            }
            else if (bindingEdge == EStapleBindingEdge.LongEdge)
            {
                if (mediaSize.EffectiveMediaSizeHeightInMicrons <
                        mediaSize.EffectiveMediaSizeWidthInMicrons)
                {
                    return mediaSize.EffectiveMediaSizeWidthInMicrons;
                }
                else
                {
                    return mediaSize.EffectiveMediaSizeHeightInMicrons;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the effective edge length of the sheet at the binding position.
        /// </summary>
        /// <param name="mediaSize">The mediasize.</param>
        /// <param name="bindingPosition">Binding side.</param>
        /// <returns>The edge length in microns.</returns>
        private int GetSheetEffectiveEdgeLength(MediaSizeSetting mediaSize, BindingPositionEnum bindingPosition)
        {
            if (bindingPosition == BindingPositionEnum.Left ||
                bindingPosition == BindingPositionEnum.Right)
            {
                return mediaSize.EffectiveMediaSizeHeightInMicrons;
            }
            else
            {
                return mediaSize.EffectiveMediaSizeWidthInMicrons;
            }
        }

        /// <summary>
        /// To convert to FoldSetting.
        /// </summary>
        /// <param name="sheetSide">The sheet</param>
        /// <param name="isFrontSide">The front side.</param>
        /// <returns>To return a foldsetting.</returns>
        private FoldSetting ToFolder(IPreviewDocumentSheetSide sheetSide, bool isFrontSide)
        {
            // Builds the center staple fold lines for one side from fixed fold positions and fold
            // types. The side must carry a media size setting.
            MediaSizeSetting mediaSize = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            List<FoldPosition> foldPosition = this.ToFoldPosistion(mediaSize);
            List<FoldTypeEnum> foldType = this.ToFoldType();
            List<FoldInfo> foldInfos = new List<FoldInfo>();
            Point beginPosition = new Point(0, 0);
            Point endPosition = new Point(0, 0);
            Point cachePosition = beginPosition;

            // The loop runs Count minus one times, so with the two positions that ToFoldPosistion
            // returns, a single fold line is built from the first entry.
            for (int i = 0; i < foldPosition.Count - 1; i++)
            {
                FoldPosition tempFoldPosition = foldPosition[i];
                ErrorMargin errorMargin = new ErrorMargin(0, 0);
                ErrorMargin boundaryErrorMargin = new ErrorMargin(0, 0);
                // With zero margins, as ToFoldPosistion sets them, both error ranges stay at 0
                // each way, and the boundary band has zero size.
                if (tempFoldPosition.AlignmentErrorMargin > 0)
                {
                    errorMargin = new ErrorMargin((int)tempFoldPosition.AlignmentErrorMargin * -1,
                                                  (int)tempFoldPosition.AlignmentErrorMargin);
                }

                if (tempFoldPosition.SizeErrorMargin > 0)
                {
                    boundaryErrorMargin = new ErrorMargin((int)tempFoldPosition.SizeErrorMargin * -1,
                                                          (int)tempFoldPosition.SizeErrorMargin);
                }

                double length = 0;
                double width = 0;
                double positionX = 0;
                double positionY = 0;
                Point boundaryOriginPoint = beginPosition;
                // Landscape media gets a vertical fold line at the converted FoldSize past the
                // previous line, running down to the effective height. Any other orientation gets
                // a horizontal line across the width. The boundary band is centred on the line:
                // its size is the full span of both margins, half on each side.
                if (mediaSize.MediaOrientation == OrientationEnum.Landscape)
                {
                    beginPosition.X =
                        cachePosition.X + PrinterDeviceOperator.HundredthsToPixels(tempFoldPosition.FoldSize);
                    endPosition.Y = mediaSize.EffectiveMediaSize.Height;
                    endPosition.X = beginPosition.X;
                    length =
                        PrinterDeviceOperator.HundredthsToPixels(boundaryErrorMargin.Maximum + errorMargin.Maximum -
                        (boundaryErrorMargin.Minimum + errorMargin.Minimum));
                    width = mediaSize.EffectiveMediaSize.Height;
                    boundaryOriginPoint = new Point(beginPosition.X - (length / 2), beginPosition.Y);
                    positionY = mediaSize.EffectiveMediaSize.Height;
                    positionX = PrinterDeviceOperator.HundredthsToPixels(tempFoldPosition.FoldSize);
                }
                else
                {
                    beginPosition.Y =
                        cachePosition.Y + PrinterDeviceOperator.HundredthsToPixels(tempFoldPosition.FoldSize);
                    endPosition.Y = beginPosition.Y;
                    endPosition.X = mediaSize.EffectiveMediaSize.Width;
                    width =
                        PrinterDeviceOperator.HundredthsToPixels(boundaryErrorMargin.Maximum + errorMargin.Maximum -
                        (boundaryErrorMargin.Minimum + errorMargin.Minimum));
                    length = mediaSize.EffectiveMediaSize.Width;
                    boundaryOriginPoint = new Point(beginPosition.X, beginPosition.Y - (width / 2));
                    positionY = PrinterDeviceOperator.HundredthsToPixels(tempFoldPosition.FoldSize);
                    positionX = mediaSize.EffectiveMediaSize.Width;
                }

                // Back side folds swap C and Z, so the first fold, Z on the front, becomes C on
                // the back.
                FoldTypeEnum tempFoldType = foldType[i];
                if (!isFrontSide)
                {
                    tempFoldType = this.ReverseFoldType(tempFoldType);
                }

                FoldInfo tempFoldInfo =
                    new FoldInfo(beginPosition, endPosition, boundaryOriginPoint,
                                 length, width, tempFoldType,
                                 positionX, positionY);
                // Point is a value type, so this copy fixes the current line as the base from
                // which the next fold offset is measured.
                cachePosition = beginPosition;
                foldInfos.Add(tempFoldInfo);
            }

            // Every fold setting built here is enabled and uses CenterStapled mode with the
            // PreTimingModeForFoldingXyMode type.
            FoldSetting foldSetting = new FoldSetting(true, foldInfos,
                EFoldMode.CenterStapled,
                EFoldModeType.PreTimingModeForFoldingXyMode,
                0);
            return foldSetting;
        }

        /// <summary>
        /// To convert to reverse Foldtype.
        /// </summary>
        /// <param name="foldType">FoldType.</param>
        /// <returns>The reverse foldtype.</returns>
        private FoldTypeEnum ReverseFoldType(FoldTypeEnum foldType)
        {
            // C and Z trade places; N and every other type come back unchanged.
            if (foldType == FoldTypeEnum.C)
            {
                return FoldTypeEnum.Z;
            }
            else if (foldType == FoldTypeEnum.Z)
            {
                return FoldTypeEnum.C;
            }
            else
            {
                return foldType;
            }
        }

        /// <summary>
        /// To convert to foldPosition.
        /// </summary>
        /// <param name="mediaSize">Mediasize.</param>
        /// <returns>The fold positions.</returns>
        private List<FoldPosition> ToFoldPosistion(MediaSizeSetting mediaSize)
        {
            List<FoldPosition> foldPosition = new List<FoldPosition>();
            // Builds two identical positions with zero margins, each with FoldSize at half of
            // MediaSizeHeightInMicrons.
            for (int i = 0; i < 2; i++)
            {
                FoldPosition tempFoldPosition = new FoldPosition();
                tempFoldPosition.AlignmentErrorMargin = 0;
                tempFoldPosition.SizeErrorMargin = 0;
                tempFoldPosition.FoldSize = (double)(mediaSize.MediaSizeHeightInMicrons / 2);
                foldPosition.Add(tempFoldPosition);
            }

            return foldPosition;
        }

        /// <summary>
        /// To change to Folder type.
        /// </summary>
        /// <returns>FoldType.</returns>
        private List<FoldTypeEnum> ToFoldType()
        {
            // Fixed order: Z for the first fold line, then N, indexed in step with the fold
            // positions.
            List<FoldTypeEnum> listEnum = new List<FoldTypeEnum>();
            listEnum.Add(FoldTypeEnum.Z);
            listEnum.Add(FoldTypeEnum.N);
            return listEnum;
        }

        /// <summary>
        /// To convert to EStapleSheetOrientation.
        /// </summary>
        /// <param name="size">MediaSize.</param>
        /// <returns>The EStapleSheetOrientation.</returns>
        private EStapleSheetOrientation ToEStapleSheetOrientation(Size size)
        {
            return (size.Height > size.Width
                        ? EStapleSheetOrientation.Landscape
                        : EStapleSheetOrientation.Portrait);
        }

        /// <summary>
        /// To convert to the media feed direction.
        /// </summary>
        /// <param name="mediaSize">The mediasize.</param>
        /// <param name="position">Binding side.</param>
        /// <returns>The EStapleBindingEdge type.</returns>
        private EStapleBindingEdge ToMediaFeedDirection(
                                        MediaSizeSetting mediaSize,
                                        BindingPositionEnum position)
        {
            // The feed direction comes from the device for the media's namespace and name. LEF
            // maps to LongEdge, and every other result maps to ShortEdge.
            JobFeedDirectionSchema.EJobFeedDirectionOption tempFeedDir =
                this.deviceInfo.GetFeedDirectionFromMediaSize(mediaSize.MediaSizeNamespace,
                mediaSize.MediaSizeName);

            EStapleBindingEdge retBindingEdge = EStapleBindingEdge.ShortEdge;
            if (tempFeedDir ==
                JobFeedDirectionSchema.EJobFeedDirectionOption.LEF)
            {
                retBindingEdge = EStapleBindingEdge.LongEdge;
            }

            return retBindingEdge;
        }

        /// <summary>
        /// To convert to EStapleBindingEdge.
        /// </summary>
        /// <param name="mediaSize">The mediasize.</param>
        /// <param name="position">Binding side.</param>
        /// <returns>The EStapleBindingEdge type.</returns>
        private EStapleBindingEdge ToEStapleBindingEdge(
                                        MediaSizeSetting mediaSize,
                                        BindingPositionEnum position)
        {
            // The bound edge is long when the binding runs along the sheet's longer side: Portrait
            // with Left or Right, or Landscape with Top or Bottom. Every other pair, such as
            // Portrait with Top, gives ShortEdge.
            if ((mediaSize.MediaOrientation == OrientationEnum.Portrait &&
                (position == BindingPositionEnum.Left ||
                      position == BindingPositionEnum.Right)) ||
                (mediaSize.MediaOrientation == OrientationEnum.Landscape &&
                      (position == BindingPositionEnum.Top ||
                      position == BindingPositionEnum.Bottom)))
            {
                return EStapleBindingEdge.LongEdge;
            }
            else
            {
                return EStapleBindingEdge.ShortEdge;
            }
        }
        #endregion

        #region new staple point mode
        /// <summary>
        /// All three one-point options map to OneStapleMode, Any2Point to TwoStapleMode and Center
        /// to CenterStapleMode; anything else, None included, falls back to OneStapleMode.
        /// </summary>
        private EStapleMode ToEStapleMode(JobFinishSchema.EJobFinishOption e)
        {
            switch (e)
            {
                case JobFinishSchema.EJobFinishOption.Right1Point:
                case JobFinishSchema.EJobFinishOption.Left1Point:
                case JobFinishSchema.EJobFinishOption.Left1PointZero:
                    return EStapleMode.OneStapleMode;
                case JobFinishSchema.EJobFinishOption.Any2Point:
                    return EStapleMode.TwoStapleMode;
                case JobFinishSchema.EJobFinishOption.Center:
                    return EStapleMode.CenterStapleMode;
                default:
                    return EStapleMode.OneStapleMode;
            }
        }

        private EPrintMode ToPrintMode(IPreviewDocumentSheetSide sheetSide)
        {
            // Always Normal; the side is not inspected.
            EPrintMode tempPrintMode = EPrintMode.Normal;

            return tempPrintMode;
        }

        /// <summary>
        /// Looks up the device staple info once, with the finish mode of the first state that asks,
        /// and caches it together with the inboard binder flag. Later states with another finish
        /// mode reuse that first lookup. The result is null while no state has been passed.
        /// </summary>
        private IPrinterDeviceStapleInfo GetDeviceStapleInfo(StapleFinishingState stapleOption, out bool isInboard)
        {
            JobFinishSchema.EJobFinishOption jobFinishOption =
                            JobFinishSchema.EJobFinishOption.None;
            if (this.stapleDeviceInfo == null)
            {
                if (stapleOption != null)
                {
                    jobFinishOption = stapleOption.Staple.JobFinish;
                    this.stapleDeviceInfo = this.deviceInfo.GetDeviceStapleInfo(
                                this.ToEStapleMode(jobFinishOption),
                                jobFinishOption, out this.isInboardBinder);
                }
            }

            isInboard = this.isInboardBinder;
            return this.stapleDeviceInfo;
        }

        /// <summary>
        /// Returns the print ticket media size data of the side's media size setting, so the side
        /// has to carry a MediaSizeSetting.
        /// </summary>
        private PageMediaSizeData GetMediaSizeData(IPreviewDocumentSheetSide sheetSide)
        {
            MediaSizeSetting mediaSize = sheetSide.Settings.GetSetting(
                                            SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            return mediaSize.MediaSizePTData;
        }

        /// <summary>
        /// For a side marked FrontBackSameMediaType, the first of its pages whose fixed page
        /// settings name a media type decides. Otherwise, or when no page names one, the media type
        /// of the side's input tray, taken from the device info, is used.
        /// </summary>
        private PageMediaTypeData GetMediaType(IPreviewDocumentSheetSide sheetSide)
        {
            PageMediaTypeData result = null;
            if (sheetSide.SheetSideType == EDocumentSheetSideType.FrontBackSameMediaType)
            {
                foreach (IPreviewPage pageItem in sheetSide.PageCollection.Keys)
                {
                    IXpsPrintSettings printSettings =
                                this.documentModel.GetFixedDocumentSequence()
                                .GetFixedDocument(pageItem.FixedDocumentUri).GetFixedPage(
                                pageItem.FixedPageUri).Settings;
                    printSettings.Get(out result);
                    if (result != null)
                    {
                        break;
                    }
                }
            }

            if (result == null)
            {
                InputBinSetting inputBinSetting =
                    sheetSide.Settings.GetSetting(SettingNameEnum.InputBinSetting) as InputBinSetting;
                IPrinterDeviceTrayInfo trayInfo =
                    this.deviceInfo.GetDeviceInputTray(inputBinSetting.TrayName);
                result = trayInfo.MediaType;
            }

            return result;
        }

        /// <summary>
        /// Turns a media type into weight data: the converter supplies the minimum and maximum
        /// weight for the type, and JobMediaWeight carries the media type value itself.
        /// </summary>
        private JobMediaWeightData GetJobMediaWeight(PageMediaTypeData pageMediaType)
        {
            int minMediaWeight;
            int maxMediaWeight;
            MediaTypeToMediaWeightConverter.GetMinMaxWeight(
                        pageMediaType.PageMediaType,
                        out minMediaWeight, out maxMediaWeight);
            return new JobMediaWeightData()
            {
                JobMediaWeight = pageMediaType.PageMediaType,
                WeightRangeMin = minMediaWeight,
                WeightRangeMax = maxMediaWeight
            };
        }

        /// <summary>
        /// The weight is derived from the media type rather than read from a weight setting, so it
        /// follows the same page-then-tray lookup as GetMediaType.
        /// </summary>
        private JobMediaWeightData GetMediaWeight(IPreviewDocumentSheetSide sheetSide)
        {
            PageMediaTypeData pageMediaType = this.GetMediaType(sheetSide);
            return this.GetJobMediaWeight(pageMediaType);
        }

        private bool MatchCoverSetting(IPreviewDocumentSheetSide sheetSide)
        {
            CoverSetting covorSetting = sheetSide.Settings.GetSetting(
                SettingNameEnum.CoverSetting) as CoverSetting;
            if ((covorSetting != null) && ((covorSetting.CoverType == CoverTypeEnum.FrontCoverPrint) ||
                                    (covorSetting.CoverType == CoverTypeEnum.FrontCover)))
            {
                return covorSetting.Enabled;
            }

            return false;
        }

        private bool MatchCoverSetting2(IPreviewDocumentSheetSide sheetSide)
        {
            CoverSetting covorSetting = sheetSide.Settings.GetSetting(
                SettingNameEnum.CoverSetting) as CoverSetting;
            if ((covorSetting != null) && ((covorSetting.CoverType == CoverTypeEnum.BackCoverPrint) ||
                                    (covorSetting.CoverType == CoverTypeEnum.BackCover)))
            {
                return covorSetting.Enabled;
            }

            return false;
        }

        private bool MatchPostInsertCoverSetting(IPreviewDocumentSheetSide sheetSide)
        {
            PostInsertCoverSetting postInsertCoverSetting = sheetSide.Settings.GetSetting(
                SettingNameEnum.PostInsertCoverSetting) as PostInsertCoverSetting;

            return ((postInsertCoverSetting != null) &&
                (postInsertCoverSetting.CoverType == CoverTypeEnum.FrontCover) &&
                (postInsertCoverSetting.Enabled));
        }

        private bool MatchPostInsertCoverSetting2(IPreviewDocumentSheetSide sheetSide)
        {
            PostInsertCoverSetting postInsertCoverSetting = sheetSide.Settings.GetSetting(
                SettingNameEnum.PostInsertCoverSetting) as PostInsertCoverSetting;

            return ((postInsertCoverSetting != null) &&
                (postInsertCoverSetting.CoverType == CoverTypeEnum.BackCover) &&
                (postInsertCoverSetting.Enabled));
        }

        /// <summary>
        /// Used only for the job-wide state; the as cast gives null when the side has no binding
        /// position setting.
        /// </summary>
        private BindingPositionSetting GetBindingPosition(IPreviewDocumentSheetSide sheetSide)
        {
            return sheetSide.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
        }

        /// <summary>
        /// Reads the media size setting from any settings handler; the as cast gives null when the
        /// setting is missing or of another type.
        /// </summary>
        private MediaSizeSetting ToMediaSizeSetting(ISettingHandler settings)
        {
            MediaSizeSetting retMediaSize = null;
            retMediaSize = settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            return retMediaSize;
        }

        private RotationSetting GetRotation(IPreviewDocumentSheetSide sheetSide)
        {
            RotationSetting rotation = sheetSide.Settings.GetSetting(
                SettingNameEnum.RotationSetting) as RotationSetting;
            return rotation;
        }
        #endregion
    }
}
