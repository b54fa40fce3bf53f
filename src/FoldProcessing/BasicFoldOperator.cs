using System;

using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.PrinterLib.DeviceOptions.Fold;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.XpsDocument;
using SettingsData = PrintTicketLib.Device.PrintSettingsData;

namespace FoldProcessing
{
    /// <summary>
    /// BasicFoldOperator simulates sheets for Fold Device.
    /// </summary>
    internal class BasicFoldOperator : FoldOperator2
    {
        /// <summary>
        /// Constructor of BasicFoldOperator with parameter.
        /// </summary>
        /// <param name="consumer"> Document Consumer</param>
        /// <param name="xpsDocumentModel"> XPS Document Model</param>
        /// <param name="printerDeviceInfo">printer device information</param>
        /// <param name="printerDeviceWarnings">printer device's warning</param>
        public BasicFoldOperator(IDeviceDocumentConsumer consumer,
                                     IXpsDocumentModel xpsDocumentModel,
                                     IPrinterDeviceInfo printerDeviceInfo,
                                     IPrinterDevicePipelineWarnings printerDeviceWarnings)
            : base(consumer, xpsDocumentModel, printerDeviceInfo, printerDeviceWarnings)
        {

        }
        /// <summary>
        /// To check whether  all condition are matched or not for fold mode
        /// </summary>
        /// <param name="foldMode">Fold Mode to be validated</param>
        /// <param name="foldModeType">Fold Mode type of the fold Mode ( Plane/Saddle/Bind)</param>
        /// <param name="printMode">Print mode (Simplex/Duplex)</param>
        /// <param name="mediaType">Media type</param>
        /// <param name="mediaWeight">Media Weight</param>
        /// <param name="sheetMediaSize">Media Size of the Sheet.</param>
        /// <param name="bindingPos">Binding position of the job</param>
        /// <param name="paperFeedEdge">Paper feed edge i.e. LEF/SEF</param>
        protected override void CheckIfValidForFoldProcess(EFoldMode foldMode, EFoldModeType foldModeType, EPrintMode printMode, SettingsData.PageMediaTypeData mediaType, SettingsData.JobMediaWeightData mediaWeight, MediaSizeSetting sheetMediaSize, BindingPositionEnum bindingPos, EPaperFeedDirection paperFeedEdge)
        {
            // Same checks as FoldOperator2 except the job-wide sheet-count cap, so this operator
            // never reports MaxSheetCountExceeded.
            ulong actSheetCntLimit = 0;
            if (foldInfo == null)
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FinisherNotAvailable, "");
            }

            if (!foldInfo.IsValidFoldMode(foldMode))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.FoldModeNotSupported, null);
            }

            // Non-standard sizes can only take a plain fold of a single page.
            if (!IsStandardMedia(sheetMediaSize))
            {
                if (foldModeType == EFoldModeType.AllPage || foldModeType == EFoldModeType.PageUnit || foldingData.JobFoldingPages > 1)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
                }
            }

            if (!foldInfo.IsValidMediaSize(foldMode, printMode, sheetMediaSize, paperFeedEdge, foldFlag))
            {
                throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaSize, null);
            }

            // To Check Whether Media Type and Sheet Weight are valid
            IFoldDeviceLimitation foldDeviceLimitation = foldInfo.GetFoldLimitation(foldMode);
            if (foldDeviceLimitation != null)
            {
                if (!foldDeviceLimitation.IsValidMediaType(mediaType, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }

                if (!foldDeviceLimitation.IsValidSheetWeight(mediaWeight, printMode))
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaWeight, null);
                }
                // Only checked for zero, meaning the media type cannot be folded; the value is not
                // kept as a cap.
                actSheetCntLimit = foldDeviceLimitation.GetSheetCountLimit(mediaType, EPrintMode.Normal);
                if (actSheetCntLimit == 0)
                {
                    throw new FoldException(FoldException.EFoldOptionWarning.InvalidMediaType, null);
                }
            }
        }
    }
}
