using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using PrintTicketLib.Device.PrintSettingsData;

namespace FoldProcessing
{
    internal partial class DocumentConsumerAdapter
    {
        /// <summary>
        /// The job's image shift: each side gets the offsets of its face (front or back), in
        /// hundredths of the ticket's unit, when the shift is on.
        /// </summary>
        private void ProcessSheet(IWritablePreviewDocumentSheet sheet)
        {
            JobImageShiftData imageShift;
            m_xpsDocumentModel.GetFixedDocumentSequence().Settings.Get(out imageShift);
            if (imageShift == null || !imageShift.IsEnabled)
            {
                return;
            }
            SetImageShift(sheet.GetFrontSide(), imageShift.Front);
            SetImageShift(sheet.GetBackSide(), imageShift.Back);
        }

        private static void SetImageShift(IWritablePreviewDocumentSheetSide side, ImageShiftInfo shift)
        {
            if (side == null || shift == null)
            {
                return;
            }
            side.WritableSettings.RemoveSetting(SettingNameEnum.ImageShiftSetting);
            side.WritableSettings.AddSetting(SettingNameEnum.ImageShiftSetting,
                new ImageShiftSetting(true, shift.HorizontalOffset / ScaleFactor, shift.VerticalOffset / ScaleFactor));
        }
    }
}
