using System.Collections.Generic;
using System.Windows;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib.DeviceOptions.CenterErase;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using PrintTicketLib.Device.PrintSettingsData;
using PrintTicketLib.Device.PrintTicketSchema;

namespace FoldProcessing
{
    partial class CenterEraseOperator2
    {
        /// <summary>
        /// With center erase asked for, the band of the device's center erase width along the
        /// middle of the sheet is erased on both sides. Without a device for it, the sheet stays
        /// as it is and a finisher-not-found warning is kept, once.
        /// </summary>
        void ShiftByCenterEraseMargins(IWritablePreviewDocumentSheet documentSheet)
        {
            JobCenterEraseData centerErase;
            documentModel.GetFixedDocumentSequence().Settings.Get(out centerErase);
            if (centerErase == null || centerErase.JobCenterErase != JobCenterEraseSchema.EJobCenterEraseOption.On)
            {
                return;
            }
            IPrinterDeviceCenterEraseInfo centerEraseInfo = deviceInfo.GetDeviceCenterEraseInfo();
            if (centerEraseInfo == null)
            {
                if (m_Warnings.Count == 0)
                {
                    m_Warnings.Add(new KeyValuePair<ECenterEraseWarning, string>(ECenterEraseWarning.FinisherNotFound, string.Empty));
                }
                return;
            }
            MediaSizeSetting mediaSize = documentSheet.Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            if (mediaSize == null)
            {
                return;
            }
            Size size = mediaSize.EffectiveMediaSize;
            double width = FoldOperator.ConvertMicronToXps(centerEraseInfo.CenterEraseWidth);
            Rect eraseArea = new Rect((size.Width - width) / 2, 0, width, size.Height);
            documentSheet.WritableSettings.RemoveSetting(SettingNameEnum.CenterEraseSetting);
            documentSheet.WritableSettings.AddSetting(SettingNameEnum.CenterEraseSetting, new CenterEraseSetting(true, eraseArea));
        }
    }
}
