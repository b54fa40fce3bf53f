/*
 * Adds tab layout to document sheets printed on tab paper as they pass through the device
 * pipeline. The document-settings pass stores the settings and reads the per-page data, page
 * resolution and duplex mode from the fixed document sequence. Each later sheet on tab-paper media
 * gets a TabPageSetting on its front side, computed from its last front-side page. Every sheet is
 * forwarded to the consumer whether or not a setting was added.
 */
using System.Collections.Generic;
using System.Windows;

using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.XpsDocument;

using PrintTicketLib.TalbeDex;
using PrintTicketLib.Device.PrintSettingsData;

using PT = PrintTicketLib.Device.PrintTicketSchema;

namespace DeviceWarnings2
{
    internal class TabPageSettingsOperator : WELTAREL.DeviceSimulation.Operators.PrinterDeviceOperator
    {
        private PageResolutionData _pageResolutionData;
        private PerPageData _perPageData;
        /// <summary>
        /// Set to true only for a one-sided job; other duplex options leave whatever value it
        /// already had.
        /// </summary>
        private bool _isSimplexJob;
        private IWritableSettings _documentSettings;

        public TabPageSettingsOperator(IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo)
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
        }

        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            _documentSettings = documentSettings;
            documentConsumer.SendDocumentSettings(documentSettings);

            documentModel.GetFixedDocumentSequence().Settings.Get(out _perPageData);
            documentModel.GetFixedDocumentSequence().Settings.Get(out _pageResolutionData);

            PageDuplexData pageDuplexData;
            documentModel.GetFixedDocumentSequence().Settings.Get(out pageDuplexData);
            if (pageDuplexData.PageDuplex == PT.PageDuplexSchema.EPageDuplexOption.OneSided)
            {
                _isSimplexJob = true;
            }

            documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// Relies on _perPageData, _pageResolutionData and _isSimplexJob from the settings pass, so
        /// the document settings must be processed before any sheet.
        /// </summary>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            MediaSizeSetting mediaSizeSetting = ((IPreviewDocumentSheet)documentSheet).Settings.GetSetting(SettingNameEnum.MediaSizeSetting) as MediaSizeSetting;
            if (mediaSizeSetting != null && mediaSizeSetting.IsTabPaperSize)
            {
                IPreviewPage lastPage = null;
                // The loop keeps only the final entry, so the layout uses the last page on the
                // front side; a front side with no pages adds nothing.
                foreach (KeyValuePair<IPreviewPage, Point> pageEntry in ((IPreviewDocumentSheet)documentSheet).FrontSide.PageCollection)
                {
                    lastPage = pageEntry.Key;
                }

                if (lastPage != null)
                {
                    bool isLandscape = mediaSizeSetting.MediaOrientation == OrientationEnum.Landscape;
                    TabPageLayoutCalculator layoutCalculator = new TabPageLayoutCalculator(_perPageData, _pageResolutionData, lastPage.VirtualPipelinePageNum, _isSimplexJob, isLandscape);
                    TabPageSetting tabSetting = layoutCalculator.GetTabSetting();
                    // A null setting means the page has no tab data, and the sheet goes on
                    // unchanged.
                    if (tabSetting != null)
                    {
                        IWritablePreviewDocumentSheetSide frontSide = documentSheet.GetFrontSide();
                        frontSide.WritableSettings.AddSetting(SettingNameEnum.TabPageSetting, tabSetting);
                    }
                }
            }

            documentConsumer.SendDocumentSheet(documentSheet);
        }
    }
}
