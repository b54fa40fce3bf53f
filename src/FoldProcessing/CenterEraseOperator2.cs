using System.Collections.Generic;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.PrinterLib;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
namespace FoldProcessing
{
    /// <summary>
    /// Performs a center erase process.
    /// </summary>
    partial class CenterEraseOperator2 : PrinterDeviceOperator
    {
        #region members

        /// <summary>
        /// List of center erase warnings, that occured.
        /// </summary>
        List<KeyValuePair<ECenterEraseWarning, string>> m_Warnings = new List<KeyValuePair<ECenterEraseWarning,string>>();
        #endregion

        /// <summary>
        /// Default ctor.
        /// </summary>
        public CenterEraseOperator2(
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo
            )
            : base(provider, consumer, xpsDocumentModel, pipelineControl, printerDeviceInfo)
        {
        }

        #region Overrides

        /// <summary>
        /// Forwards the document settings to the next consumer.
        /// </summary>
        /// <param name="documentSettings">current document sheet</param>
        protected override void ProcessDocumentPart(IWritableSettings documentSettings)
        {
            // Center erase changes only sheets, so settings pass through unchanged.
            documentConsumer.SendDocumentSettings(documentSettings);
        }

        /// <summary>
        /// Performs the center erase process on the current sheet and all corresponding child sheets.
        /// </summary>
        /// <param name="documentSheet">current document sheet</param>
        protected override void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet)
        {
            
            // Each sheet in the child chain is shifted by the margins before the parent, which
            // holds the chain, is sent on.
            for (IWritablePreviewDocumentSheet sheet = documentSheet; sheet != null; sheet = sheet.GetChildSheet())
            {
                ShiftByCenterEraseMargins(sheet);
            }

            documentConsumer.SendDocumentSheet(documentSheet);
        }

      

        #endregion
    }
}
