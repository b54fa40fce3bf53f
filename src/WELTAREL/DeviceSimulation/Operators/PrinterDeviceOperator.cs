using System;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PrinterLib;
using WELTAREL.PreviewDocument.Settings;

namespace WELTAREL.DeviceSimulation.Operators
{
    /// <summary>
    /// Base for pipeline stages: reads settings first, then sheets, from the provider, and passes
    /// results to the consumer.
    /// </summary>
    public abstract class PrinterDeviceOperator : IPrinterDeviceOperator
    {
        private IDeviceDocumentProvider m_Provider;

        protected IPrinterDevicePipelineManagerControl pipelineControl;
        protected IDeviceDocumentConsumer documentConsumer;

        protected IXpsDocumentModel documentModel;
        protected IPrinterDeviceInfo deviceInfo;
        
        /// <summary>
        /// Set by the operator thread and by ShutdownOperation; setting both flags ends the loop in
        /// StartOperation.
        /// </summary>
        private bool m_documentSettingsFinished = false;
        private bool m_documentSheetFinished = false;
        private object m_lock = new object();

        /**
         * @brief This Constructor saves members.
         */
        public PrinterDeviceOperator(
            IDeviceDocumentProvider provider,
            IDeviceDocumentConsumer consumer,
            IXpsDocumentModel xpsDocumentModel,
            IPrinterDevicePipelineManagerControl pipelineControl,
            IPrinterDeviceInfo printerDeviceInfo
            )
        {
            this.pipelineControl = pipelineControl;
            m_Provider = provider;
            documentConsumer = consumer;
            documentModel = xpsDocumentModel;
            deviceInfo = printerDeviceInfo;
        }

        /// <summary>
        /// Processes the document settings and all document sheets of the provider, then finalizes the document.
        /// </summary>
        public void StartOperation()
        {
            try
            {
                // If ShutdownOperation ran before start, no settings or sheets are read.
                bool ending = false;

                lock (m_lock)
                {
                    ending = (m_documentSheetFinished && m_documentSettingsFinished);
                }

                while (!ending)
                {
                    // The provider gives one settings object; a null is treated as none and
                    // processing moves on to sheets.
                    if (!m_documentSettingsFinished)
                    {
                        IWritableSettings documentSettings = m_Provider.GetDocumentSettings();

                        if (documentSettings == null)
                        {
                            m_documentSettingsFinished = true;
                        }
                        else
                        {
                            ProcessDocumentPart(documentSettings);

                            m_documentSettingsFinished = true;
                        }
                    }

                    if (m_documentSettingsFinished)
                    {
                        // Sheets are pulled until the provider returns null; ShutdownOperation can
                        // also end this loop between sheets.
                        while (!m_documentSheetFinished)
                        {
                            IWritablePreviewDocumentSheet documentSheet = m_Provider.GetDocumentSheet();

                            if (documentSheet == null)
                            {
                                m_documentSheetFinished = true;
                            }
                            else
                            {
                                ProcessDocumentPart(documentSheet);
                            }
                        }
                    }

                    ending = (m_documentSettingsFinished && m_documentSheetFinished);
                }

                // Also runs after ShutdownOperation, so the consumer still gets its end markers.
                FinalizeDocument();
            }
            catch (Exception)
            {
                // Any stage failure stops this operator and cancels the whole job.
                ShutdownOperation();

                pipelineControl.RequestShutdown(this, PipelineShutdownReason.JOB_CANCELLED);
            }
        }

        /// <summary>
        /// Setting Thread finished.
        /// </summary>
        public void ShutdownOperation()
        {
            lock (m_lock)
            {
                m_documentSettingsFinished = true;
                m_documentSheetFinished = true;
            }
        }

        #region abstract methods

        /// <summary>
        /// Process the job settings of the document part.
        /// </summary>
        /// <param name="documentSettings">The settings of the document part</param>
        protected abstract void ProcessDocumentPart(IWritableSettings documentSettings);

        /// <summary>
        /// Process the page content of the document part.
        /// </summary>
        /// <param name="documentSheet">The page content, represented by the root node of the structures content tree</param>
        protected abstract void ProcessDocumentPart(IWritablePreviewDocumentSheet documentSheet);

        #endregion

        #region virtual methods

        /// <summary>
        /// Called when all data are processed, but not all data are written.
        /// E.g. to finalize some content waiting for more data.
        /// </summary>
        protected virtual void FinalizeDocument()
        {
            //this loop is necessary to handle missing sheet settings, e.g. for statistics generation
            while (m_Provider.GetDocumentSettings() != null)
            {
                //no more document settings
            }

            //hook to send remaining data after processing documet
            documentConsumer.SendDocumentSettings(null);
            // Null settings and null sheet are the end markers the next stage waits for, so both
            // must be sent.
            documentConsumer.SendDocumentSheet(null);
        }

        #endregion

        #region global methods

        /// <summary>
        /// Converts the given length to pixels at 96 dpi.
        /// </summary>
        /// <param name="d">length to convert</param>
        /// <returns>length in pixels</returns>
        protected static double HundredthsToPixels(double d)
        {
            // Converts thousandths of an inch at 96 pixels per inch, e.g. 25400 to 96 px, or 8500
            // to about 32.1 px.
            return ((d * 96) / 25400);
        }

        /// <summary>
        /// Converts the given length to pixels at 96 dpi.
        /// </summary>
        /// <param name="d">length to convert</param>
        /// <returns>length in pixels</returns>
        protected static double HundredthsToPixels(int d)
        {
            return HundredthsToPixels((double)d);
        }
        #endregion
    }
}
