/*
 * Turns a job's XPS fixed pages into one-sided preview sheets and passes them to a document
 * consumer. StartOperation first reads every page from the provider through
 * GetAbnormalPaperAtlastPaper. That step tests each page's merged print ticket against the PrvCst
 * conditions, rewrites tickets through a package writer for conditions that hit, and adds a
 * warning for each of them. It then fills document-level settings from one list of SettingSource
 * functions and sends them. For each page it builds a sheet with the page on the front and a blank
 * back, and fills the sheet, side and page levels from their own function lists. The stopOperation
 * flag, guarded by sharedData, is polled between steps so ShutdownOperation can end the loops
 * early.
 */
namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    using global::WELTAREL.DeviceSimulation.Pipeline;
    using global::WELTAREL.PreviewDocument;
    using global::WELTAREL.PreviewDocument.Settings;
    using global::WELTAREL.PrintPreview;
    using global::WELTAREL.PrintTicketLib.Settings;
    using global::WELTAREL.XpsDocument;
    using global::PrintTicketLib.Device.PrintSettingsData;
    using global::PrintTicketLib.Device.PrintTicketSchema;
    using global::PrintTicketLib.TalbeDex;
    using global::PrintTicketLib.TalbeDex.Schema;
    using global::WELTAREL.PrinterLib;
    using global::WELTAREL.PrinterLib.Customize;
    using global::WELTAREL.PrintPreview.Localization;
    using global::WELTAREL.DeviceSimulation;
    using global::DeviceWarnings;
    using Settings = global::WELTAREL.PreviewDocument.Settings;
    // Both names stand in two imported namespaces: the print ticket's duplex schema and the
    // PrvCst condition are meant here.
    using PageDuplexSchema = global::PrintTicketLib.Device.PrintTicketSchema.PageDuplexSchema;
    using Condition = global::WELTAREL.PrinterLib.Customize.Condition;

    using global::System;
    using global::System.Collections.Generic;
    using global::System.Windows;
    using global::System.Collections.ObjectModel;
    using System.Xml;
    using global::WELTAREL.DeviceSimulation.PrvCstChecker;

    /// <summary>
    /// Simplex operator.
    /// </summary>
    public class SimplexOperator : IPrinterDeviceOperator
    {
        /// <summary>
        /// Pages are pulled from here once per StartOperation, until it returns null or a stop is
        /// seen.
        /// </summary>
        private IXpsFixedPageProvider xpsFixedPageProvider;
        private IDeviceDocumentConsumer documentConsumer;
        private IXpsDocumentModel xpsDocument;
        private IPrinterDevicePipelineManagerControl pipelineControl;
        private IPrinterDeviceInfo printerDeviceInfo;
        private IPrinterDevicePipelineWarnings printerDeviceWarnings;
        /// <summary>
        /// Called repeatedly until it returns a writer, and only when at least one page and one
        /// PrvCst condition exist.
        /// </summary>
        private GetXpsPackageWriterDelegate getWriter;
        /// <summary>
        /// Created anew in each StartOperation. It is the parent passed to every sheet's
        /// PreviewDocumentSheetSetting.
        /// </summary>
        private IWritableSettings documentSetting;

        /// <summary>
        /// Guards only stopOperation. Every reader copies the flag into a local variable under this
        /// lock and tests the copy.
        /// </summary>
        private object sharedData = new object();    // shared data lock object
        /// <summary>
        /// Set by ShutdownOperation; nothing in this class clears it, so once set it stays set for
        /// this instance.
        /// </summary>
        private bool stopOperation;                  // stop operation indicators

        /// <summary>
        /// One list of SettingSource functions per preview level: document, sheet, sheet side and
        /// page. Each list is filled once in the constructor and run by SetDocumentSettings in list
        /// order.
        /// </summary>
        private List<SettingSource> documentSetFuncs;
        private List<SettingSource> documentSheetSetFuncs;
        private List<SettingSource> documentSheetSideSetFuncs;
        private List<SettingSource> documentSheetPageSetFuncs;
        /// <summary>
        /// Running page number. It is reset in StartOperation and advanced only for pages that
        /// count toward the printed page numbers.
        /// </summary>
        private int pageIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSimulation.Operators.PrinterCore.SimplexOperator"/> class.
        /// </summary>
        /// <param name="provider">XPS fixed page provider.</param>
        /// <param name="consumer">Document consumer.</param>
        /// <param name="xpsDocument">XPS document.</param>
        /// <param name="pipelineControl">Printer device pipeline control.</param>
        /// <param name="printerDeviceInfo">printer device information.</param>
        /// <param name="printerDeviceWarnings">printer device warnings.</param>
        /// <param name="getWriter">XPS package writer function.</param>
        public SimplexOperator(IXpsFixedPageProvider provider, IDeviceDocumentConsumer consumer, IXpsDocumentModel xpsDocument, IPrinterDevicePipelineManagerControl pipelineControl, IPrinterDeviceInfo printerDeviceInfo, IPrinterDevicePipelineWarnings printerDeviceWarnings, GetXpsPackageWriterDelegate getWriter)
        {
            xpsFixedPageProvider = provider;
            documentConsumer = consumer;
            this.xpsDocument = xpsDocument;
            this.pipelineControl = pipelineControl;
            this.printerDeviceInfo = printerDeviceInfo;
            this.printerDeviceWarnings = printerDeviceWarnings;
            this.getWriter = getWriter;

            // The lists must exist before StartOperation, because SetDocumentSettings iterates
            // them without a null check.
            InitializeSetPreviewDocumentSettingFuncList();
            InitializeDocumentSheetSetFuncList();
            InitializeDocumentSheetSideSetFuncList();
            InitializeDocumentSheetPageSetFuncList();
        }

        /// <summary>
        /// Start operation.
        /// The start can be stopped by ShutdownOperation().
        /// </summary>
        public void StartOperation()
        {
            PrvCst PrvCst = PrvCstFactory.GetPrvCstData();
            // All pages are collected, and their tickets possibly rewritten, before any sheet is
            // sent. The consumer therefore receives nothing until the provider is exhausted or a
            // stop is seen.
            Collection<IXpsFixedPageModel> fixedPages = GetAbnormalPaperAtlastPaper(xpsFixedPageProvider, getWriter, printerDeviceWarnings, printerDeviceInfo, PrvCst);

            bool localStopOperation = false;    // local stop operation flags
            pageIndex = 0;

            // The document level gets null as its constructor argument, while each lower level
            // gets its parent's settings.
            documentSetting = new PreviewDocumentSetting(null);

            // set the document settings
            this.SetDocumentSettings(null, null, null, documentSetting, documentSetFuncs);
            this.SendDocumentSettings(documentSetting);

            // If a stop was requested before this point, the loop breaks on its first pass, but
            // the null sheet and null settings end markers are still sent.
            lock (sharedData)
            {
                localStopOperation = stopOperation;
            }

            // otherwise process document sequence
            try
            {
                foreach (IXpsFixedPageModel xpsFixedPageModel in fixedPages)
                {
                    if (localStopOperation)
                    {
                        break;
                    }

                    // create document sheet model
                    IWritablePreviewDocumentSheet previewDocumentSheet = new PreviewDocumentSheetModel();
                    // Sheet settings are chained to the document settings created above.
                    previewDocumentSheet.WritableSettings = new PreviewDocumentSheetSetting(documentSetting);
                        
                    // set document sheet settings
                    this.SetDocumentSettings(xpsFixedPageModel.FixedDocumentSequenceUri, xpsFixedPageModel.FixedDocumentUri, xpsFixedPageModel.FixedPageUri, previewDocumentSheet.WritableSettings, documentSheetSetFuncs);

                    // create document sheet side model
                    IWritablePreviewDocumentSheetSide previewDocumentSheetSide = new PreviewDocumentSheetSideModel();
                    // Side settings are chained to the sheet's settings.
                    previewDocumentSheetSide.WritableSettings = new PreviewDocumentSheetSideSetting(previewDocumentSheet.WritableSettings);

                    // set document sheet side settings
                    this.SetDocumentSettings(xpsFixedPageModel.FixedDocumentSequenceUri, xpsFixedPageModel.FixedDocumentUri, xpsFixedPageModel.FixedPageUri, previewDocumentSheetSide.WritableSettings, documentSheetSideSetFuncs);

                    // Determine front side for now.
                    previewDocumentSheetSide.SetSheetSideType(EDocumentSheetSideType.Normal);

                    int pageNumber;
                    // GetMediaSizeSetting adds nothing when the page lacks a size or an
                    // orientation. If GetSetting then yields null, the cast gives null and reading
                    // IsTabPaperSize throws. The catch below turns that into a cancelled job.
                    MediaSizeSetting mediaSizeSetting = (MediaSizeSetting)previewDocumentSheetSide.Settings.GetSetting(SettingNameEnum.MediaSizeSetting);
                    // Cover, Slip, Inner, Interpose, Back Cover are not count in this machine
                    if (mediaSizeSetting.IsTabPaperSize)
                    {
                        // Example: pages A4, tab (virtual number 2, per-page mode RE_PRINT), A4
                        // get page numbers 1, 0 and 2. A tab page with no positive virtual number
                        // also gets 0 and does not advance pageIndex.
                        if (xpsFixedPageModel.VirtualPipelinePageNumber > 0)
                        {
                            // GetPaperSizeChange returns true when the tab entry's mode is
                            // RE_PRINT or OFF, so such a tab page is not counted.
                            if (false == this.GetPaperSizeChange(xpsFixedPageModel.VirtualPipelinePageNumber))
                            { 
                                pageIndex++;
                                pageNumber = pageIndex;
                            }
                            else 
                            {
                                pageNumber = 0;
                            }
                        }
                        else
                        { 
                            pageNumber = 0;
                        }
                    }
                    else
                    {
                        pageIndex++;
                        pageNumber = pageIndex;
                    }

                    // create preview page model
                    IWritablePreviewPage previewPage = new PreviewPageModel(xpsFixedPageModel.GetXpsReaderDelegate, xpsFixedPageModel.FixedDocumentSequenceUri, xpsFixedPageModel.FixedDocumentUri, xpsFixedPageModel.FixedPageUri, pageNumber, xpsFixedPageModel.VirtualPipelinePageNumber);
                    previewPage.WritableSettings = new PreviewPageSetting(previewDocumentSheetSide.WritableSettings);

                    // set preview page settings
                    this.SetDocumentSettings(xpsFixedPageModel.FixedDocumentSequenceUri, xpsFixedPageModel.FixedDocumentUri, xpsFixedPageModel.FixedPageUri, previewPage.WritableSettings, documentSheetPageSetFuncs);

                    // create blank document sheet side
                    IWritablePreviewDocumentSheetSide blankSheetSide = new PreviewDocumentSheetSideModel();
                    // The blank back uses the same sheet parent and the same side-level functions
                    // as the front, so it gets the same media size from this page.
                    blankSheetSide.WritableSettings =  new PreviewDocumentSheetSideSetting(previewDocumentSheet.WritableSettings);

                    // set document sheet side settings
                    this.SetDocumentSettings(xpsFixedPageModel.FixedDocumentSequenceUri, xpsFixedPageModel.FixedDocumentUri, xpsFixedPageModel.FixedPageUri, blankSheetSide.WritableSettings, documentSheetSideSetFuncs);

                    // Determine back side for now.
                    blankSheetSide.SetSheetSideType(EDocumentSheetSideType.Blank);

                    // Every sheet in this one-sided flow holds exactly one page on the front and a
                    // blank back.
                    previewDocumentSheet.SetFrontSide(previewDocumentSheetSide);
                    previewDocumentSheet.SetBackSide(blankSheetSide);

                    // add page to document sheet side
                    previewDocumentSheetSide.AddPreviewPage(previewPage, new Point(0, 0));

                    // process document part
                    this.ProcessDocumentPart(previewDocumentSheet);

                    // The stop flag is read only after the current sheet has been sent, so a sheet
                    // is never left half-sent.
                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }
                }

                // process document part with null to indicate end of document processing.
                this.ProcessDocumentPart((IWritablePreviewDocumentSheet)null);
                this.SendDocumentSettings((IWritableSettings)null);
            }
            catch (Exception)
            {
                // on any error graciously shutdown the operation.
                ShutdownOperation();
                // On this path the end markers are skipped if the exception came before them.
                // Instead, the operation marks itself stopped and asks the pipeline to shut down
                // as a cancelled job.
                pipelineControl.RequestShutdown(this, PipelineShutdownReason.JOB_CANCELLED);
            }
        }

        /// <summary>
        /// Request to abruptly shutdown the operation. No post processing is to be performed.
        /// This method should return as quickly as possible.
        /// StartOperation() should return before or with this method returns.
        /// </summary>
        public void ShutdownOperation()
        {
            // Only raises the flag. Loops in StartOperation, GetAbnormalPaperAtlastPaper and
            // ConditionHitProcess see it at their next check.
            lock (sharedData)
            {
                stopOperation = true;
            }
        }

        /// <summary>
        /// Set document settings.
        /// </summary>
        private void SetDocumentSettings(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, IWritableSettings settings, List<SettingSource> setFuncs)
        {
            SettingNameEnum settingName;
            Settings.ISetting setting;

            // Each function reports its setting name through the out parameter. A null result is
            // skipped, so a value absent from the ticket leaves that setting unset at this level.
            foreach (SettingSource func in setFuncs)
            {
                setting = func(fixedDocumentSequenceUri, fixedDocumentUri, fixedPageUri, out settingName);

                if (setting != null)
                {
                    settings.AddSetting(settingName, setting);
                }
            }
        }

        
        #region Document Level
        /// <summary>
        /// Initialize setting functions for document level.
        /// </summary>
        private void InitializeSetPreviewDocumentSettingFuncList()
        {
            documentSetFuncs = new List<SettingSource>();

            // Set document settings.
            // All of dialog setting data will separate into 4 level:
            //     Document setting
            //     Document sheet setting
            //     Document sheet side setting
            //     Preview page
            documentSetFuncs.Add(new SettingSource(GetBindingEdgeSetting));
            // Order of the list is the order in which the settings are added to the document
            // settings.
            documentSetFuncs.Add(new SettingSource(GetJobTonerSaveTimesSetting));
            documentSetFuncs.Add(new SettingSource(GetCopiesSetting));
            documentSetFuncs.Add(new SettingSource(GetSortSetting));
            documentSetFuncs.Add(new SettingSource(GetOutputBinSetting));
            // Unlike the others, this function never returns null, so the document always carries
            // a duplex setting.
            documentSetFuncs.Add(new SettingSource(GetDuplexTypeSetting));
        }

        /// <summary>
        /// Get the binding edge setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetBindingEdgeSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.BindingPositionSetting;

            Settings.ISetting setting = null;

            DocumentBindingEdgeData documentBindingEdge;
            // Read from the sequence-level ticket, so the URI arguments are ignored.
            xpsDocument.GetFixedDocumentSequence().Settings.Get(out documentBindingEdge);
            if (documentBindingEdge != null)
            {
                setting = new BindingPositionSetting(documentBindingEdge);
            }

            return setting;
        }

        /// <summary>
        /// Get the duplex setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetDuplexTypeSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.DuplexTypeSetting;

            Settings.ISetting setting = null;

            PageDuplexData pageDuplex;
            xpsDocument.GetFixedDocumentSequence().Settings.Get(out pageDuplex);
            if (pageDuplex != null)
            {
                // The print ticket's duplex value is converted to the preview enumeration; when no
                // duplex value exists, the setting falls back to one-sided.
                setting = new DuplexTypeSetting(SettingsDataConvert.ToPreviewDocumentSetting(pageDuplex.PageDuplex));
            }
            else
            {
                // If there is no PageDuplex of job. Set it to Simplex.
                setting = new DuplexTypeSetting(DuplexTypeEnum.OneSided);
            }

            return setting;
        }

        /// <summary>
        /// Get the toner save times setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetJobTonerSaveTimesSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.TonerSaveSetting;

            Settings.ISetting setting = null;

            JobTonerSaveData jobTonerSave;
            xpsDocument.GetFixedDocumentSequence().Settings.Get(out jobTonerSave);
            if (jobTonerSave != null)
            {
                // Added only when the sequence ticket holds a toner save value.
                setting = new TonerSaveSetting(SettingsDataConvert.ToPreviewDocumentSetting(jobTonerSave.JobTonerSave));
            }

            return setting;
        }

        /// <summary>
        /// Get the output bin setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetOutputBinSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.OutputBinSetting;

            IXpsFixedDocumentSequenceModel fixedDocumentSequence = xpsDocument.GetFixedDocumentSequence();
            Settings.ISetting setting = null;
            PageOutputBinData outputBin;
            // Sequence-level output bin. GetJobOutputBinSetting reports the same setting name at
            // sheet level, but reads the page ticket instead.
            fixedDocumentSequence.Settings.Get(out outputBin);
            if (outputBin != null)
            {
                setting = new Settings.OutputBinSetting(outputBin.PageOutputBin);
            }

            return setting;
        }
        #endregion Document Level

        #region Document Sheet and Document Sheet Side Level
        /// <summary>
        /// Initialize setting functions for document sheet and document sheet side level.
        /// </summary>
        private void InitializeDocumentSheetSetFuncList()
        {
            documentSheetSetFuncs = new List<SettingSource>();
            // Both sheet-level functions read the current page's own ticket, located by the
            // document and page URIs.
            documentSheetSetFuncs.Add(new SettingSource(GetJobInputBinSetting));
            documentSheetSetFuncs.Add(new SettingSource(GetJobOutputBinSetting));
        }

        /// <summary>
        /// Get the input bin setting for document sheet.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetJobInputBinSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.InputBinSetting;

            IXpsFixedDocumentSequenceModel documentSequence = xpsDocument.GetFixedDocumentSequence();
            // The results of GetFixedDocument and GetFixedPage are dereferenced without a null
            // check. A failed lookup throws inside StartOperation's try block.
            IXpsFixedDocumentModel document = documentSequence.GetFixedDocument(fixedDocumentUri);
            IXpsFixedPageModel page = document.GetFixedPage(fixedPageUri);

            Settings.ISetting setting;
            PageInputBinData inputBin;
            page.Settings.Get(out inputBin);
            if (inputBin != null)
            {
                setting = new Settings.InputBinSetting(inputBin.PageInputBin);
            }
            else
            {
                setting = null;
            }

            return setting;
        }

        /// <summary>
        /// Same lookup chain as GetJobInputBinSetting, but for the output bin. It returns null when
        /// the page ticket has no output bin.
        /// </summary>
        private Settings.ISetting GetJobOutputBinSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.OutputBinSetting;

            IXpsFixedDocumentSequenceModel documentSequence = xpsDocument.GetFixedDocumentSequence();
            IXpsFixedDocumentModel document = documentSequence.GetFixedDocument(fixedDocumentUri);
            IXpsFixedPageModel page = document.GetFixedPage(fixedPageUri);

            Settings.ISetting setting;
            PageOutputBinData outputBin;
            page.Settings.Get(out outputBin);
            if (outputBin != null)
            {
                setting = new Settings.OutputBinSetting(outputBin.PageOutputBin);
            }
            else
            {
                setting = null;
            }

            return setting;
        }
         #endregion Document Sheet and Document Sheet Side Level

        #region Document Sheet Side Level

        /// <summary>
        /// Initialize setting functions for document sheet side level.
        /// </summary>
        private void InitializeDocumentSheetSideSetFuncList()
        {
            documentSheetSideSetFuncs = new List<SettingSource>();
            // The same function also feeds the page level, so a page and its sheet sides receive
            // the same media size value.
            documentSheetSideSetFuncs.Add(new SettingSource(GetMediaSizeSetting));
        }

        #endregion Document Sheet Side Level

        #region Document Sheet Page Level

        /// <summary>
        /// Initialize setting functions for document sheet page level.
        /// </summary>
        private void InitializeDocumentSheetPageSetFuncList()
        {
            documentSheetPageSetFuncs = new List<SettingSource>();
            documentSheetPageSetFuncs.Add(new SettingSource(GetMediaSizeSetting));
            documentSheetPageSetFuncs.Add(new SettingSource(GetPageOutputColorSetting));
        }

        /// <summary>
        /// Get the media size setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetMediaSizeSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.MediaSizeSetting;

            Settings.ISetting setting;

            IXpsFixedDocumentSequenceModel documentSequence = xpsDocument.GetFixedDocumentSequence();
            IXpsFixedDocumentModel document = documentSequence.GetFixedDocument(fixedDocumentUri);
            IXpsFixedPageModel page = document.GetFixedPage(fixedPageUri);

            PageMediaSizeData pageMediaSize;
            page.Settings.Get(out pageMediaSize);
            PageOrientationData pageOrientation;
            page.Settings.Get(out pageOrientation);
            // Both size and orientation are needed. If either is missing, null is returned and the
            // setting is skipped.
            if (pageMediaSize != null && pageOrientation != null)
            {
                setting = new MediaSizeSetting(pageMediaSize, SettingsDataConvert.ToPreviewDocumentSetting(pageOrientation.Orientation));
            }
            else
            {
                setting = null;
            }

            return setting;
        }

        /// <summary>
        /// Get the copies setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetCopiesSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.CopySetting;

            PageCopiesData pageCopies;
            Settings.ISetting setting = null;
            // Copies come from the sequence ticket, not from the page.
            xpsDocument.GetFixedDocumentSequence().Settings.Get(out pageCopies);
            if (pageCopies != null)
            {
                setting = new CopySetting(pageCopies.PageCopies);
            }

            return setting;
        }

        /// <summary>
        /// Get the sort setting.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Fixed document sequence URI.</param>
        /// <param name="fixedDocumentUri">Fixed document URI.</param>
        /// <param name="fixedPageUri">Fixed page URI.</param>
        /// <param name="settingName">Generic setting item name.</param>
        private Settings.ISetting GetSortSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.SortSetting;

            DocumentCollateData documentCollate;
            Settings.ISetting setting = null;
            xpsDocument.GetFixedDocumentSequence().Settings.Get(out documentCollate);
            if (documentCollate != null)
            {
                // The collate value is converted to the preview document's sort option.
                setting = new SortSetting(SettingsDataConvert.ToPreviewDocumentSetting(documentCollate.DocumentCollate));
            }

            return setting;
        }

        /// <summary>
        /// Precedence: a job two-color option other than Off wins, using its converted
        /// TwoColorColor. Otherwise a page output color of BW_2COLOR gives TwoColor. Otherwise the
        /// result is Normal. For example, job two-color Off with page BW_2COLOR yields TwoColor. A
        /// setting is always returned.
        /// </summary>
        private Settings.ISetting GetPageOutputColorSetting(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName)
        {
            settingName = SettingNameEnum.PageColorSetting;

            IXpsFixedDocumentSequenceModel documentSequence = xpsDocument.GetFixedDocumentSequence();
            IXpsFixedDocumentModel document = documentSequence.GetFixedDocument(fixedDocumentUri);
            IXpsFixedPageModel page = document.GetFixedPage(fixedPageUri);

            JobTwoColorData jobTwoColor;
            documentSequence.Settings.Get(out jobTwoColor);

            PageOutputColorData outputColor;
            page.Settings.Get(out outputColor);

            Settings.ISetting pageColorSetting;

            if (jobTwoColor != null && jobTwoColor.TwoColor != JobTwoColorSchema.EJobTwoColorOption.Off)
            {
                pageColorSetting = new PageColorSetting(SettingsDataConvert.ToPreviewDocumentSetting(jobTwoColor.TwoColorColor));
            }
            else if (outputColor != null && outputColor.PageOutputColor == PageOutputColorSchema.EPageOutputColorOption.BW_2COLOR)
            {
                pageColorSetting = new PageColorSetting(ColorTransform.TwoColor);
            }
            else
            {
                pageColorSetting = new PageColorSetting(ColorTransform.Normal);
            }

            return pageColorSetting;
        }

        #endregion Document Sheet Page Level

        #region IPipelino Methods

        /// <summary>
        /// Process the document settings.
        /// </summary>
        /// <param name="documentSettings">Document settings.</param>
        private void SendDocumentSettings(IWritableSettings documentSettings)
        {
            // Also used with null at the end of StartOperation to close the settings stream.
            documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// Process the document sheet.
        /// </summary>
        /// <param name="documentSheet">Document sheet or null to indicate end of document sheet processing.</param>
        private void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // A null sheet passed here tells the consumer that sheet processing has ended.
            documentConsumer.SendDocumentSheet(documentSheet);
        }
        #endregion

        #region BBL Methods
        /// <summary>
        /// Takes a virtual pipeline page number and reads the per-page set data and the duplex
        /// option from the sequence ticket. The job counts as simplex when no duplex value exists
        /// or it is OneSided. The result is true only when a tab entry exists for that page and its
        /// mode is RE_PRINT or OFF. Missing per-page data or no entry gives false.
        /// </summary>
        private bool GetPaperSizeChange(int PageCount)
        {
             PerPageData perPageSetData = null;
            PageDuplexData pageDuplexData;

             IXpsFixedDocumentSequenceModel documentSequence = xpsDocument.GetFixedDocumentSequence();
            documentSequence.Settings.Get(out perPageSetData);
            documentSequence.Settings.Get(out pageDuplexData);

            bool isSimplex = (pageDuplexData == null || pageDuplexData.PageDuplex == PageDuplexSchema.EPageDuplexOption.OneSided) ? true : false;

            if (perPageSetData != null)
            {
                PerPageSetItemData itemData = perPageSetData.GetTabDataOfTabPage(PageCount, isSimplex);

                if (itemData != null)
                {
                    if ((itemData.Mode == PerPageDataSchema.EModeOption.RE_PRINT) ||
                        (itemData.Mode == PerPageDataSchema.EModeOption.OFF))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads every page from the provider and returns them in provider order. Along the way it
        /// applies the PrvCst conditions and adds warnings. Any exception is discarded by the empty
        /// catch, so the caller gets whatever pages were collected up to that point.
        /// </summary>
        private Collection<IXpsFixedPageModel> GetAbnormalPaperAtlastPaper(IXpsFixedPageProvider xpsFixedPageProvider, GetXpsPackageWriterDelegate getWriter, IPrinterDevicePipelineWarnings warnings, IPrinterDeviceInfo printerDeviceInfo, PrvCst PrvCst)
        {
            Collection<IXpsFixedPageModel> fixedPages = new Collection<IXpsFixedPageModel>();

            try
            {
                Collection<IXpsPrintSettings> collXpsPrintSettings = new Collection<IXpsPrintSettings>();

                bool localStopOperation = false;    // local stop operation flags

                IXpsFixedPageModel xpsFixedPageModel = null;

                lock (sharedData)
                {
                    localStopOperation = stopOperation;
                }

                // Pulls pages until the provider returns null or a stop is seen. Each page's
                // merged ticket is wrapped in XpsPrintSettings in a parallel collection with the
                // same order.
                do
                {
                    xpsFixedPageModel = xpsFixedPageProvider.GetFixedPage();

                    if (xpsFixedPageModel != null)
                    {
                        fixedPages.Add(xpsFixedPageModel);
                        collXpsPrintSettings.Add(new XpsPrintSettings(xpsFixedPageModel.GetMergedPrintTicket()));
                    }

                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }

                } while (xpsFixedPageModel != null && localStopOperation == false);

                // Condition handling runs only when at least one page was read and PrvCst supplies
                // a non-empty condition array. A null PrvCst skips it.
                if (fixedPages.Count > 0 && PrvCst != null && PrvCst.Conditions != null && PrvCst.Conditions.Length > 0)
                {
                    // One flag per condition, starting false. The flag becomes true once any page
                    // satisfies the condition.
                    Collection<Pair<Condition, bool>> execution_flag = new Collection<Pair<Condition, bool>>();
                    foreach (Condition condition in PrvCst.Conditions)
                    {
                        execution_flag.Add(new Pair<Condition, bool>(condition, false));
                    }

                    //process:Condition check
                    PageSizeEvaluator condition_check = new PageSizeEvaluator(collXpsPrintSettings, printerDeviceInfo);

                    // A stop breaks the inner condition loop; the outer loop then sees the same
                    // flag and breaks as well.
                    foreach (IXpsPrintSettings xps_print_setting in collXpsPrintSettings)
                    {
                        lock (sharedData)
                        {
                            localStopOperation = stopOperation;
                        }

                        if (localStopOperation == true)
                        {
                            break;
                        }

                        foreach (Pair<Condition, bool> pair in execution_flag)
                        {
                            lock (sharedData)
                            {
                                localStopOperation = stopOperation;
                            }

                            if (localStopOperation == true)
                            {
                                break;
                            }

                            // A condition already hit is not evaluated again for later pages, so
                            // each condition is matched at most once.
                            if (pair.Second == false)
                            {
                                ExpressionEvaluator pt_rule_set_process = new ExpressionEvaluator(xps_print_setting, condition_check);
                                if (pt_rule_set_process.Evaluate(pair.First.value))
                                {
                                    pair.Second = true;
                                }
                            }
                        }
                    }
                    //process:Condition hit then execute action
                    IXpsPackageWriter writer = null;

                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }

                    // Calls getWriter with no wait between calls until it returns a writer or a
                    // stop is requested.
                    while (writer == null && localStopOperation == false)
                    {
                        writer = getWriter();

                        lock (sharedData)
                        {
                            localStopOperation = stopOperation;
                        }
                    }

                    // Whenever a writer was obtained it is closed, even if a stop meant
                    // ConditionHitProcess was skipped.
                    if (writer != null)
                    {
                        if (localStopOperation == false)
                        {
                            ConditionHitProcess(fixedPages, writer, execution_flag);
                        }

                        writer.CloseWriter();
                    }


                    //Warning
                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }
                    // One warning is added per hit condition, however many pages matched it. Its
                    // texts come from LocalizationData lookups of the condition's Caution fields.
                    if (localStopOperation == false)
                    {
                        //Warning Dialog Display
                        foreach (Pair<Condition, bool> pair in execution_flag)
                        {
                            if (pair.Second == true)
                            {
                                warnings.Add(new DeviceWarning(EDeviceSimulation.Unknown, LocalizationData.Query(pair.First.Caution.setting), LocalizationData.Query(pair.First.Caution.detail), LocalizationData.Query(pair.First.Caution.condition), LocalizationData.Query(pair.First.Caution.result), true, (uint)1, (uint)1));
                            }
                        }
                    }
                }//End If:PrvCst.Condition check
            }
            catch (Exception)
            {
            }

            // The list may be partial if a stop or an exception ended the reading early.
            return fixedPages;
        }

        /// <summary>
        /// Works in two passes over the hit conditions. It first edits the sequence print ticket,
        /// then edits each page ticket, writing only tickets that were changed.
        /// </summary>
        private void ConditionHitProcess(Collection<IXpsFixedPageModel> fixedpages, IXpsPackageWriter writer, Collection<Pair<Condition, bool>> execution_flag)
        {
            bool localStopOperation = false;    // local stop operation flags

            if (fixedpages.Count > 0)
            {
                // One reader, taken from the first page, serves the sequence ticket and every page
                // ticket. It is closed after both passes.
                IXpsPackageReader reader = fixedpages[0].GetXpsReaderDelegate();
                // This XML is edited in place by each applier below and written once, after all
                // hit conditions have been applied.
                XmlDocument xmldoc = reader.GetFixedDocumentSequencePrintTicket();
                bool Update_Flg = false;

                FeatureValueApplier pt_conditiondependentprocess;

                // A stop skips the remaining conditions, but changes already made are still
                // written, because Update_Flg is already set.
                foreach (Pair<Condition, bool> pair in execution_flag)
                {
                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }

                    if (localStopOperation == false)
                    {
                        if (pair.Second == true)
                        {
                            Condition condition = pair.First;
                            global::WELTAREL.PrinterLib.Customize.Action action = condition.Action;

                            pt_conditiondependentprocess = new FeatureValueApplier(action.function, pair.First.Action.value, xmldoc);
                            pt_conditiondependentprocess.SetPTValue();

                            Update_Flg = true;
                        }
                    }
                }

                if (Update_Flg == true)
                {
                    writer.SetPrintTicket(reader.GetFixedDocumentSequenceUri(), xmldoc);
                }

                foreach (IXpsFixedPageModel fixedpage in fixedpages)
                {
                    lock (sharedData)
                    {
                        localStopOperation = stopOperation;
                    }

                    if (localStopOperation == false)
                    {
                        bool update_flg = false;
                        // Each page's ticket XML is read separately and written back only if at
                        // least one condition changed it.
                        XmlDocument xml = reader.GetFixedPagePrintTicket(fixedpage.FixedPageUri);

                        //Build Rule SetItems.
                        IXpsPrintSettings rule_fixedpage = fixedpage.Settings;

                        foreach (Pair<Condition, bool> pair in execution_flag)
                        {
                            if (pair.Second == true)
                            {
                                Condition condition = pair.First;
                                global::WELTAREL.PrinterLib.Customize.Action action = condition.Action;
                                //First: Incorrect Action value conversion, External PrvCst check. 
                                PrintTicketValueChecker pt_actiondependentprocess = new PrintTicketValueChecker(action.function, pair.First.Action.value, TokenTypes.Operator_Equals, rule_fixedpage);
                                // The check uses the page's parsed Settings, not the XML being
                                // edited. Example: if an action sets a feature to a value the page
                                // already has, nothing is written for that page; a page with a
                                // different value gets the XML update.
                                if (pt_actiondependentprocess.CheckPTValue() == false)
                                {
                                    //Second: The following process executed, When the device setting and the Action settings did not correspond
                                    condition = pair.First;
                                    action = condition.Action;

                                    pt_conditiondependentprocess = new FeatureValueApplier(action.function, pair.First.Action.value, xml);
                                    pt_conditiondependentprocess.SetPTValue();

                                    update_flg = true;
                                }
                            }
                        }

                        if (update_flg == true)
                        {
                            writer.SetPrintTicket(fixedpage.FixedPageUri, xml);
                        }
                    }
                }

                reader.CloseReader();
            }
        }

        #endregion
        #region Delegates
        /// <summary>
        /// Every implementation assigns settingName before returning, even when it returns null,
        /// which is what lets SetDocumentSettings read it unconditionally.
        /// </summary>
        private delegate Settings.ISetting SettingSource(Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, out SettingNameEnum settingName);
        #endregion Delegates
    }
}
