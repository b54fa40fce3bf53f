using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.Customize;

namespace FoldProcessing
{
    // The fold processors keep the media size of the job's first sheet; a sheet's size is valid
    // for folding with the others when it is that size.
    internal partial class FoldOperator3
    {
        private void InitializeFoldSettings(IWritablePreviewDocumentSheet documentSheet)
        {
            mediaSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
        }

        protected bool IsPageSizeValid(MediaSizeSetting sheetMediaSize)
        {
            return sheetMediaSize != null && sheetMediaSize.Equals(mediaSize);
        }
    }

    internal partial class FoldOperator2
    {
        private void AddMediaSizeSettingForSimulator(IWritablePreviewDocumentSheet documentSheet)
        {
            foldMediaSetting = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
        }

        protected bool IsStandardMedia(MediaSizeSetting sheetMediaSize)
        {
            return sheetMediaSize != null && sheetMediaSize.Equals(foldMediaSetting);
        }
    }

    internal partial class BufferedLimitFoldProcessor
    {
        private void InitializeFromFirstSheet(IWritablePreviewDocumentSheet documentSheet)
        {
            sheetMediaSizeSetting = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
        }

        private bool IsLocalSheetValidMediaSize(MediaSizeSetting sheetMediaSize)
        {
            return sheetMediaSize != null && sheetMediaSize.Equals(sheetMediaSizeSetting);
        }
    }

    internal partial class FoldingDocumentPipeline
    {
        /// <summary>
        /// The document's media size is taken from its first sheet.
        /// </summary>
        private void ComputeItemLayoutPrintVariationInDocumentLevel(IWritablePreviewDocumentSheet documentSheet)
        {
            m_documentMediaSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
        }

        private bool IsValidMediaSizeForValid(MediaSizeSetting sheetMediaSize)
        {
            return sheetMediaSize != null && sheetMediaSize.Equals(m_documentMediaSize);
        }
    }

    partial class FoldValidator
    {
        /// <summary>
        /// The print ticket name of the device's paper size with the given id, or null when the
        /// device has no such paper.
        /// </summary>
        private static string GetPaperSizeFromName(string paperSizeId, PaperSize[] paperSizes)
        {
            if (paperSizes != null)
            {
                foreach (PaperSize paperSize in paperSizes)
                {
                    if (paperSize.Id == paperSizeId)
                    {
                        return paperSize.PaperSizeName;
                    }
                }
            }
            return null;
        }
    }
}
