/*
 * Rotates the front and back images of each sheet by the angles from GetRotateSettings, then
 * rewrites the media size orientation of the sheet and its child sheets. Rotation settings are
 * looked up against a persisted sheet. The first sheet is compared with itself, and every later
 * sheet with the sheet processed before it, because the current sheet is persisted at the end of
 * each call. Settings pass through unchanged.
 */
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.PrinterLib;
using OperatorInfo;

namespace DeviceWarnings2
{
    internal partial class SheetOrientationProcessor : IDocumentProcessor

    {
        private IImageRotateTable _imageRotateTable;
        private IDeviceDocumentConsumer _consumer;
        private IPrinterDeviceInfo _printerDeviceInfo;
        private IPreviewDocumentSheet _resultPrvDocumentSheet;
        
        public SheetOrientationProcessor(IDeviceDocumentConsumer consumer, IPrinterDeviceInfo printerDeviceInfo, IImageRotateTable imageRotateTable)
        {
            _consumer = consumer;
            _printerDeviceInfo = printerDeviceInfo;
            _imageRotateTable = imageRotateTable;
        }

        public void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            _consumer.SendDocumentSettings(documentSettings);
        }

        public void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            // The second GetRotateSettings call overwrites the front side's value, so only the
            // orientation from the back side's lookup survives. That orientation is the one
            // written into the media size settings.
            OrientationEnum newOrientationEnum = new OrientationEnum();
            int angle = 0;

            if (GetPersistSheetInterface() == null)
            {
                SetPersistSheetInterface((IPreviewDocumentSheet)documentSheet);
            }

            IWritablePreviewDocumentSheetSide tempSide = documentSheet.GetFrontSide();
            GetRotateSettings(GetPersistSheetInterface(), tempSide, out newOrientationEnum, out angle);
            RotateImage(tempSide, angle);

            tempSide = documentSheet.GetBackSide();
            GetRotateSettings(GetPersistSheetInterface(), tempSide, out newOrientationEnum, out angle);
            RotateImage(tempSide, angle);

            // Walks the sheet and its chain of child sheets until GetChildSheet returns null. Each
            // sheet's MediaSizeSetting is replaced by one with the same paper data and the new
            // orientation.
            IWritablePreviewDocumentSheet tempDocumentSheet = documentSheet;
            while (tempDocumentSheet != null)
            {
                IWritableSettings tempWritableSettings = tempDocumentSheet.WritableSettings;
                MediaSizeSetting settingTemp = tempWritableSettings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
                MediaSizeSetting newSetting = new MediaSizeSetting(settingTemp.MediaSizePTData, newOrientationEnum);

                tempWritableSettings.RemoveSetting(SettingNameEnum.MediaSizeSetting);
                tempWritableSettings.AddSetting(SettingNameEnum.MediaSizeSetting, newSetting);

                tempDocumentSheet = tempDocumentSheet.GetChildSheet();
            }
            // Persisting this sheet makes it the reference for the next sheet's rotation lookup.
            SetPersistSheetInterface((IPreviewDocumentSheet)documentSheet);
            _consumer.SendDocumentSheet(documentSheet);
        }

        public void FinalizeDocument()
        {
        }
    }
}
