/*
 * Reimposes a document's sheets into four-up booklet sheets when the job layout asks for a
 * booklet, and otherwise passes sheets straight through with running sheet numbers. Sheets arrive
 * one at a time through ProcessDocumentPart, which also reads the job settings and the first
 * page's settings; in booklet mode the sheets are only buffered until FinalizeDocument runs.
 * FinalizeDocument checks media sizes, rewrites every page's size and rotation, pads the sides to
 * a multiple of four, pairs outermost with innermost sides and places each pair on the two halves
 * of a larger sheet. If a page's size does not match, it reports a warning and sends the buffered
 * sheets as single-sided sheets instead. The document settings must arrive before the first sheet,
 * because the booklet setting is added to them.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrintTicketLib.Settings;
using PrintTicketLib.Device.PrintTicketSchema;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrinterLib;
using OperatorInfo;
using DeviceWarnings2;

namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    // This emulator will work by buffering all incoming pages sent from Page Editor.
    // It then passes them down the pipeline when it has got all pages in the original layout order.
    // This leaves us with these distinguishable steps:
    // 1) Pages and instructions are buffered into layout sheets and another sheets inserted for covers
    // 2) Correct ordering is done on covers and the instructions are copied to affected pages
    public class DeviceBookletSubOperator
        : IDocumentProcessor
    {
        /// <summary>
        /// Each booklet sheet carries four original sheet sides, two on its front and two on its
        /// back, so the side list is padded to a multiple of this count.
        /// </summary>
        private const int SheetSidesPerBookletSheet = 4;

        #region IDocumentProcessor Members

        /// <summary>
        /// Only stores its collaborators and prepares empty buffers and the rotate table; booklet
        /// state such as the page settings is filled later from the first sheet with content.
        /// </summary>
        public DeviceBookletSubOperator(IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocumentModel, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings)
        {
            bufferedSheetSides = new List<IWritablePreviewDocumentSheetSide>();
            bufferedSheets = new List<IWritablePreviewDocumentSheet>();
            imageRotateTable = DeviceRotateOperator.GetImageRotateTable();
            deviceInfo = printerDeviceInfo;
            xpsModel = xpsDocumentModel;
            documentConsumer = consumer;
            pipelineWarnings = printerDeviceWarnings;
        }

        /// <summary>
        /// Remembers the document settings so booklet sheets and the booklet setting can later hang
        /// off them, and forwards them unchanged. In booklet mode this must be called before the
        /// first sheet, because ReadBookletSettings adds to these settings.
        /// </summary>
        public void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            currentDocumentSettings = documentSettings;
            documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// The job layout is re-read for each sheet, so whether this sheet is buffered or sent at
        /// once depends on the layout in force when it arrives.
        /// </summary>
        public void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            ReadBookletSettings(documentSheet);
            if (IsBooklet)
            {
                // Buffered sheets stay unnumbered until FinalizeDocument sends their booklet or
                // fallback replacements.
                bufferedSheets.Add(documentSheet);
            }
            else
            {
                // Pass-through sheets share the same running sheet number as booklet output.
                documentSheet.SetSheetNum(this.sheetNumber);
                sheetNumber++;
                documentConsumer.SendDocumentSheet(documentSheet);
            }
        }

        /// <summary>
        /// Everything is buffered for the whole document. This method will signal that
        /// we have got all the pages of the document and processing can start.
        /// </summary>
        public void FinalizeDocument()
        {
            // Nothing happens when the layout is not a booklet, since those sheets were already
            // sent, or when no sheet was buffered.
            if (IsBooklet && bufferedSheets.Count > 0)
            {
                try
                {
                    // The order matters: media sizes are checked while pages still carry their own
                    // sizes, TransformPageSettings then overwrites those sizes, and padding comes
                    // last because its null entries would break the page loop in
                    // TransformPageSettings.
                    BufferSheetSides();
                    TransformPageSettings(bufferedSheetSides);
                    PadSheetSides(bufferedSheetSides);
                    // Sessions pair side i with side n-1-i; two consecutive sessions become the
                    // front and back of one output sheet.
                    IList<Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>> sessions = CreateSessions(bufferedSheetSides);
                    IWritablePreviewDocumentSheet sheet = null;

                    // Calculate some transformation settings for inner pages on edited sheets
                    if (documentBindingEdge.BindingEdge == DocumentBindingEdgeSchema.EDocumentBindingOption.Left
                        || documentBindingEdge.BindingEdge == DocumentBindingEdgeSchema.EDocumentBindingOption.Right)
                    {
                        // For left or right binding the first front starts with swapped offsets;
                        // the two toggles inside the loop cancel out per sheet, so every front
                        // uses this state and every back the opposite one.
                        ToggleSideOffsets();
                    }

                    // The enumerator is advanced by hand; the loop ends when Current is null after
                    // MoveNext has run past the last session, and each pass consumes up to two
                    // sessions.
                    IEnumerator<Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>> sessionEnumerator = sessions.GetEnumerator();
                    sessionEnumerator.Reset();
                    sessionEnumerator.MoveNext();
                    while (sessionEnumerator.Current != null)
                    {
                        Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide> session = sessionEnumerator.Current;
                        // Example with eight sides s0 to s7: the first sheet gets session (s0, s7)
                        // on its front and (s1, s6) on its back, the second sheet gets (s2, s5)
                        // and (s3, s4).
                        sheet = CreateBookletSheet(session);
                        PlaceSessionPages(sheet.GetFrontSide(), session);
                        // Flips the offsets so the back side places its pair mirrored relative to
                        // the front side.
                        ToggleSideOffsets();
                        // Padding to a multiple of four makes the session count even, so a back
                        // session normally exists; without one the back side stays empty.
                        if (sessionEnumerator.MoveNext())
                        {
                            session = sessionEnumerator.Current;
                            PlaceSessionPages(sheet.GetBackSide(), session);
                            sessionEnumerator.MoveNext();
                        }
                        // The second toggle restores the front-side state for the next sheet.
                        ToggleSideOffsets();
                        sheet.SetSheetNum(this.sheetNumber);
                        sheetNumber++;
                        documentConsumer.SendDocumentSheet(sheet);
                    }
                }
                catch (PageWarningException exc)
                {
                    // A media size mismatch disables the booklet control and turns the whole
                    // buffered job into plain single-sided output.
                    bookletSettingControl.IsEnabled = false;
                    // The warning carries the page number from the failing check; for a
                    // mismatching empty cover sheet that number is 0.
                    pipelineWarnings.Add(new BookletDeviceWarning(
                        WarningTextResolver.GetErrorSummary(exc.Warning),
                        WarningTextResolver.GetReason(exc.Warning),
                        WarningTextResolver.GetResult(exc.Warning),
                        true,
                        1,
                        exc.PageNumber));

                    List<IWritablePreviewDocumentSheet> noInsertedSheets;
                    // Works from the original buffered sheets, not the side list, which may be
                    // only partly filled when the check failed.
                    SplitIntoSingleSidedSheets(bufferedSheets, out noInsertedSheets);

                    // Insert cover sheet at first output page (if any)
                    JobFrontCoverData jobFrontCoverData;
                    xpsModel.GetFixedDocumentSequence().Settings.Get(out jobFrontCoverData);
                    // A front cover counts as inserted only in Before or After mode; a missing
                    // cover setting means no insertion.
                    bool jobFrontCoverInsertion = jobFrontCoverData != null
                        && (jobFrontCoverData.JobFrontCoverMode == JobCoverSchema.EJobCoverModeOption.Before
                        || jobFrontCoverData.JobFrontCoverMode == JobCoverSchema.EJobCoverModeOption.After);

                    foreach (IWritablePreviewDocumentSheet noInsertedSheet in noInsertedSheets)
                    {
                        // Only the first output sheet takes the cover tray's paper size, keeping
                        // its own orientation or Portrait when it has no media size setting; if
                        // the tray or its size is unknown, the sheet keeps its settings.
                        if (noInsertedSheets.IndexOf(noInsertedSheet) == 0 && jobFrontCoverInsertion != false)
                        {
                            IPrinterDeviceTrayInfo tray = deviceInfo.GetDeviceInputTray(jobFrontCoverData.JobFrontCoverTray);
                            MediaSizeSetting ms = (MediaSizeSetting)noInsertedSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting);
                            if (tray != null && tray.MediaSize != null)
                            {
                                OrientationEnum orientation = ms != null ? ms.MediaOrientation : OrientationEnum.Portrait;
                                ApplyMediaSize(noInsertedSheet, tray.MediaSize, orientation);
                            }
                        }
                        else
                        {
                            // Every other sheet is resized to the full paper size that holds two
                            // pages of its current size, keeping its orientation.
                            ApplyFullMediaSize(noInsertedSheet);
                        }
                        noInsertedSheet.SetSheetNum(this.sheetNumber);
                        sheetNumber++;
                        documentConsumer.SendDocumentSheet(noInsertedSheet);
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called for every incoming sheet: refreshes the job layout each time, creates the booklet
        /// setting once per instance, and reads page-level settings only from the first sheet that
        /// is not an empty cover.
        /// </summary>
        private void ReadBookletSettings(IPreviewDocumentSheet documentSheet)
        {
            IXpsPrintSettings docSequenceData = this.xpsModel.GetFixedDocumentSequence().Settings;
            docSequenceData.Get(out this.jobLayoutData);

            if (!IsBooklet)
                return;

            if (!bookletSettingAdded)
            {
                // Create UI for settings
                bookletSettingControl = new SettingControl();
                bookletSetting = new BookletSetting(bookletSettingControl);
                // Needs currentDocumentSettings, so the document settings part must have been
                // processed first.
                currentDocumentSettings.AddSetting(SettingNameEnum.BookletSetting, bookletSetting);
                bookletSettingAdded = true;
            }

            // Empty cover sheets have no pages to read settings from, so they are skipped until a
            // sheet with content arrives.
            if (!pageSettingsRead && IsEmptyCoverSheet(documentSheet) == false)
            {
                IPreviewDocumentSheetSide side = documentSheet.FrontSide;
                // Get the settings of the first page
                foreach (KeyValuePair<IPreviewPage, Point> page in side.PageCollection)
                {
                    IPreviewPage p1 = page.Key;
                    Uri docUri = p1.FixedDocumentUri;
                    Uri pageUri = p1.FixedPageUri;
                    docSequenceData = this.xpsModel.GetFixedDocumentSequence().GetFixedDocument(docUri).GetFixedPage(pageUri).Settings;
                    break;
                }

                // If the front side had no page, docSequenceData still holds the sequence-level
                // settings and these values come from there. They are read once and then used for
                // every booklet sheet and size check of this instance.
                docSequenceData.Get(out this.pageMediaSize);
                docSequenceData.Get(out this.pageOrientation);
                docSequenceData.Get(out this.pageMediaType);
                docSequenceData.Get(out this.pageInputBin);
                docSequenceData.Get(out this.documentBindingEdge);
                docSequenceData.Get(out this.jobMediaPrePunched);
                pageSettingsRead = true;
            }
        }

        /// <summary>
        /// Splits the buffered sheets into single-sided sheets.
        /// </summary>
        private void SplitIntoSingleSidedSheets(List<IWritablePreviewDocumentSheet> inputSheets, out List<IWritablePreviewDocumentSheet> outputSheets)
        {
            outputSheets = new List<IWritablePreviewDocumentSheet>();

            foreach (IWritablePreviewDocumentSheet inputSheet in inputSheets)
            {
                // A sheet with back pages becomes one new sheet per non-empty side, front first; a
                // duplex sheet with pages on both sides yields two output sheets.
                if (inputSheet.BackSide.PageCollection.Count > 0)
                {
                    if (inputSheet.FrontSide.PageCollection.Count > 0)
                    {
                        IWritablePreviewDocumentSheet frontSheet = CreateSingleSidedSheet(inputSheet.GetFrontSide(), inputSheet.WritableSettings);
                        outputSheets.Add(frontSheet);
                    }

                    IWritablePreviewDocumentSheet backSheet = CreateSingleSidedSheet(inputSheet.GetBackSide(), inputSheet.WritableSettings);
                    outputSheets.Add(backSheet);
                }
                else
                {
                    // Sheet should be single-side => apply a single-sided duplex setting
                    DuplexTypeSetting ds = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
                    // Front-only sheets are reused as they are, with one-sided duplex set on the
                    // sheet and on its front side, each through its own setting instance.
                    inputSheet.WritableSettings.AddSetting(SettingNameEnum.DuplexTypeSetting, ds);
                    ds = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
                    inputSheet.GetFrontSide().WritableSettings.AddSetting(SettingNameEnum.DuplexTypeSetting, ds);
                    outputSheets.Add(inputSheet);
                }
            }
        }

        /// <summary>
        /// Writes the same media size and orientation onto the sheet and both its sides as separate
        /// setting instances; nothing changes if either the sheet or the size is null.
        /// </summary>
        private void ApplyMediaSize(IWritablePreviewDocumentSheet preSheet, PageMediaSizeData postMediaSize, OrientationEnum postOrientation)
        {
            if (preSheet != null && postMediaSize != null)
            {
                MediaSizeSetting ms = new MediaSizeSetting(postMediaSize, postOrientation);
                preSheet.WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, ms);
                ms = new MediaSizeSetting(postMediaSize, postOrientation);
                preSheet.GetFrontSide().WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, ms);
                ms = new MediaSizeSetting(postMediaSize, postOrientation);
                preSheet.GetBackSide().WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, ms);
            }
        }

        /// <summary>
        /// Uses the sheet's own media size; a sheet without one is left unchanged.
        /// </summary>
        private void ApplyFullMediaSize(IWritablePreviewDocumentSheet preSheet)
        {
            MediaSizeSetting preSetting = (MediaSizeSetting)preSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting);
            if (preSetting != null)
            {
                PageMediaSizeData postMediaSize = GetFullMediaSize(preSetting.MediaSizePTData);
                ApplyMediaSize(preSheet, postMediaSize, preSetting.MediaOrientation);
            }
        }

        /// <summary>
        /// Builds a new settings object under the given handler and passes every existing setting
        /// object of the source to AddSetting, rather than creating new ones.
        /// </summary>
        private IWritableSettings CopySettings(IWritableSettings settings, ISettingHandler handler)
        {
            IWritableSettings wSettings = new PreviewDocumentSetting(handler);

            foreach (KeyValuePair<SettingNameEnum, ISetting> item in settings.SettingDictionary)
            {
                wSettings.AddSetting(item.Key, item.Value);
            }
            return wSettings;
        }

        /// <summary>
        /// The new sheet's settings are a copy under the source's base handler, marked one-sided;
        /// its front is a copy of the given side and its back is a blank side whose settings hang
        /// off the new sheet settings.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateSingleSidedSheet(
            IWritablePreviewDocumentSheetSide documentSheetSide,
            IWritableSettings settings)
        {
            IWritableSettings writableSettings = CopySettings(settings, settings.BaseHandler);
            DuplexTypeSetting doubleSidedSetting = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
            writableSettings.AddSetting(SettingNameEnum.DuplexTypeSetting, doubleSidedSetting);

            IWritablePreviewDocumentSheet newSheet = new PreviewDocumentSheetModel();
            IWritablePreviewDocumentSheetSide newFrontSide = CopySheetSide(documentSheetSide, writableSettings);
            IWritablePreviewDocumentSheetSide newBackSide = new PreviewDocumentSheetSideModel();
            newBackSide.WritableSettings = new PreviewDocumentSheetSideSetting(writableSettings);
            newBackSide.SetSheetSideType(EDocumentSheetSideType.Blank);

            newSheet.WritableSettings = writableSettings;
            newSheet.SetFrontSide(newFrontSide);
            newSheet.SetBackSide(newBackSide);

            return newSheet;
        }

        /// <summary>
        /// Adds the same page objects and positions to the new side, so pages are shared with the
        /// source side; the side settings are copied under the given handler and marked one-sided.
        /// </summary>
        private IWritablePreviewDocumentSheetSide CopySheetSide(IWritablePreviewDocumentSheetSide documentSheetSide, ISettingHandler handler)
        {
            IWritablePreviewDocumentSheetSide newDocumentSheetSide = new PreviewDocumentSheetSideModel();

            foreach (KeyValuePair<IWritablePreviewPage, Point> page in documentSheetSide.WritablePageCollection)
            {
                newDocumentSheetSide.WritablePageCollection.Add(page.Key, page.Value);
            }

            newDocumentSheetSide.WritableSettings = CopySettings(documentSheetSide.WritableSettings, handler);

            DuplexTypeSetting ds = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
            newDocumentSheetSide.WritableSettings.AddSetting(SettingNameEnum.DuplexTypeSetting, ds);

            return newDocumentSheetSide;
        }

        /// <summary>
        /// Flattens buffered sheets into a front, back, front, back list, validating each sheet's
        /// media size first; the first mismatch aborts with a PageWarningException and leaves the
        /// list partly filled.
        /// </summary>
        private void BufferSheetSides()
        {
            uint pageNum = 0;
            IWritablePreviewDocumentSheet lastWritablePreviewDocumentSheet = null;
            foreach (IWritablePreviewDocumentSheet sheet in bufferedSheets)
            {
                if (!CheckMediaSize(sheet, out pageNum))
                {
                    throw new PageWarningException(MediaSizeCheckResult.MediaSizeNotSame, pageNum);
                }
                // The last empty cover sheet in the buffer is remembered so its sides can be
                // appended again at the end.
                if (IsEmptyCoverSheet(sheet))
                {
                    lastWritablePreviewDocumentSheet = sheet;
                }
                bufferedSheetSides.Add(sheet.GetFrontSide());
                bufferedSheetSides.Add(sheet.GetBackSide());
            }
            // The cover's sides then also take the last positions, which CreateSessions pairs with
            // the first ones. Example: sides c.f, c.b, p1, p2, p3, p4, c.f, c.b give sessions
            // (c.f, c.b), (c.b, c.f), (p1, p4), (p2, p3).
            if (lastWritablePreviewDocumentSheet != null)
            {
                bufferedSheetSides.Add(lastWritablePreviewDocumentSheet.GetFrontSide());
                bufferedSheetSides.Add(lastWritablePreviewDocumentSheet.GetBackSide());
            }
        }

        /// <summary>
        /// A cover sheet counts as empty when its front side holds no page; the back side is not
        /// examined.
        /// </summary>
        private bool IsEmptyCoverSheet(IPreviewDocumentSheet documentSheet)
        {
            return IsCoverSheet(documentSheet) && documentSheet.FrontSide.PageCollection.Count == 0;
        }

        /// <summary>
        /// Only the front side's type decides: CoverPrint, FrontCover and PICover count, other
        /// types do not.
        /// </summary>
        private bool IsCoverSheet(IPreviewDocumentSheet documentSheet)
        {
            return documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.CoverPrint ||
                documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.FrontCover ||
                documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.PICover;
        }

        /// <summary>
        /// Compares against GetPrinterMediaSizeSetting, whose namespace and name come from the
        /// first page read. Returns false with pageNum left at 0 for a mismatching empty cover, or
        /// with the editor page number of the first mismatching page.
        /// </summary>
        private bool CheckMediaSize(IPreviewDocumentSheet documentSheet, out uint pageNum)
        {
            MediaSizeSetting value = GetPrinterMediaSizeSetting();
            pageNum = 0;
            MediaSizeSetting frontSize, backSize;
            bool res;

            if (documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.FrontCover ||
                documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.CoverPrint)
            {
                // An empty FrontCover or CoverPrint sheet is compared, by size name only, with the
                // full paper size that holds two pages; a cover sheet with pages falls through to
                // the per-page checks.
                if (documentSheet.FrontSide.PageCollection.Count == 0)
                {
                    frontSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting)
                        as MediaSizeSetting;
                    PageMediaSizeData mediaSize = GetFullMediaSize(value.MediaSizePTData);
                    return frontSize.MediaSizePTData.PageMediaSize == mediaSize.PageMediaSize;
                }
            }

            // An empty PICover sheet is compared by size name with the page size itself rather
            // than the doubled size.
            if (documentSheet.FrontSide.SheetSideType == EDocumentSheetSideType.PICover
                && documentSheet.FrontSide.PageCollection.Count == 0)
            {
                frontSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting)
                    as MediaSizeSetting;
                return frontSize.MediaSizePTData.PageMediaSize == value.MediaSizePTData.PageMediaSize;
            }

            // Each page must match both namespace and size name; height and width are not
            // compared.
            foreach (KeyValuePair<IPreviewPage, Point> item in documentSheet.FrontSide.PageCollection)
            {
                frontSize = item.Key.Settings.GetSetting(SettingNameEnum.MediaSizeSetting)
                    as MediaSizeSetting;
                if (frontSize.MediaSizePTData.Namespace != value.MediaSizePTData.Namespace
                    || frontSize.MediaSizePTData.PageMediaSize != value.MediaSizePTData.PageMediaSize)
                {
                    pageNum = (uint)item.Key.PageEditorPageNum;
                    res = false;
                    return res;
                }
            }

            foreach (KeyValuePair<IPreviewPage, Point> item in documentSheet.BackSide.PageCollection)
            {
                backSize = item.Key.Settings.GetSetting(SettingNameEnum.MediaSizeSetting)
                    as MediaSizeSetting;
                if (backSize.MediaSizePTData.Namespace != value.MediaSizePTData.Namespace
                    || backSize.MediaSizePTData.PageMediaSize != value.MediaSizePTData.PageMediaSize)
                {
                    pageNum = (uint)item.Key.PageEditorPageNum;
                    res = false;
                    return res;
                }
            }
            res = true;
            return res;
        }

        /// <summary>
        /// True only for the Booklet4in1 layout; a missing layout setting means pass-through.
        /// </summary>
        private bool IsBooklet
        {
            get { return this.jobLayoutData != null && this.jobLayoutData.JobLayout == JobLayoutSchema.EJobLayoutOption.Booklet4in1; }
        }

        /// <summary>
        /// Builds an empty output sheet whose settings derive from the document settings plus
        /// booklet paper size, media type and input bin, and whose side settings derive from the
        /// sheet settings. Cover flags come from the session's first side, or from its second side
        /// when the first has none enabled; padding gives null sides, which the getters map to
        /// null.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateBookletSheet(
            Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide> session)
        {
            IWritablePreviewDocumentSheet destSheet = new PreviewDocumentSheetModel();
            destSheet.WritableSettings = new PreviewDocumentSheetSetting(currentDocumentSettings);
            ApplyBookletSheetSettings(destSheet.WritableSettings);

            IWritablePreviewDocumentSheetSide destFront = new PreviewDocumentSheetSideModel();
            destFront.WritableSettings = new PreviewDocumentSheetSideSetting(destSheet.WritableSettings);
            IWritablePreviewDocumentSheetSide destBack = new PreviewDocumentSheetSideModel();
            destBack.WritableSettings = new PreviewDocumentSheetSideSetting(destSheet.WritableSettings);

            destSheet.SetFrontSide(destFront);
            destSheet.SetBackSide(destBack);
            CoverSetting sessionCoverSetting = GetCoverSetting(session.First);
            if (sessionCoverSetting == null || (sessionCoverSetting != null && !sessionCoverSetting.Enabled))
            {
                sessionCoverSetting = GetCoverSetting(session.Second);
            }
            if (sessionCoverSetting != null && sessionCoverSetting.Enabled)
            {
                destSheet.WritableSettings.AddSetting(SettingNameEnum.CoverSetting, sessionCoverSetting);
                // Both or Back covers mark the front as CoverPrint, any other enabled cover type
                // marks it as FrontCover.
                if (sessionCoverSetting.CoverType == CoverTypeEnum.Both
                    || sessionCoverSetting.CoverType == CoverTypeEnum.Back)
                {
                    destFront.SetSheetSideType(EDocumentSheetSideType.CoverPrint);
                }
                else
                {
                    destFront.SetSheetSideType(EDocumentSheetSideType.FrontCover);
                }
            }

            PostInsertCoverSetting sessionPINSetting = GetPostInsertCoverSetting(session.First);
            if (sessionPINSetting == null || (sessionPINSetting != null && !sessionPINSetting.Enabled))
            {
                sessionPINSetting = GetPostInsertCoverSetting(session.Second);
            }
            // An enabled post-insert cover overrides the side type set above, because it is
            // applied last.
            if (sessionPINSetting != null && sessionPINSetting.Enabled)
            {
                destSheet.WritableSettings.AddSetting(SettingNameEnum.PostInsertCoverSetting, sessionPINSetting);
                destFront.SetSheetSideType(EDocumentSheetSideType.PICover);
            }

            return destSheet;
        }

        /// <summary>
        /// Returns null for a null padding side or for a side without a CoverSetting.
        /// </summary>
        private CoverSetting GetCoverSetting(IWritablePreviewDocumentSheetSide frontSheetSide)
        {
            CoverSetting coverSetting = null;
            if (frontSheetSide != null)
            {
                coverSetting = frontSheetSide.Settings.GetSetting(SettingNameEnum.CoverSetting) as CoverSetting;
            }
            return coverSetting;
        }

        private PostInsertCoverSetting GetPostInsertCoverSetting(IWritablePreviewDocumentSheetSide frontSheetSide)
        {
            PostInsertCoverSetting postInsertCoverSetting = null;
            if (frontSheetSide != null)
            {
                postInsertCoverSetting = frontSheetSide.Settings.GetSetting(SettingNameEnum.PostInsertCoverSetting)
                    as PostInsertCoverSetting;
            }
            return postInsertCoverSetting;
        }

        /// <summary>
        /// The booklet paper is the full size holding two first-page-size pages, turned to the
        /// other orientation, so portrait pages give a landscape sheet. ApplyPrePunched changes the
        /// stored media type before it is wrapped, so the pre-punched flag travels with it.
        /// </summary>
        private void ApplyBookletSheetSettings(IWritableSettings settings)
        {
            // Resize paper size
            PageMediaSizeData msData = GetFullMediaSize(this.pageMediaSize);
            MediaSizeSetting msSetting = new MediaSizeSetting(msData, SwitchOrientation(SettingsDataConvert.ToPreviewDocumentSetting(this.pageOrientation.Orientation)));
            settings.AddSetting(SettingNameEnum.MediaSizeSetting, msSetting);

            // Convert JobPrePunched to MediaType
            ApplyPrePunched(ref this.pageMediaType);

            // Media Type
            MediaTypeSetting mediaTypeSetting = new MediaTypeSetting(this.pageMediaType);
            settings.AddSetting(SettingNameEnum.MediaTypeSetting, mediaTypeSetting);

            // Input Bin
            InputBinSetting binSetting = new InputBinSetting(this.pageInputBin.PageInputBin);
            settings.AddSetting(SettingNameEnum.InputBinSetting, binSetting);
        }

        /// <summary>
        /// Puts the first page of the session's first side and of its second side on the two halves
        /// of the output side; which one gets the origin depends on swapSideOffsets.
        /// </summary>
        private void PlaceSessionPages(IWritablePreviewDocumentSheetSide sheetSide,
            Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide> sideSheets)
        {
            MediaSizeSetting mediaSrcSize = sheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            sheetSide.Settings.GetSetting(SettingNameEnum.OrientationSetting);

            // Without swap, First goes to the half-way offset and Second to the origin; with swap,
            // First goes to the origin and Second to the half-way offset.
            Point rightOffset, leftOffset;
            if (this.swapSideOffsets)
            {
                CalculateOffsets(mediaSrcSize, out rightOffset, out leftOffset);
            }
            else
            {
                CalculateOffsets(mediaSrcSize, out leftOffset, out rightOffset);
            }

            MoveFirstPage(sheetSide, sideSheets.First, rightOffset);
            MoveFirstPage(sheetSide, sideSheets.Second, leftOffset);
        }

        private void ToggleSideOffsets()
        {
            if (swapSideOffsets)
                swapSideOffsets = false;
            else
                swapSideOffsets = true;
        }

        /// <summary>
        /// The first out value is always the origin and the second is half the long edge; callers
        /// pick the halves by the order of their out arguments. Example: a landscape side 420 wide
        /// gives a second offset of (210, 0).
        /// </summary>
        private void CalculateOffsets(MediaSizeSetting mediaSrcSize, out Point rightOffset, out Point leftOffset)
        {
            rightOffset = new Point();
            leftOffset = new Point();

            if (mediaSrcSize.MediaOrientation == OrientationEnum.Portrait)
            {
                // Paper long edge in current orientation is Height
                leftOffset.Y = mediaSrcSize.EffectiveMediaSize.Height / 2;
            }
            else
            {
                // Paper long edge in current orientation is Width
                leftOffset.X = mediaSrcSize.EffectiveMediaSize.Width / 2;
            }
        }

        /// <summary>
        /// Only the first page of a side is placed and further pages on that side are not; its
        /// settings' base handler becomes the destination side's settings. A null padding side
        /// leaves that half empty.
        /// </summary>
        private void MoveFirstPage(IWritablePreviewDocumentSheetSide destSheetSide, IWritablePreviewDocumentSheetSide postSheetSide, Point offset)
        {
            if (postSheetSide != null)
            {
                foreach (KeyValuePair<IWritablePreviewPage, Point> page in postSheetSide.WritablePageCollection)
                {
                    page.Key.WritableSettings.BaseHandler = destSheetSide.WritableSettings;
                    destSheetSide.WritablePageCollection.Add(page.Key, offset);
                    break;
                }
            }
        }

        /// <summary>
        /// For each page, builds a half-sheet size from the page's own name and height with width
        /// set to half the full paper height, looks up rotation and orientation in the rotate
        /// table, then replaces the page's media size with the printer size data and its rotation
        /// with the table result. Every side must be non-null here.
        /// </summary>
        private void TransformPageSettings(IList<IWritablePreviewDocumentSheetSide> postSheetSides)
        {
            MediaSizeSetting printerMediaSizeSetting = GetPrinterMediaSizeSetting();
            EPaperFeedDirection printerMediaFeedDir = GetPrinterFeedDirection();

            foreach (IWritablePreviewDocumentSheetSide postSheetSide in postSheetSides)
            {
                foreach (KeyValuePair<IWritablePreviewPage, Point> postPage in postSheetSide.WritablePageCollection)
                {
                    // Setting the MediaSizeSetting will always overrule the MediaSizeSetting on the sheetside
                    MediaSizeSetting postMediaSizeSetting = postPage.Key.WritableSettings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;

                    // The feed direction for the page's own size comes from the device, while the
                    // printer feed direction comes from the selected input tray.
                    EPaperFeedDirection pageFeedDirection = SettingsDataConvert.ToPreviewDocumentSetting(this.deviceInfo.GetFeedDirectionFromMediaSize(postMediaSizeSetting.MediaSizeNamespace, postMediaSizeSetting.MediaSizeName));

                    MediaSizeSetting transformMediaSizeSetting = new MediaSizeSetting(
                        new PageMediaSizeData()
                        {
                            Namespace = postMediaSizeSetting.MediaSizeNamespace,
                            PageMediaSize = postMediaSizeSetting.MediaSizeName,
                            PageMediaSizeHeight = postMediaSizeSetting.MediaSizeHeightInMicrons,
                            PageMediaSizeWidth = GetHalfPrinterMediaHeight()
                        }, postMediaSizeSetting.MediaOrientation);

                    OrientationEnum signalOrientation;
                    int rotation;
                    GetRotationSettings(printerMediaSizeSetting, printerMediaSizeSetting.MediaOrientation, printerMediaFeedDir,
                        this.documentBindingEdge.BindingEdge, transformMediaSizeSetting, transformMediaSizeSetting.MediaOrientation,
                        pageFeedDirection, out signalOrientation, out rotation);

                    postPage.Key.WritableSettings.RemoveSetting(SettingNameEnum.MediaSizeSetting);
                    postPage.Key.WritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, new MediaSizeSetting(printerMediaSizeSetting.MediaSizePTData, signalOrientation));
                    postPage.Key.WritableSettings.RemoveSetting(SettingNameEnum.RotationSetting);
                    postPage.Key.WritableSettings.AddSetting(SettingNameEnum.RotationSetting, new RotationSetting(rotation));
                }
            }
        }

        /// <summary>
        /// Namespace, name and height come from the first page's size while width is half the full
        /// paper height; orientation is the first page's orientation.
        /// </summary>
        private MediaSizeSetting GetPrinterMediaSizeSetting()
        {
            MediaSizeSetting printerMediaSizeSetting = new MediaSizeSetting(
                        new PageMediaSizeData()
                        {
                            Namespace = this.pageMediaSize.Namespace,
                            PageMediaSize = this.pageMediaSize.PageMediaSize,
                            PageMediaSizeHeight = this.pageMediaSize.PageMediaSizeHeight,
                            PageMediaSizeWidth = GetHalfPrinterMediaHeight()
                        }, SettingsDataConvert.ToPreviewDocumentSetting(this.pageOrientation.Orientation));

            return printerMediaSizeSetting;
        }

        /// <summary>
        /// Halves the height of the full paper holding two first-page-size pages, with integer
        /// division: a full height of 420001 gives 210000.
        /// </summary>
        private int GetHalfPrinterMediaHeight()
        {
            PageMediaSizeData printerMediaSize = GetFullMediaSize(this.pageMediaSize);
            return printerMediaSize.PageMediaSizeHeight / 2;
        }

        private EPaperFeedDirection GetPrinterFeedDirection()
        {
            // Looks up the tray for the input bin read from the first page.
            JobFeedDirectionSchema.EJobFeedDirectionOption printerMediaFeedDirMode = this.deviceInfo.GetDeviceInputTray(this.pageInputBin.PageInputBin).FeedDirection.JobFeedDirectionMode;
            EPaperFeedDirection printerMediaFeedDir = SettingsDataConvert.ToPreviewDocumentSetting(printerMediaFeedDirMode);

            return printerMediaFeedDir;
        }

        private void GetRotationSettings(
            MediaSizeSetting printerMediaSizeSetting, OrientationEnum printerMediaOrientation, EPaperFeedDirection printerMediaFeedDir, 
            DocumentBindingEdgeSchema.EDocumentBindingOption bindingEdge, 
            MediaSizeSetting transformMediaSizeSetting, OrientationEnum pageOrientation, EPaperFeedDirection pageFeedDirection, 
            out OrientationEnum signalOrientation, out int pageRotation)
        {
            // Defaults to no rotation and the page's own orientation when the table has no entry
            // for this combination.
            pageRotation = 0;
            signalOrientation = pageOrientation;

            Pair<int, OrientationEnum> rotationSetting = imageRotateTable.GetImageRotateSettings(printerMediaSizeSetting, printerMediaFeedDir, printerMediaOrientation, bindingEdge, transformMediaSizeSetting, pageFeedDirection, pageOrientation);

            if (rotationSetting != null)
            {
                pageRotation = rotationSetting.First;
                signalOrientation = rotationSetting.Second;
            }
        }

        /// <summary>
        /// Pads the sheet sides with empty ones up to a multiple of a booklet sheet.
        /// </summary>
        private IList<IWritablePreviewDocumentSheetSide> PadSheetSides(IList<IWritablePreviewDocumentSheetSide> postSheetSides)
        {
            // Example: 6 sides give 6 % 4 = 2, so 2 nulls are added for a total of 8; a count
            // already divisible by 4 is left alone. The list is changed in place and also
            // returned.
            int modula = postSheetSides.Count % SheetSidesPerBookletSheet;
            if (modula != 0)
            {
                modula = SheetSidesPerBookletSheet - modula;

                while (modula > 0)
                {
                    // Insert an empty sheetside instead of real one
                    postSheetSides.Add(null);
                    modula--;
                }
            }

            return postSheetSides;
        }

        private IList<Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>> CreateSessions(IList<IWritablePreviewDocumentSheetSide> postSheetSides)
        {
            // For n sides session i becomes (side i, side n-1-i). Example with 8 sides: pivot is
            // 3, giving (0,7), (1,6), (2,5), (3,4). An empty list gives no sessions.
            int pivot = postSheetSides.Count / 2 - 1;
            List<Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>> sessions = new List<Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>>();

            for (int i = 0; i <= pivot; i++)
            {
                Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide> pair = new Pair<IWritablePreviewDocumentSheetSide, IWritablePreviewDocumentSheetSide>();
                pair.First = postSheetSides[i];
                sessions.Add(pair);
            }

            int count = postSheetSides.Count - 1;
            int j = 0;
            while (count > pivot)
            {
                sessions[j].Second = postSheetSides[count];
                count--;
                j++;
            }
            return sessions;
        }

        /// <summary>
        /// Returns the full paper size that holds two pages of the given size.
        /// </summary>
        private PageMediaSizeData GetFullMediaSize(PageMediaSizeData preMediaSize)
        {
            // Get portrait paper size from parallel devices pool
            PageMediaSizeData newMediaSize = null;
            // The device's equivalent full size is used when one exists; otherwise a custom size
            // is made from the page height and twice the page width, so height 297 and width 210
            // give arguments 297 and 420.
            PrinterDevicePaperSizeInfo paperSize = this.deviceInfo.GetEquivalentFullPaperSize(preMediaSize.Namespace, preMediaSize.PageMediaSize);
            if (paperSize != null)
            {
                newMediaSize = new PageMediaSizeData();
                newMediaSize.Namespace = paperSize.Namespace;
                newMediaSize.PageMediaSize = paperSize.PaperSizeName;
                newMediaSize.PageMediaSizeWidth = paperSize.Width;
                newMediaSize.PageMediaSizeHeight = paperSize.Height;
            }

            if (newMediaSize == null)
            {
                newMediaSize = preMediaSize.GetCustomSize(preMediaSize.PageMediaSizeHeight, preMediaSize.PageMediaSizeWidth * 2);
            }

            return newMediaSize;
        }

        /// <summary>
        /// Same full size as GetFullMediaSize, paired with the opposite orientation.
        /// </summary>
        private MediaSizeSetting GetFullMediaSizeSetting(MediaSizeSetting preMediaSize)
        {
            PageMediaSizeData newMediaSize = GetFullMediaSize(preMediaSize.MediaSizePTData);

            return new MediaSizeSetting(newMediaSize, SwitchOrientation(preMediaSize.MediaOrientation));
        }

        /// <summary>
        /// Switches from Landscape to Portrait and vice versa
        /// </summary>
        private OrientationEnum SwitchOrientation(OrientationEnum pagesOrientation)
        {
            // Any value other than Portrait maps to Portrait.
            if (pagesOrientation == OrientationEnum.Portrait)
                return OrientationEnum.Landscape;
            else
                return OrientationEnum.Portrait;
        }

        /// <summary>
        /// Without pre-punched data the media type stays as it was; otherwise the flag follows the
        /// On mode and every other mode clears it.
        /// </summary>
        private void ApplyPrePunched(ref PageMediaTypeData mediaType)
        {
            if (this.jobMediaPrePunched != null)
            {
                if (this.jobMediaPrePunched.JobMediaPrePunchedMode == JobMediaPrePunchedSchema.EJobMediaPrePunchedOption.On)
                    mediaType.SetPrePunched(true);
                else
                    mediaType.SetPrePunched(false);
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Starts at 1 and is not reset in this class, so numbering runs across pass-through and
        /// booklet sheets of every document this instance handles.
        /// </summary>
        private int sheetNumber = 1; // numbering
        private IPrinterDevicePipelineWarnings pipelineWarnings;
        private IDeviceDocumentConsumer documentConsumer;
        private IXpsDocumentModel xpsModel;
        private IPrinterDeviceInfo deviceInfo;

        /// <summary>
        /// Refreshed on every sheet; decides IsBooklet.
        /// </summary>
        private JobLayoutData jobLayoutData;
        /// <summary>
        /// Filled by BufferSheetSides and then padded with nulls for blank positions.
        /// </summary>
        private List<IWritablePreviewDocumentSheetSide> bufferedSheetSides;
        private List<IWritablePreviewDocumentSheet> bufferedSheets;
        private IWritableSettings currentDocumentSettings;
        private BookletSetting bookletSetting;
        private ISettingControl bookletSettingControl;
        /// <summary>
        /// These page-level values are read once from the first non-empty sheet's first page and
        /// then used for all booklet sheets and size checks.
        /// </summary>
        private PageMediaSizeData pageMediaSize;
        private PageOrientationData pageOrientation;
        private PageInputBinData pageInputBin;
        private PageMediaTypeData pageMediaType;
        private DocumentBindingEdgeData documentBindingEdge;
        private JobMediaPrePunchedData jobMediaPrePunched;
        private IImageRotateTable imageRotateTable; //image rotate table index0:size;index1:orientaion;index2:angle in normal binding edge,index3:angle in switched binding edge

        /// <summary>
        /// Set once page settings have been read and not cleared in this class.
        /// </summary>
        private bool pageSettingsRead;
        private bool bookletSettingAdded;
        /// <summary>
        /// False places a session's first side at the half-way offset and true at the origin;
        /// toggled between front and back of each output sheet.
        /// </summary>
        private bool swapSideOffsets;
        #endregion
    }
}
