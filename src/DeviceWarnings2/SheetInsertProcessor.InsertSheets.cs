namespace DeviceWarnings2
{
    using System.Collections.Generic;
    using global::WELTAREL.PreviewDocument.Settings;
    using global::WELTAREL.PreviewDocument;

    using global::PrintTicketLib.Device.PrintSettingsData;
    using global::PrintTicketLib.Device.PrintTicketSchema;

    // Insert sheets: a per-page set of the job in Blank print mode puts an unprinted sheet, fed
    // from the set's tray with its media type, after the sheet that carries the set's page. Every
    // sheet is numbered in sending order and sent once its back side is settled.
    internal partial class SheetInsertProcessor
    {
        private void GetJobPerPageSetsFromDevice()
        {
            this.xpsDocumentModel.GetFixedDocumentSequence().Settings.Get(out this.jobPerPageSets);
        }

        /// <summary>
        /// The insert sheet that follows the given sheet, or null.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateInsertDocumentSheet(IWritablePreviewDocumentSheet documentSheet)
        {
            return CreateInsertSheet(documentSheet, GetInsertSet(GetLastPageNum(documentSheet)));
        }

        /// <summary>
        /// The insert sheet asked for after the last page of the document, or null.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateInsertLastSheet()
        {
            if (this.currentDocumentSheet == null || this.jobPerPageSets == null)
            {
                return null;
            }
            int lastPageNum = GetLastPageNum(this.currentDocumentSheet);
            foreach (int pageNum in this.jobPerPageSets.LogicalPageToPerPageSetDataMap.Keys)
            {
                JobPerPageSetData insertSet = pageNum > lastPageNum ? GetInsertSet(pageNum) : null;
                if (insertSet != null)
                {
                    return CreateInsertSheet(this.currentDocumentSheet, insertSet);
                }
            }
            return null;
        }

        private void ProcessDocument(IWritablePreviewDocumentSheet documentSheet)
        {
            documentSheet.SetSheetNum(this.pageIndex++);
        }

        private void ProcessInsertDocument(IWritablePreviewDocumentSheet insertSheet)
        {
            insertSheet.GetFrontSide().SetSheetSideType(EDocumentSheetSideType.Blank);
            insertSheet.SetSheetNum(this.pageIndex++);
        }

        /// <summary>
        /// A back side without pages stays white; the sheet is then sent on.
        /// </summary>
        private void ProcessBackWhiteDocument(IWritablePreviewDocumentSheet documentSheet)
        {
            IWritablePreviewDocumentSheetSide backSide = documentSheet.GetBackSide();
            if (backSide != null && backSide.PageCollection.Count == 0)
            {
                backSide.SetSheetSideType(EDocumentSheetSideType.Blank);
            }
            this.documentConsumer.SendDocumentSheet(documentSheet);
        }

        /// <summary>
        /// The active per-page set of the page when it asks for a blank insert sheet, else null.
        /// </summary>
        private JobPerPageSetData GetInsertSet(int pageNum)
        {
            JobPerPageSetData perPageSet = this.jobPerPageSets != null ? this.jobPerPageSets.GetJobPerPageSetData(pageNum) : null;
            if (perPageSet != null && perPageSet.PrintMode == JobPerPageSetSchema.EPrintModeOption.Blank)
            {
                return perPageSet;
            }
            return null;
        }

        private static int GetLastPageNum(IWritablePreviewDocumentSheet documentSheet)
        {
            int lastPageNum = 0;
            foreach (IPreviewDocumentSheetSide side in new IPreviewDocumentSheetSide[] { documentSheet.FrontSide, documentSheet.BackSide })
            {
                if (side == null)
                {
                    continue;
                }
                foreach (IPreviewPage page in side.PageCollection.Keys)
                {
                    if (page.VirtualPipelinePageNum > lastPageNum)
                    {
                        lastPageNum = page.VirtualPipelinePageNum;
                    }
                }
            }
            return lastPageNum;
        }

        /// <summary>
        /// An empty sheet that falls back on the given sheet's settings, with the set's tray and
        /// media type.
        /// </summary>
        private static IWritablePreviewDocumentSheet CreateInsertSheet(IWritablePreviewDocumentSheet documentSheet, JobPerPageSetData insertSet)
        {
            if (insertSet == null)
            {
                return null;
            }
            IWritablePreviewDocumentSheet insertSheet = new PreviewDocumentSheetModel();
            insertSheet.WritableSettings = new PreviewDocumentSheetSetting(documentSheet.WritableSettings);
            if (insertSet.Tray != null)
            {
                insertSheet.WritableSettings.AddSetting(SettingNameEnum.InputBinSetting, new InputBinSetting(insertSet.Tray.PageInputBin));
            }
            if (insertSet.MediaType != null)
            {
                insertSheet.WritableSettings.AddSetting(SettingNameEnum.MediaTypeSetting, new MediaTypeSetting(insertSet.MediaType));
            }
            IWritablePreviewDocumentSheetSide front = new PreviewDocumentSheetSideModel();
            front.WritableSettings = new PreviewDocumentSheetSideSetting(insertSheet.WritableSettings);
            IWritablePreviewDocumentSheetSide back = new PreviewDocumentSheetSideModel();
            back.WritableSettings = new PreviewDocumentSheetSideSetting(insertSheet.WritableSettings);
            insertSheet.SetFrontSide(front);
            insertSheet.SetBackSide(back);
            return insertSheet;
        }
    }
}
