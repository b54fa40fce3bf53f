using System.Collections.Generic;
using System.Windows;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;

namespace DeviceWarnings2
{
    // Each transparency is followed by an interleave sheet fed from the job's interleave tray:
    // a printed copy of the transparency, or a blank sheet. The sheets sent are numbered in
    // sending order.
    internal partial class OhpInterleaveSheetProcessor
    {
        /// <summary>
        /// A sheet carrying the same pages as the given one, with its own copies of the settings.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateInterleaveCopy(IWritablePreviewDocumentSheet documentSheet)
        {
            IWritablePreviewDocumentSheet copy = CreateSheet(documentSheet);
            CopyPages(documentSheet.GetFrontSide(), copy.GetFrontSide());
            CopyPages(documentSheet.GetBackSide(), copy.GetBackSide());
            return copy;
        }

        /// <summary>
        /// The copy is paper from the interleave tray, not a transparency, so it loses the OHP
        /// setting.
        /// </summary>
        private void PrepareInterleaveCopy(IWritablePreviewDocumentSheet interleaveSheet)
        {
            interleaveSheet.WritableSettings.RemoveSetting(SettingNameEnum.OHPSetting);
            SetInterleaveTray(interleaveSheet);
        }

        /// <summary>
        /// Numbers the sheet and marks the sides of a transparency (a sheet with an OHP setting) as
        /// OHP sides.
        /// </summary>
        private void UpdateInterleavedSheet(IWritablePreviewDocumentSheet sheet)
        {
            OHPSetting ohpSetting = sheet.WritableSettings.GetSetting(SettingNameEnum.OHPSetting) as OHPSetting;
            if (ohpSetting != null && ohpSetting.OHPMode != OHPEnum.Off)
            {
                MarkSides(sheet, EDocumentSheetSideType.OHP);
            }
            sheet.SetSheetNum(_sheetCount++);
        }

        /// <summary>
        /// An empty sheet with the settings of the given one; UpdateBlankInterleaveSheet makes it
        /// paper from the interleave tray.
        /// </summary>
        private IWritablePreviewDocumentSheet CreateBlankInterleaveSheet(IWritablePreviewDocumentSheet documentSheet)
        {
            return CreateSheet(documentSheet);
        }

        private void UpdateTransparencySheet(IWritablePreviewDocumentSheet documentSheet)
        {
            documentSheet.WritableSettings.RemoveSetting(SettingNameEnum.OHPSetting);
            documentSheet.WritableSettings.AddSetting(SettingNameEnum.OHPSetting, new OHPSetting(OHPEnum.OHPInterleaveSheet));
            UpdateInterleavedSheet(documentSheet);
        }

        private void UpdateBlankInterleaveSheet(IWritablePreviewDocumentSheet blankSheet)
        {
            blankSheet.WritableSettings.RemoveSetting(SettingNameEnum.OHPSetting);
            SetInterleaveTray(blankSheet);
            MarkSides(blankSheet, EDocumentSheetSideType.Blank);
            blankSheet.SetSheetNum(_sheetCount++);
        }

        private IWritablePreviewDocumentSheet CreateSheet(IWritablePreviewDocumentSheet documentSheet)
        {
            IWritablePreviewDocumentSheet sheet = new PreviewDocumentSheetModel();
            sheet.WritableSettings = DuplicateSettings(documentSheet.WritableSettings, documentSheet.WritableSettings.BaseHandler);
            IWritablePreviewDocumentSheetSide front = new PreviewDocumentSheetSideModel();
            front.WritableSettings = DuplicateSettings(documentSheet.GetFrontSide().WritableSettings, sheet.WritableSettings);
            front.SetSheetSideType(documentSheet.FrontSide.SheetSideType);
            IWritablePreviewDocumentSheetSide back = new PreviewDocumentSheetSideModel();
            back.WritableSettings = DuplicateSettings(documentSheet.GetBackSide().WritableSettings, sheet.WritableSettings);
            back.SetSheetSideType(documentSheet.BackSide.SheetSideType);
            sheet.SetFrontSide(front);
            sheet.SetBackSide(back);
            return sheet;
        }

        private static void CopyPages(IWritablePreviewDocumentSheetSide source, IWritablePreviewDocumentSheetSide destination)
        {
            foreach (KeyValuePair<IWritablePreviewPage, Point> page in source.WritablePageCollection)
            {
                destination.AddPreviewPage(page.Key, page.Value);
            }
        }

        private static void MarkSides(IWritablePreviewDocumentSheet sheet, EDocumentSheetSideType sideType)
        {
            sheet.GetFrontSide().SetSheetSideType(sideType);
            sheet.GetBackSide().SetSheetSideType(sideType);
        }

        /// <summary>
        /// Gives the sheet the interleave tray and the media that tray holds, when the device
        /// knows the tray.
        /// </summary>
        private void SetInterleaveTray(IWritablePreviewDocumentSheet sheet)
        {
            if (string.IsNullOrEmpty(_OHPData.OHPInterleaveTray))
            {
                return;
            }
            sheet.WritableSettings.RemoveSetting(SettingNameEnum.InputBinSetting);
            sheet.WritableSettings.AddSetting(SettingNameEnum.InputBinSetting, new InputBinSetting(_OHPData.OHPInterleaveTray));
            IPrinterDeviceTrayInfo tray = _printerDeviceInfo.GetDeviceInputTray(_OHPData.OHPInterleaveTray);
            if (tray != null && tray.MediaType != null)
            {
                sheet.WritableSettings.RemoveSetting(SettingNameEnum.MediaTypeSetting);
                sheet.WritableSettings.AddSetting(SettingNameEnum.MediaTypeSetting, new MediaTypeSetting(tray.MediaType));
            }
        }
    }
}
