using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.PrinterLib;
using static PrintTicketLib.Device.PrintTicketSchema.DocumentBindingEdgeSchema;

namespace DeviceWarnings2
{
    internal partial class SheetOrientationProcessor
    {
        /// <summary>
        /// The sheet the next sheet is compared with: the last one processed.
        /// </summary>
        private IPreviewDocumentSheet GetPersistSheetInterface()
        {
            return _resultPrvDocumentSheet;
        }

        private void SetPersistSheetInterface(IPreviewDocumentSheet sheet)
        {
            _resultPrvDocumentSheet = sheet;
        }

        /// <summary>
        /// Looks up, in the rotate table, the rotation and orientation that map the side's media
        /// onto the reference sheet's media, given the job's binding edge. A side or sheet without
        /// a media size, or no table entry, gives no rotation and the side's own orientation.
        /// </summary>
        private void GetRotateSettings(IPreviewDocumentSheet referenceSheet, IWritablePreviewDocumentSheetSide side, out OrientationEnum orientation, out int angle)
        {
            angle = 0;
            MediaSizeSetting sideMediaSize = side.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            MediaSizeSetting referenceMediaSize = referenceSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            orientation = sideMediaSize != null ? sideMediaSize.MediaOrientation : OrientationEnum.Portrait;
            if (sideMediaSize == null || referenceMediaSize == null)
            {
                return;
            }

            BindingPositionSetting binding = side.Settings.GetSetting(SettingNameEnum.BindingPositionSetting) as BindingPositionSetting;
            EDocumentBindingOption bindingEdge = binding != null ? binding.BindingEdgeData.BindingEdge : EDocumentBindingOption.Left;

            Pair<int, OrientationEnum> rotateSetting = _imageRotateTable.GetImageRotateSettings(
                referenceMediaSize, GetFeedDirection(referenceMediaSize), referenceMediaSize.MediaOrientation, bindingEdge,
                sideMediaSize, GetFeedDirection(sideMediaSize), sideMediaSize.MediaOrientation);
            if (rotateSetting != null)
            {
                angle = rotateSetting.First;
                orientation = rotateSetting.Second;
            }
        }

        private EPaperFeedDirection GetFeedDirection(MediaSizeSetting mediaSize)
        {
            return SettingsDataConvert.ToPreviewDocumentSetting(_printerDeviceInfo.GetFeedDirectionFromMediaSize(mediaSize.MediaSizeNamespace, mediaSize.MediaSizeName));
        }

        /// <summary>
        /// Gives every page of the side the rotation, replacing any it had.
        /// </summary>
        private void RotateImage(IWritablePreviewDocumentSheetSide side, int angle)
        {
            foreach (IWritablePreviewPage page in side.WritablePageCollection.Keys)
            {
                page.WritableSettings.RemoveSetting(SettingNameEnum.RotationSetting);
                page.WritableSettings.AddSetting(SettingNameEnum.RotationSetting, new RotationSetting(angle));
            }
        }
    }
}
