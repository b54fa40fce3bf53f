/*
 * Adds simulated punch holes to preview sheets as they pass through the device pipeline, and
 * records punch warnings for sheet ranges. Document settings are forwarded unchanged. On the first
 * sheet, job punch, folding, feed direction and per-page-set data are read and the device punch
 * info is looked up. Each sheet is matched to a per-page set, or else to the job-wide punch data.
 * It is validated against the device limits, given front and back PunchedHoleSetting objects, and
 * sent to the consumer. Warnings are held per contiguous section of sheets and flushed when the
 * section changes or the document is finalized.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Punch;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.XpsDocument;


using SettingsData = PrintTicketLib.Device.PrintSettingsData;

namespace WELTAREL.DeviceSimulation.Operators.PrinterFinisher
{
    /// <summary>
    /// Operations to do Punch Simulation
    /// </summary>
    public class PunchOperator : PrinterDeviceOperator
    {
        #region Member variolable
        /// <summary>
        /// Job Punch Data
        /// </summary>
        private SettingsData.JobPunchData jobPunchData;

        /// <summary>
        /// Job Folding Data
        /// </summary>
        private SettingsData.JobFoldingData jobFoldingData;

        /// <summary>
        /// Job Feed Direction Data
        /// </summary>
        private SettingsData.JobFeedDirectionData jobFeedDirectionData;

        /// <summary>
        /// PunchLimitSetting for the job
        /// </summary>
        private PunchLimitSetting jobPunchLimitSetting;

        /// <summary>
        /// Job Per Page Set Collection Data
        /// </summary>
        private SettingsData.JobPerPageSetCollectionData jobPerPageSetCollectionData;

        /// <summary>
        /// PunchDeviceWarning for the job
        /// </summary>
        private PunchDeviceWarning jobDeviceWarning;

        /// <summary>
        /// Job Per Page set Data
        /// </summary>
        private SettingsData.JobPerPageSetData jobPerpagesetData;

        /// <summary>
        /// PunchLimitSetting for the PunchedHoleSettings
        /// </summary>
        private PunchLimitSetting punchLimitSetting;

        /// <summary>
        /// PunchDeviceWarning for the section
        /// </summary>
        private PunchDeviceWarning deviceWarning;

        /// <summary>
        /// start of section in sheet level
        /// </summary>
        private uint startOfSection;

        /// <summary>
        /// end of section in sheet level
        /// </summary>
        private uint endOfSection;

        /// <summary>
        /// Confirmation for first section
        /// </summary>
        private bool isFirstSectionGot = true;

        /// <summary>
        /// finisher or punch unit device name
        /// </summary>
        private string deviceName;

        /// <summary>
        /// PunchInfo for the selected finisher object
        /// </summary>
        private IPrinterDevicePunchInfo punchInfo;
        
        /// <summary>
        /// Document level setting
        /// </summary>
        private IWritableSettings writableSettings;
        
        /// <summary>
        /// Temporary warning object
        /// </summary>
        private IPrinterDevicePipelineWarnings warning;

        /// <summary>
        /// Filled by the out argument of GetDevicePunchInfo in InitializeDocument.
        /// </summary>
        private bool isopp;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of PunchSimulator
        /// </summary>
        /// <param name="provider"> Document Provider</param>
        /// <param name="consumer"> Document Consumer</param>
        /// <param name="xpsDocumentModel"> XPS Document Model</param>
        /// <param name="pipelineControl">The PrinterDevicePipelineManagerControl to control this device</param>
        /// <param name="printerDeviceInfo">The device information of the device</param>
        /// <param name="printerDeviceWarnings">The PrinterDevicePipelineWarnings to record warning of this device</param>
        public PunchOperator(IDeviceDocumentProvider provider,
                            IDeviceDocumentConsumer consumer,
                            IXpsDocumentModel xpsDocumentModel,
                            IPrinterDevicePipelineManagerControl pipelineControl,
                            IPrinterDeviceInfo printerDeviceInfo,
                            IPrinterDevicePipelineWarnings printerDeviceWarnings)
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
            // The base constructor does not take the warnings collection, so it is kept here for
            // AddWarning; if it is null, AddWarning records nothing.
            this.warning = printerDeviceWarnings;
        }
        #endregion

        #region Abstract Method Implementation

        /// <summary>
        /// ProcessDocumentPart method to process document part, forwards the document setting objects.
        /// </summary>
        /// <param name="documentSettings">IWritableSettings type document setting objects to be processed</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // Punching only changes sheets, so document-level settings go downstream as they are.
            this.writableSettings = documentSettings;
            // Send document
            this.documentConsumer.SendDocumentSettings(documentSettings);
        }
        /// <summary>
        /// ProcessDocumentPart method to process document part, This method adds punched hole setting to document sheet.
        /// </summary>
        /// <param name="documentSheet">IWritablePreviewDocumentSheet type document sheet to be processed</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // The flag is still true only until the end of the first call, so the job settings and
            // punch info are loaded exactly once, before any sheet is classified.
            if (isFirstSectionGot)
            {
                InitializeDocument();
            }

            // Null means no page on either side of this sheet belongs to a per-page set, so the
            // job-wide branch below is used.
            SettingsData.JobPerPageSetData sectionPerPageData = GetSectionPerPageSetData(documentSheet);
            SettingsData.JobPunchData punchData = null;
            PunchLimitSetting limitSetting = null;
           
            // A sheet holding a page of a per-page set is punched as that set says, with the limit
            // of its section; every other sheet takes the job-wide punch data and limit.
            if (sectionPerPageData != null)
            {             
                // A per-page set replaces the job punch data for its sheets, even if the job
                // itself has punching set to None.
                punchData = sectionPerPageData.Punch;
                // A new section starts when the sheet's set differs from the one being tracked,
                // including the move from job-wide sheets into a set.
                if (jobPerpagesetData == null || !jobPerpagesetData.Equals(sectionPerPageData))
                {
                    // Before switching, any warning gathered for the previous section is written
                    // out with that section's sheet range.
                    if (jobDeviceWarning != null)
                    {
                        AddWarning(jobDeviceWarning, startOfSection, endOfSection);
                        // When the previous section was job-wide, its warning is also kept in
                        // deviceWarning, so later job-wide sheets carry it on after the set ends.
                        if (jobPerpagesetData == null)
                        {
                            deviceWarning = jobDeviceWarning;
                        }
                    }
                    jobPerpagesetData = sectionPerPageData;
                    // Each per-page section gets its own fresh limit, so a media-type failure in
                    // one set does not stop punching in a later set.
                    jobPunchLimitSetting = new PunchLimitSetting(false);
                    jobDeviceWarning = null;
                    // Sheet numbers are cast to uint; the section range is from this sheet until
                    // the section changes again.
                    startOfSection = (uint)documentSheet.SheetNum;
                }
                // The end is moved forward on every sheet of the section, so it always names the
                // last sheet seen so far.
                endOfSection = (uint)documentSheet.SheetNum;
                limitSetting = jobPunchLimitSetting;
            }
            else
            {
                punchData = jobPunchData;
                // All job-wide sheets share the one punchLimitSetting made in InitializeDocument,
                // so once it is marked exceeded, no later job-wide sheet is punched.
                limitSetting = punchLimitSetting;
                // Returning from a per-page set to job-wide sheets closes the set's section,
                // writes its warning and opens a new section at this sheet.
                if (jobPerpagesetData != null)
                {
                    if (jobDeviceWarning != null)
                    {
                        AddWarning(jobDeviceWarning, startOfSection, endOfSection);
                    }

                    jobPerpagesetData = null;
                    jobDeviceWarning = null;
                    startOfSection = (uint)documentSheet.SheetNum;
                }

                // These two copies keep deviceWarning and jobDeviceWarning pointing at the same
                // job-wide warning. deviceWarning is non-null from InitializeDocument, so
                // jobDeviceWarning is always set here. A warning made by a failure on an earlier
                // job-wide sheet is carried into later job-wide sections.
                if (jobDeviceWarning != null)
                {
                    deviceWarning = jobDeviceWarning;
                }

                if (deviceWarning != null)
                {
                    jobDeviceWarning = deviceWarning;
                }
                
                // Only on the very first sheet does a job-wide section start here; later job-wide
                // sheets only extend the end.
                if (isFirstSectionGot)
                {
                    startOfSection = (uint)documentSheet.SheetNum;
                }
                endOfSection = (uint)documentSheet.SheetNum;
            }
                    
            // Punching is tried only when there is punch data, its option is not None, and this
            // section's limit has not been marked exceeded; in every other case the sheet passes
            // through untouched.
            if (punchData != null && punchData.JobPunch != global::PrintTicketLib.Device.PrintTicketSchema.JobPunchSchema.EJobPunchOption.None && !limitSetting.IsLimitExceeded())
            {
                try
                {                    
                    // Validation and hole placement both happen inside this call, and any failure
                    // is raised as a PunchException, so the punched sheet is sent only when every
                    // check passes.
                    IWritablePreviewDocumentSheet modeSheet = ProcessDocumentSheet(documentSheet, punchData, limitSetting);
                    documentConsumer.SendDocumentSheet(modeSheet);
                    
                }
                catch (PunchException e)
                {
                    // Only an invalid media type marks the limit as exceeded. After that, the
                    // remaining sheets of the same section skip punching, while other failures are
                    // re-checked on every sheet.
                    if (e.LimitViolation == WELTAREL.DeviceSimulation.Operators.PrinterFinisher.PunchException.EPunchOptionWarning.InvalidMediaType)
                    {
                        limitSetting.SetLimitExceeded(true);
                    }
                    //Exception Handling
                    DevicePunchExceptionHandler exceptionhandler = new DevicePunchExceptionHandler();
                    // The warning replaces any earlier one for the current section and is written
                    // when the section ends or the document is finalized.
                    jobDeviceWarning = exceptionhandler.GetPunchDeviceWarning(e);
                    Trace.WriteLine(string.Format("{0}", e.LimitViolation));
                    // On failure the sheet still goes downstream, without the simulated holes from
                    // this step, so the page count stays intact.
                    documentConsumer.SendDocumentSheet(documentSheet);
                }

            }
            else // doesn't require punch simulation
            {
                documentConsumer.SendDocumentSheet(documentSheet);
            }
            // Cleared only after the first sheet is fully handled, since the branches above use it
            // to set the first section start.
            this.isFirstSectionGot = false;
        }

        #endregion

        #region Virtual Member Function

        /// <summary>
        /// Initialize all document setting variable and device
        /// </summary>
        protected virtual void InitializeDocument()
        {
            //update design
            documentModel.GetFixedDocumentSequence().Settings.Get(out jobPunchData);
            // Folding and feed direction are read because they select which punch info the device
            // returns below.
            documentModel.GetFixedDocumentSequence().Settings.Get(out jobFoldingData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out jobFeedDirectionData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out jobPerPageSetCollectionData);
            // A single limit for all job-wide sheets; per-page sections create their own in
            // ProcessDocumentPart.
            punchLimitSetting = new PunchLimitSetting(false);
            // The starting warning has a null reason, so AddWarning ignores it until a real
            // PunchException replaces it; it gives the job-wide bookkeeping a non-null object from
            // the first sheet.
            deviceWarning = new PunchDeviceWarning(null, null, false, 0, 0);            

            //GetDevicePunchInfo
            punchInfo = this.deviceInfo.GetDevicePunchInfo(SettingsDataConvert.ToPreviewDocumentSetting(jobFoldingData.JobFolding, jobFeedDirectionData.JobFeedDirectionMode),
                                                        out this.isopp);
            
            // assigning the punch device name
            if (punchInfo != null)
            {
                // The device name goes into FinisherNotAvailable exceptions; it stays null when
                // the device has no punch info.
                deviceName = punchInfo.DeviceName;
            }
           
        }

        protected override void FinalizeDocument()
        {
            // The last open section never sees a section change, so its warning is written here
            // with the final start and end sheets before the base finalization.
            AddWarning(jobDeviceWarning, startOfSection, endOfSection);
            base.FinalizeDocument();
        }

        #endregion

        #region Private Member Functions
        /// <summary>
        /// Add warning to the warning collection, if there isn't any exist warning which is equal to the new one, and the reason is not null.
        /// </summary>
        /// <param name="warning">The new warning</param>
        /// <param name="startOfSection">start of section in sheet level</param>
        /// <param name="endOfSection">end of section in sheet level</param>
        private void AddWarning(PunchDeviceWarning warning, uint startOfSection, uint endOfSection)
        {
            // A warning without a reason is skipped, which is what keeps the initial placeholder
            // warning from InitializeDocument out of the collection.
            if (warning != null && !string.IsNullOrEmpty(warning.Reason) && this.warning != null)
            {
                // A new warning is built from the stored one, with the given section range. The
                // same stored warning can therefore be added again for a different range, for
                // example sheets 1–3 and then 7–9.
                PunchDeviceWarning sectionWarning = new PunchDeviceWarning(warning.Reason, warning.Result, warning.IsEntireJob, startOfSection, endOfSection);

                // Duplicate checking is done by the warnings collection, so a repeated reason over
                // an identical range is recorded once.
                if (!this.warning.DoesWarningExist(sectionWarning))
                {
                    this.warning.Add(sectionWarning);
                }
            }
        }
        /// <summary>
        /// To get the punch data from section
        /// </summary>
        /// <param name="sheet">IPreviewDocumentSheet type document sheet</param>
        /// <returns>The punch data from section</returns>
        private SettingsData.JobPerPageSetData GetSectionPerPageSetData(IPreviewDocumentSheet sheet)
        {
            // Stays null when the job has no per-page set collection or no page on the sheet is in
            // any set.
            SettingsData.JobPerPageSetData data = null;

            if (jobPerPageSetCollectionData != null)
            {
                SettingsData.JobPerPageSetData jobPerPageSetData;

                // Every set is scanned and not stopped at the first match, so if pages on one
                // sheet fall in several sets, the last matching set in the collection order is
                // returned.
                foreach (KeyValuePair<int, SettingsData.JobPerPageSetData> keyValue in jobPerPageSetCollectionData.JobPerPageSetCollection)
                {
                    jobPerPageSetData = keyValue.Value;

                    // Blank sides are skipped, so a sheet whose only printed pages are on one side
                    // is matched by that side alone.
                    if (sheet.FrontSide != null && sheet.FrontSide.SheetSideType != EDocumentSheetSideType.Blank)
                    {

                        foreach (KeyValuePair<IPreviewPage, Point> pages in sheet.FrontSide.PageCollection)
                        {
                            IPreviewPage page = (IPreviewPage)pages.Key;

                            // Pages are matched by their virtual pipeline page number against the
                            // set's page list.
                            if (jobPerPageSetData.PageList.Contains(page.VirtualPipelinePageNum))
                            {
                                data = jobPerPageSetData;
                            }
                        }
                    }
                    
                    // The back side is checked with the same rule as the front, and a match here
                    // overrides a front match from the same or an earlier set.
                    if (sheet.BackSide != null && sheet.BackSide.SheetSideType != EDocumentSheetSideType.Blank)
                    {
                        foreach (KeyValuePair<IPreviewPage, Point> pages in sheet.BackSide.PageCollection)
                        {
                            IPreviewPage page = (IPreviewPage)pages.Key;

                            if (jobPerPageSetData.PageList.Contains(page.VirtualPipelinePageNum))
                            {
                                data = jobPerPageSetData;
                            }
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// To proccess document sheet for punch warning
        /// </summary>
        /// <param name="sheet">IWritablePreviewDocumentSheet type document sheet</param>
        /// <param name="jobPunchData">punch data</param>
        /// <param name="limitSetting">PunchLimitSetting object</param>
        /// <returns>Processed IWritablePreviewDocumentSheet</returns>
        private IWritablePreviewDocumentSheet ProcessDocumentSheet(IWritablePreviewDocumentSheet sheet, SettingsData.JobPunchData jobPunchData, PunchLimitSetting limitSetting)
        {
            // Child sheets are processed depth-first, each replaced by its processed version,
            // before this sheet is checked; all share the same punch data and limit setting.
            if (sheet.ChildSheet != null)
            {
                sheet.SetChildSheet(ProcessDocumentSheet(sheet.GetChildSheet(), jobPunchData, limitSetting));
            }

            //parent sheet or single sheet punch check
            return ParentSheetPunchCheck(sheet, jobPunchData, limitSetting);

        }

        /// <summary>
        /// Sheet processing for punching
        /// </summary>
        /// <param name="documentSheet">IWritablePreviewDocumentSheet type document sheet</param>
        /// <param name="jobPunchData">punch data</param>
        /// <param name="limitSetting">PunchLimitSetting object</param>
        /// <returns>sheet added with PunchedHoleSetting</returns>
        private IWritablePreviewDocumentSheet ParentSheetPunchCheck(IWritablePreviewDocumentSheet documentSheet,
                                                                    SettingsData.JobPunchData jobPunchData,
                                                                    PunchLimitSetting limitSetting)
        {
            // The sheet must carry a MediaSizeSetting and a BindingPositionSetting, because both
            // are read below without a null check.
            IWritableSettings writeableSetting = documentSheet.WritableSettings;
            MediaSizeSetting originalPaperMediaSize = writeableSetting.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            SettingsData.PageMediaTypeData writeMediaType = GetMediaType(documentSheet);
            SettingsData.JobMediaWeightData writeMediatWeight = GetMediaWeight(writeMediaType);
            SettingsData.PageMediaSizeData writeMediaSize = GetMediaSize(documentSheet);
            BindingPositionEnum origBindingPosition = GetSheetBindingPosition(documentSheet);
            // Feed direction is taken from the device's mapping of this media size name, not from
            // the job feed direction setting.
            EPaperFeedDirection origPaperFeedEdge = SettingsDataConvert.ToPreviewDocumentSetting(deviceInfo.GetFeedDirectionFromMediaSize(originalPaperMediaSize.MediaSizeNamespace, originalPaperMediaSize.MediaSizeName));
  
            if (punchInfo != null)
            {
                // Device limits are checked first and throw a PunchException on media type,
                // weight, size or orientation problems, so hole settings are only built for
                // accepted media.
                DfeHandler(writeMediaType, writeMediatWeight, writeMediaSize, originalPaperMediaSize.MediaOrientation, origPaperFeedEdge, origBindingPosition, SettingsDataConvert.ToPreviewDocumentSetting(jobPunchData.JobPunch));
                // Calculate PunchHolePosition
                PunchDeviceSettings punchDeviceSetting = punchInfo.GetPunchSettings(SettingsDataConvert.ToPreviewDocumentSetting(jobPunchData.JobPunch),
                                                                                    originalPaperMediaSize,
                                                                                    origBindingPosition);

                if (punchDeviceSetting != null)
                {

                    // Adding PunchedHoleSetting to parent sheet
                    IWritableSettings parentWritableSettings = documentSheet.GetFrontSide().WritableSettings;
                    // The front side gets hole coordinates for the binding edge as seen from the
                    // front; the back side is mirrored in GetPunchedHoleSetting.
                    PunchedHoleSetting frontPunchedHoleSetting = GetPunchedHoleSetting(originalPaperMediaSize, punchDeviceSetting, true, origBindingPosition);
                    // Both sides share the limit setting of the section, so marking it exceeded
                    // affects every hole setting made with it.
                    frontPunchedHoleSetting.SetLimitDelegate(limitSetting);
                    parentWritableSettings.AddSetting(SettingNameEnum.PunchedHoleSetting, frontPunchedHoleSetting);

                    // Adding PunchedHoleSetting to childsheet
                    parentWritableSettings = documentSheet.GetBackSide().WritableSettings;
                    PunchedHoleSetting backPunchedHoleSetting = GetPunchedHoleSetting(originalPaperMediaSize, punchDeviceSetting, false, origBindingPosition);
                    backPunchedHoleSetting.SetLimitDelegate(limitSetting);
                    parentWritableSettings.AddSetting(SettingNameEnum.PunchedHoleSetting, backPunchedHoleSetting);

                }
                else
                {
                    // A null result from the device means this punch mode has no settings for the
                    // given size and binding position.
                    throw new PunchException(PunchException.EPunchOptionWarning.PunchModeNotSupported, null);
                }                    
            }
            else
            {
                // Without punch info the device has no punch unit, and the whole sheet is reported
                // as not punchable.
                throw new PunchException(PunchException.EPunchOptionWarning.FinisherNotAvailable, deviceName);
            }
            return documentSheet;
        }

        /// <summary>
        /// Get PunchedHoleSetting
        /// </summary>
        /// <param name="mediaSizeSetting">MediaSizeSetting</param>
        /// <param name="deviceSetting">PunchDeviceSettings</param>
        /// <param name="isFrontSheet">whether sheet is front or not</param>
        /// <param name="bindingPosition">PunchMode</param>
        /// <returns>PunchedHoleSetting</returns>
        private PunchedHoleSetting GetPunchedHoleSetting(MediaSizeSetting mediaSizeSetting,
                                                         PunchDeviceSettings deviceSetting,
                                                         bool isFrontSheet,
                                                         BindingPositionEnum bindingPosition)
        {
            //Get punchholecoordinates
            List<PunchedHoleInfo> holeInfo = new List<PunchedHoleInfo>();
            double x = 0;
            double y = 0;
            double margin = 0;
            double distA = 0, distB = 0;
            // Hole radius includes half of the diameter tolerance. For example, with a diameter of
            // 600 and an error margin of 50 the radius is 300 + 25 = 325, before conversion by
            // HundredthsToPixels.
            double radius = deviceSetting.PunchHoleSize.Diameter / 2d + deviceSetting.PunchHoleSize.DiameterErrorMargin / 2;

            //CalculateMargin
            margin = margin + deviceSetting.PunchHolePositionC.PositionErrorMargin;

            // For Top or Bottom binding the holes run along the x axis: position C gives x of the
            // first hole and position A gives its distance from the edge as y.
            if ((bindingPosition == BindingPositionEnum.Top) || (bindingPosition == BindingPositionEnum.Bottom))
            {
                // Calcualte x and y
                x = PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePositionC.Position);
                // Position A measures from the binding edge, so for Bottom binding on the front,
                // or Top binding on the back, it is mirrored to height − y.
                y = PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePositionA.Position);

                // For back sheet reverse the y coordinate
                if ((bindingPosition == BindingPositionEnum.Bottom && isFrontSheet) || (bindingPosition == BindingPositionEnum.Top && !isFrontSheet))
                {
                    // The effective media size is the reference for mirroring, so a page of height
                    // H with y = 40 gives a hole at y = H − 40.
                    Size size = mediaSizeSetting.EffectiveMediaSize;
                    y = size.Height - y;
                }

                // Calculate Distance;
                distA = PrinterDeviceOperator.HundredthsToPixels(radius + margin);
                // Tolerance along the row (distA) uses the growing margin from position C, while
                // tolerance across the row (distB) uses position A's error margin.
                distB = PrinterDeviceOperator.HundredthsToPixels(radius + deviceSetting.PunchHolePositionA.PositionErrorMargin);
            }
            else
            {
                // Calcualte x and y
                x = PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePositionA.Position);
                // For Left or Right binding the axes swap: A gives x from the binding edge and C
                // gives y of the first hole.
                y = PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePositionC.Position);

                // For back sheet reverse the x coordinate
                if ((bindingPosition == BindingPositionEnum.Right && isFrontSheet) || (bindingPosition == BindingPositionEnum.Left && !isFrontSheet))
                {
                    // Right binding on the front, or Left binding on the back, puts the binding
                    // edge on the far side, so x is mirrored against the effective width.
                    x = mediaSizeSetting.EffectiveMediaSize.Width - x;
                }

                // Calculate Distance;
                distA = PrinterDeviceOperator.HundredthsToPixels(radius + deviceSetting.PunchHolePositionA.PositionErrorMargin);
                // Here the tolerance across the column is distA from position A, and along the
                // column the growing margin goes into distB.
                distB = PrinterDeviceOperator.HundredthsToPixels(radius + margin);
            }

            // Forming punchedHoleInfo and add it into list
            PunchedHoleInfo info = new PunchedHoleInfo(new Point(x, y), PrinterDeviceOperator.HundredthsToPixels((deviceSetting.PunchHoleSize.Diameter / 2d)), distA, distB);

            holeInfo.Add(info);

            //For calculating other hole points
            for (int i = 0; i < deviceSetting.PunchHolePointBList.Count; i++)
            {
                // Margins add up along the row, so each later hole gets a wider positional
                // tolerance. For example, C margin 10 and B margins 5 and 5 give margins of 10, 15
                // and 20 for the three holes.
                margin = margin + deviceSetting.PunchHolePointBList[i].PositionErrorMargin;

                // Calculate Holes points

                if ((bindingPosition == BindingPositionEnum.Top) || (bindingPosition == BindingPositionEnum.Bottom))
                {
                    // Each B position is an offset from the previous hole, not from the edge, so x
                    // accumulates. Offsets 8000 and 8000 from x0 give holes at x0, x0+8000 and
                    // x0+8000×2 before conversion.
                    x = x + PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePointBList[i].Position);
                    distA = PrinterDeviceOperator.HundredthsToPixels(radius + margin);
                }
                else
                {
                    // The same accumulation applies along y for Left or Right binding, and only
                    // distB is widened.
                    y = y + PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHolePointBList[i].Position);
                    distB = PrinterDeviceOperator.HundredthsToPixels(radius + margin);
                }
                info = new PunchedHoleInfo(new Point(x, y), PrinterDeviceOperator.HundredthsToPixels(deviceSetting.PunchHoleSize.Diameter / 2d), distA, distB);
                holeInfo.Add(info);
            }

            // Forming punch hole setting, if position count > 0 
            if (holeInfo.Count > 0)
            {
                // The hole list already holds the first hole from position C, so the setting
                // carries it plus one hole per B point, against the effective media size.
                return new PunchedHoleSetting(true, holeInfo, mediaSizeSetting.EffectiveMediaSize);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Media Type for the sheet
        /// </summary>
        /// <param name="documentSheet">IWritablePreviewDocumentSheet</param>
        /// <returns>Media type, null if there is no valid media type found</returns>
        private SettingsData.PageMediaTypeData GetMediaType(IWritablePreviewDocumentSheet documentSheet)
        {
            IWritableSettings writableSettings = documentSheet.WritableSettings;
            SettingsData.PageMediaTypeData mediaType = null;

            // An explicit media type on the sheet takes priority, and its pre-punched flag is
            // copied into the returned data.
            MediaTypeSetting mSetting = writableSettings.GetSetting(SettingNameEnum.MediaTypeSetting) as MediaTypeSetting;

            if (mSetting != null)
            {
                mediaType = new SettingsData.PageMediaTypeData();
                mediaType.PageMediaType = mSetting.MediaType;
                mediaType.Namespace = mSetting.MediaTypeNamespace;
                if (mSetting.IsPrePunched)
                {
                    mediaType.SetPrePunched(true);
                }
            }
            else
            {
                // Without an explicit type, the media type of the input tray named by the sheet's
                // InputBinSetting is used.
                InputBinSetting iSetting = writableSettings.GetSetting(SettingNameEnum.InputBinSetting) as InputBinSetting;
                IPrinterDeviceTrayInfo tray = deviceInfo.GetDeviceInputTray(iSetting.TrayName);
                mediaType = tray.MediaType;
            }
            return mediaType;
        }

        /// <summary>
        /// MediaSize for the sheet
        /// </summary>
        /// <param name="documentSheet">IWritablePreviewDocumentSheet</param>
        /// <returns>Media Size, null if there is no valid media size found</returns>
        private SettingsData.PageMediaSizeData GetMediaSize(IWritablePreviewDocumentSheet documentSheet)
        {
            IWritableSettings writableSettings = documentSheet.WritableSettings;
            SettingsData.PageMediaSizeData mediaSize = null;

            // An explicit media size on the sheet takes priority; only its name and namespace are
            // copied.
            MediaSizeSetting mSetting = writableSettings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

            if (mSetting != null)
            {
                mediaSize = new SettingsData.PageMediaSizeData();
                mediaSize.PageMediaSize = mSetting.MediaSizeName;
                mediaSize.Namespace = mSetting.MediaSizeNamespace;
            }
            else
            {
                // Without an explicit size, the size loaded in the sheet's input tray is used.
                InputBinSetting iSetting = writableSettings.GetSetting(SettingNameEnum.InputBinSetting) as InputBinSetting;
                IPrinterDeviceTrayInfo tray = this.deviceInfo.GetDeviceInputTray(iSetting.TrayName);
                mediaSize = tray.MediaSize;
            }
            return mediaSize;
        }

        /// <summary>
        /// Get Media weight
        /// </summary>
        /// <param name="pageMediaType">PageMediaTypeData</param>
        /// <returns>A JobMediaWeightData, null if there is no media weight found</returns>
        private SettingsData.JobMediaWeightData GetMediaWeight(SettingsData.PageMediaTypeData pageMediaType)
        {
            SettingsData.JobMediaWeightData mediaWeight = null;
            if (pageMediaType != null)
            {
                mediaWeight = new SettingsData.JobMediaWeightData();
                // The weight value is taken from the media type, and the converter fills in the
                // min and max weight range for it.
                mediaWeight.JobMediaWeight = pageMediaType.PageMediaType;
                int min, max;
                global::PrintTicketLib.Device.PTHandler.MediaTypeToMediaWeightConverter.GetMinMaxWeight(mediaWeight.JobMediaWeight, out min, out max);
                mediaWeight.WeightRangeMin = min;
                mediaWeight.WeightRangeMax = max;
            }
            return mediaWeight;
        }
        /// <summary>
        /// DFE Hadndler to revceive setting values for punch operation
        /// </summary>
        /// <param name="pageMediaType">PageMediaTypeData</param>
        /// <param name="mediaWeight">JobMediaWeightData</param>
        /// <param name="mediaSize">PageMediaSizeData</param>
        /// <param name="mediaOrientation">OrientationEnum</param>
        /// <param name="paperFeedEdge">EPaperFeedDirection</param>
        /// <param name="bindingPosition">BindingPositionEnum</param>
        /// <param name="punchMode">EPunchMode</param>
        private void DfeHandler(SettingsData.PageMediaTypeData pageMediaType,
                                SettingsData.JobMediaWeightData mediaWeight,
                                SettingsData.PageMediaSizeData mediaSize,
                                OrientationEnum mediaOrientation,
                                EPaperFeedDirection paperFeedEdge,
                                BindingPositionEnum bindingPosition,
                                EPunchMode punchMode)
        {
            // DfeHandler can be called on its own, so it checks for punch info again and throws
            // with the device name.
            if (punchInfo == null)
            {
                throw new PunchException(PunchException.EPunchOptionWarning.FinisherNotAvailable, deviceName);
            }
            //Collecting capability 
            IPunchDeviceLimitation deviceLimitation = punchInfo.GetPunchLimitation();

            // With no limitation object from the device, media type and weight are not checked at
            // all.
            if (deviceLimitation != null)
            {
                // Devcie level only want to know media type supported or not.
                if (!deviceLimitation.IsValidMediaType(pageMediaType))
                {
                    throw new PunchException(PunchException.EPunchOptionWarning.InvalidMediaType, null);
                }

                if (!deviceLimitation.IsValidSheetWeight(mediaWeight))
                {
                    throw new PunchException(PunchException.EPunchOptionWarning.InvalidMediaWeight, null);
                }
            }
            // Check for valid Media Size
            // Check for Paper Feed Orientation Compatibility
            if (paperFeedEdge == EPaperFeedDirection.LongEdgeFeed && mediaOrientation == OrientationEnum.Landscape ||
                paperFeedEdge == EPaperFeedDirection.ShortEdgeFeed && mediaOrientation == OrientationEnum.Portrait)
            {
                switch (bindingPosition)
                {
                    case BindingPositionEnum.Left:
                    case BindingPositionEnum.Right:
                        throw new PunchException(PunchException.EPunchOptionWarning.InvalidMediaSize, null);
                }
            }
            if (paperFeedEdge == EPaperFeedDirection.LongEdgeFeed && mediaOrientation == OrientationEnum.Portrait ||
                paperFeedEdge == EPaperFeedDirection.ShortEdgeFeed && mediaOrientation == OrientationEnum.Landscape)
            {
                switch (bindingPosition)
                {
                    case BindingPositionEnum.Top:
                    case BindingPositionEnum.Bottom:
                        throw new PunchException(PunchException.EPunchOptionWarning.InvalidMediaSize, null);
                }
            }
            // The allowed-size table is keyed by punch mode, then by media size with its permitted
            // feed edges.
            Dictionary<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> allowedList = punchInfo.GetPunchAllowedPaperSizeList();
            
            if (allowedList != null)
            {
                // Validity starts as true, so a punch mode not in the table, or a null table,
                // accepts any size; only a listed mode must match a size.
                bool isvalid = true;
                foreach (KeyValuePair<EPunchMode, Dictionary<MediaSizeSetting, List<EPaperFeedDirection>>> itr in allowedList)
                {
                    if (itr.Key == punchMode)
                    {
                        // A listed mode is invalid until a size with the same name allows the
                        // current feed edge. For example, a matching size name that lists only
                        // short-edge feed still fails for long-edge feed.
                        isvalid = false;
                        foreach (KeyValuePair<MediaSizeSetting, List<EPaperFeedDirection>> itr1 in itr.Value)
                        {
                            // Sizes are compared by media size name only, not namespace, and
                            // entries with an empty name are skipped.
                            if (!string.IsNullOrEmpty(itr1.Key.MediaSizeName) && itr1.Key.MediaSizeName.Equals(mediaSize.PageMediaSize))
                            {
                                foreach (EPaperFeedDirection temp in itr1.Value)
                                {
                                    if (temp.Equals(paperFeedEdge))
                                    {
                                        isvalid = true;
                                        break;
                                    }
                                }
                                if (isvalid)
                                {
                                    // Once a size accepts the feed edge, the scan of sizes for
                                    // this mode stops.
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!isvalid)
                {
                    throw new PunchException(PunchException.EPunchOptionWarning.InvalidMediaSize, null);
                }
            }
        }

        private BindingPositionEnum GetSheetBindingPosition(IWritablePreviewDocumentSheet documentSheet)
        {
            // Binding position is read from the sheet's own settings for each sheet, so sheets of
            // one job can be punched on different edges.
            BindingPositionSetting bpSetting = documentSheet.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
            return bpSetting.BindingPosition;
        }
        #endregion
    }
}
