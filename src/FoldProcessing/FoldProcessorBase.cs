using System.Collections.Generic;
using System.Linq;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.XpsDocument;
using PrintTicketLib.Device.PrintSettingsData;
using WELTAREL.PrinterLib.DeviceOptions;
using System.Diagnostics;


using WELTAREL.PrinterLib;
using OperatorInfo;

namespace FoldProcessing
{
    /// <summary>
    /// Shared state for fold stages: job fold data, device fold info and the sheet counter the
    /// subclasses check.
    /// </summary>
    internal abstract class FoldProcessorBase : IDocumentProcessor
    {
        #region members

        protected IDeviceDocumentConsumer documentConsumer;
        protected IPrinterDeviceInfo deviceInfo;
        private IXpsDocumentModel documentModel;
        protected IPrinterDevicePipelineWarnings pipelineWarnings;

        protected JobFoldingData foldingData;
        protected IPrinterDeviceFoldInfo foldInfo;
        /// <summary>
        /// Subclasses compare this count against the device sheet limit.
        /// </summary>
        protected ulong sheetsProcessed;
        protected JobFeedDirectionData feedDirectionData;
        /// <summary>
        /// Whether the fold info came from the device's default entry: set by the fold info lookup
        /// and passed on to the media size checks.
        /// </summary>
        protected bool foldFlag;

        private JobFinishData finishData;
        private IWritableSettings currentDocumentSettings;
        private string deviceName;
        private JobPerPageSetCollectionData perPageSetCollection;
        #endregion

        #region con/destructor

        /// <summary>
        /// Constructur
        /// </summary>
        /// <param name="consumer"></param>
        /// <param name="xpsDocumentModel"></param>
        /// <param name="printerDeviceInfo"></param>
        /// <param name="printerDeviceWarnings"></param>
        public FoldProcessorBase(
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings
            )
        {
            documentConsumer = consumer;
            documentModel = xpsDocumentModel;
            deviceInfo = printerDeviceInfo;
            pipelineWarnings = printerDeviceWarnings;
        }
        #endregion

        #region virtual methods

        /// <summary>
        /// Stores the document settings and forwards them to the next module.
        /// </summary>
        /// <param name="documentSettings">the complete settings of the document</param>
        public virtual void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // Kept for later sheet processing, then forwarded unchanged.
            this.currentDocumentSettings = documentSettings;
            documentConsumer.SendDocumentSettings( documentSettings );
        }

        /// <summary>
        /// Process the page content of the document part.
        /// </summary>
        /// <param name="documentSheet">current document sheet</param>
        public abstract void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet);

        /// <summary>
        /// Is used to initialize the document with job settings data.
        /// </summary>
        protected virtual void InitializeDocument()
        {
            //get settings from fixed document sequence as needed for folding
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out foldingData);
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out feedDirectionData);
            this.documentModel.GetFixedDocumentSequence().Settings.Get(out finishData);

            //get fold info
            if (foldingData != null)
            {
                // FoldNone leaves foldInfo null, which the validity checks treat as finisher not
                // available.
                if (foldingData.JobFolding != PrintTicketLib.Device.PrintTicketSchema.JobFoldingSchema.EJobFoldingOption.Off)
                {
                    // feedDirectionData is used here without a null check, so folding requires
                    // feed direction settings as well.
                    foldInfo = deviceInfo.GetDeviceFoldInfo(
                    SettingsDataConvert.ToPreviewDocumentSetting(foldingData.JobFolding, feedDirectionData.JobFeedDirectionMode), out this.foldFlag);
                }
            }
            if (foldInfo!=null)
            {
                deviceName = foldInfo.DeviceName;
            }
        }

        /// <summary>
        /// Finalizes the document after all pages were processed.
        /// </summary>
        public abstract void FinalizeDocument();

        #endregion

        #region protected methods

        /// <summary>
        /// Processes the given sheet.
        /// </summary>
        /// <param name="documentSheet">sheet to process</param>
        /// <param name="exceptionOccured">true if an exception occured while processing</param>
        /// <returns>the processed sheet</returns>
        protected abstract IWritablePreviewDocumentSheet GetProcessedDocumentSheet(IWritablePreviewDocumentSheet documentSheet, out bool exceptionOccured);

        /// <summary>
        /// Checks the given fold settings for downlload limitations
        /// </summary>
        /// <param name="foldMode">selected fold mode</param>
        /// <param name="mediaType">selected media type of first page</param>
        /// <param name="mediaWeight">selected media weight of first page</param>
        /// <param name="sheetMediaSize">selected media size of first page</param>
        /// <param name="bindingPos">selected binding position</param>
        /// <param name="paperFeedEdge">selected paper feed edge based on job feed direction settings (long edge, short edge)</param>
        protected abstract void CheckIfValidForFoldProcess(
            EFoldMode foldMode,
            EFoldModeType foldModeType, 
            EPrintMode printMode,
            PageMediaTypeData mediaType,
            JobMediaWeightData mediaWeight,
            MediaSizeSetting sheetMediaSize,
            BindingPositionEnum bindingPos,
            EPaperFeedDirection paperFeedEdge );

        /// <summary>
        /// Provides the mapping of print ticket fold types to render graphics fold types.
        /// </summary>
        /// <param name="foldMode">folding mode to map types for</param>
        /// <returns>list of FoldTypeEnum types</returns>
        protected abstract List<FoldTypeEnum> GetFoldTypeMap(EFoldMode foldMode);

        /// <summary>
        /// Sheets that are not folded: post inserter covers, which join the job after folding,
        /// and transparencies.
        /// </summary>
        protected bool IsFoldExcluded(IWritablePreviewDocumentSheet documentSheet)
        {
            EDocumentSheetSideType sideType = documentSheet.FrontSide.SheetSideType;
            return sideType == EDocumentSheetSideType.PICover || sideType == EDocumentSheetSideType.OHP;
        }

        /// <summary>
        /// Checks the sheet against the device (CheckIfValidForFoldProcess throws a FoldException
        /// when it can't be folded), counts it, and gives it the fold setting: the fold lines
        /// where the device folds this media, each with the fold type the mode maps it to, tied
        /// to the limit setting so that the folds are switched off once a limit is exceeded.
        /// </summary>
        protected IWritablePreviewDocumentSheet FoldDocumentSheet(IWritablePreviewDocumentSheet documentSheet, FoldLimitSetting limitSetting)
        {
            EFoldMode foldMode = SettingsDataConvert.ToPreviewDocumentSetting(foldingData.JobFolding, feedDirectionData.JobFeedDirectionMode);
            EFoldModeType foldModeType = SettingsDataConvert.ToPreviewDocumentSetting(foldingData.JobFoldingType);
            EPaperFeedDirection paperFeedEdge = SettingsDataConvert.ToPreviewDocumentSetting(feedDirectionData.JobFeedDirectionMode);
            MediaSizeSetting sheetMediaSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            BindingPositionSetting bindingSetting = documentSheet.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
            BindingPositionEnum bindingPos = bindingSetting != null ? bindingSetting.BindingPosition : BindingPositionEnum.Left;
            JobMediaWeightData mediaWeight = null;
            IPreviewPage firstPage = GetFirstPage(documentSheet);
            if (firstPage != null)
            {
                documentModel.GetFixedDocumentSequence().GetFixedDocument(firstPage.FixedDocumentUri).GetFixedPage(firstPage.FixedPageUri).Settings.Get(out mediaWeight);
            }

            CheckIfValidForFoldProcess(foldMode, foldModeType, EPrintMode.Normal, SelectPageMediaType(documentSheet), mediaWeight, sheetMediaSize, bindingPos, paperFeedEdge);
            sheetsProcessed++;

            List<FoldInfo> foldInfoList = new List<FoldInfo>();
            List<FoldPosition> foldPositions = foldInfo.GetFoldSettings(foldMode, sheetMediaSize, paperFeedEdge, foldFlag);
            List<FoldTypeEnum> foldTypes = GetFoldTypeMap(foldMode);
            if (foldPositions != null && sheetMediaSize != null)
            {
                // The positions run along the sheet's height, from its top edge.
                System.Windows.Size size = sheetMediaSize.EffectiveMediaSize;
                for (int i = 0; i < foldPositions.Count && i < foldTypes.Count; i++)
                {
                    double y = FoldOperator.ConvertMicronToXps(foldPositions[i].FoldSize);
                    foldInfoList.Add(new FoldInfo(new System.Windows.Point(0, y), new System.Windows.Point(size.Width, y),
                        new System.Windows.Point(0, y), size.Width, System.Math.Max(0, size.Height - y), foldTypes[i], size.Width, FoldInfo.FOLDLINEMARGIN));
                }
            }
            FoldSetting foldSetting = new FoldSetting(true, foldInfoList, foldMode, foldModeType, foldingData.JobFoldingPages);
            foldSetting.SetLimitDelegate(limitSetting);
            documentSheet.WritableSettings.RemoveSetting(SettingNameEnum.FoldSetting);
            documentSheet.WritableSettings.AddSetting(SettingNameEnum.FoldSetting, foldSetting);
            documentSheet.WritableSettings.RemoveSetting(SettingNameEnum.FoldLimitSetting);
            documentSheet.WritableSettings.AddSetting(SettingNameEnum.FoldLimitSetting, limitSetting);
            return documentSheet;
        }

        /// <summary>
        /// The media type of the sheet's first page, as its print ticket gives it; for a sheet
        /// without pages, the sheet's media type setting.
        /// </summary>
        protected PageMediaTypeData SelectPageMediaType(IWritablePreviewDocumentSheet documentSheet)
        {
            PageMediaTypeData mediaType = null;
            IPreviewPage firstPage = GetFirstPage(documentSheet);
            if (firstPage != null)
            {
                documentModel.GetFixedDocumentSequence().GetFixedDocument(firstPage.FixedDocumentUri).GetFixedPage(firstPage.FixedPageUri).Settings.Get(out mediaType);
            }
            MediaTypeSetting mediaTypeSetting = documentSheet.Settings.GetSetting(SettingNameEnum.MediaTypeSetting) as MediaTypeSetting;
            if (mediaType == null && mediaTypeSetting != null)
            {
                mediaType = new PageMediaTypeData() { Namespace = mediaTypeSetting.MediaTypeNamespace, PageMediaType = mediaTypeSetting.MediaType };
            }
            return mediaType;
        }

        private static IPreviewPage GetFirstPage(IPreviewDocumentSheet documentSheet)
        {
            foreach (IPreviewDocumentSheetSide side in new IPreviewDocumentSheetSide[] { documentSheet.FrontSide, documentSheet.BackSide })
            {
                if (side != null)
                {
                    foreach (IPreviewPage page in side.PageCollection.Keys)
                    {
                        return page;
                    }
                }
            }
            return null;
        }
      
        #endregion
    }
}
