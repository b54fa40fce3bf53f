using System;
using System.Linq;
using WELTAREL;
using WELTAREL.DeviceSimulation;
using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PrinterDevice.Document;
using WELTAREL.XpsDocument;
using WELTAREL.PreviewDocument;
using WELTAREL.PrinterLib;

namespace WELTAREL.DeviceSimulation
{
    /// <summary>
    /// Event data carried by PrinterDeviceManager.OnShutdown; the reason stays settable after
    /// construction.
    /// </summary>
    public class PrinterDeviceShutdownEventArgs : System.EventArgs
    {
        public PrinterDeviceShutdownEventArgs(PrinterDeviceShutdownReason reason)
        {
            this.m_Reason = reason;
        }

        private PrinterDeviceShutdownReason m_Reason;
        public PrinterDeviceShutdownReason Reason
        {
            set
            {
                m_Reason = value;
            }
            get
            {
                return m_Reason;
            }
        }
    }

    /// <summary>
    /// This call implements the printer device. It offers functionality to add
    /// xps pages and consumes these pages in a printer device pipeline. An own
    /// printer device can extend this class.
    /// </summary>
    public class PrinterDeviceManager : IDisposable
    {
        /// <summary>
        /// Raised only while the pipeline exists; pipeline reasons other than JOB_FINISHED and
        /// JOB_CANCELLED arrive as UNSPECIFIED.
        /// </summary>
        public event EventHandler<PrinterDeviceShutdownEventArgs> OnShutdown;
        /// <summary>
        /// Only FIRSTSHEETFINISHED and ENDOFDOCUMENT pipeline events are forwarded to subscribers
        /// of this event.
        /// </summary>
        public event EventHandler<DevicePipelineEventArgs> OnDevicePipelineEvent;

        private XpsFixedPageManager m_FixedPageManager;
        /// <summary>
        /// Same object as m_FixedPageManager.Provider; kept so Dispose can release it without going
        /// through the manager.
        /// </summary>
        private IXpsFixedPageProvider m_FixedPageDequeuer;
        private IPrinterDevicePipelineManager m_DevicePipelineManager;

        private IWritablePreviewDocument m_Doc;

        /// <summary>
        /// Stays null until Start builds the pipeline, so pages added before Start fail and end in
        /// Shutdown.
        /// </summary>
        private XpsDocumentModel m_XpsDocumentModel;
        private IXpsPackageReader m_CurrentXpsPackageReader;

        private GetXpsPackageReaderDelegate m_GetReader;
        private GetXpsPackageWriterDelegate  m_GetWriter;

        private IPrinterDeviceInfo m_PrinterDeviceInfo;
        private IPrinterDevicePipelineWarnings m_PrinterDeviceWarnings;

        /// <summary>
        /// Set from the pipeline thread and read by callers through FirstSheetFinished.
        /// </summary>
        private bool m_FirstSheetFinished = false;

        /// <summary>
        /// Creates the printer device manager which allows to feed xps pages.
        /// </summary>
        /// <param name="GetReader">given GetXpsPackageReaderDelegate to allow reading xps pages from a given location.</param>
        /// <param name="GetWriter">given GetXpsPackageWriterDelegate to allow writing xps pages to a given location</param>
        public PrinterDeviceManager(
            GetXpsPackageReaderDelegate GetReader,
            GetXpsPackageWriterDelegate GetWriter,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings)
        {
            m_GetReader = GetReader;
            m_GetWriter = GetWriter;
            // The page manager gets the delegate, not a reader, so it can open its own reader
            // apart from the one held here.
            m_FixedPageManager = new XpsFixedPageManager(m_GetReader);
            m_FixedPageDequeuer = m_FixedPageManager.Provider;
            // This reader is shared by the document models built in CreatePipeline and is closed
            // in Dispose.
            m_CurrentXpsPackageReader = m_GetReader();
            m_PrinterDeviceInfo = printerDeviceInfo;
            m_PrinterDeviceWarnings = printerDeviceWarnings;
            // The preview document exists from construction, so Shutdown can close it even when no
            // pipeline was built.
            m_Doc = new PreviewDocumentModel();
        }

        /// <summary>
        /// Adds a xps fixed page to the device pipeline for preview generation.
        /// </summary>
        /// <param name="fixedDocumentSequenceUri">Uri to fixed document sequence of the page</param>
        /// <param name="fixedDocumentUri">Uri to fixed document of the page</param>
        /// <param name="fixedPageUri">Uri to fixed page</param>
        public void AddXpsFixedPage(int pageNum, Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri)
        {
            // A failing page does not reach the caller; instead the whole device is shut down.
            try
            {
                // build printer device document model with the current page to print
                IXpsFixedDocumentSequenceModel fixedDocumentSequenceModel = m_XpsDocumentModel.GetFixedDocumentSequence();
                // fixed document exists ... ?
                IXpsFixedDocumentModel fixedDocumentModel = fixedDocumentSequenceModel.GetFixedDocument(fixedDocumentUri);
                // Fixed documents and pages are created once and reused, so adding the same page
                // Uri twice reuses its model and enqueues it again.
                if (fixedDocumentModel == null)
                {
                    fixedDocumentModel = new XpsFixedDocumentModel(this.m_CurrentXpsPackageReader, fixedDocumentUri);
                    fixedDocumentSequenceModel.AddFixedDocument(fixedDocumentUri, fixedDocumentModel);
                }
                // fixed page exists ... ?
                IXpsFixedPageModel fixedPageModel = fixedDocumentModel.GetFixedPage(fixedPageUri);
                if (fixedPageModel == null)
                {
                    fixedPageModel = new XpsFixedPageModel(m_GetReader, fixedDocumentSequenceUri, fixedDocumentUri, fixedPageUri,pageNum);
                    fixedDocumentModel.AddFixedPage(fixedPageUri, fixedPageModel);
                }

                // Enqueuing the page wakes the pipeline provider waiting in GetFixedPage.
                m_FixedPageManager.AddFixedPage(fixedPageModel);
            }
            catch (Exception)
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Shut down queue if there are no more pages to add
        /// </summary>
        public void NotifyEndXpsFixedPage()
        {
            // A null page is the end marker the queue uses to tell the pipeline that spooling is
            // finished.
            m_FixedPageManager.AddFixedPage(null);
        }

        /// <summary>
        /// Starts this device manager. Starts all operation threads for the pipeline and the operation threads
        /// needed for animation.
        /// </summary>
        public void Start()
        {
            // Any exception during setup shuts the device down rather than leaving half-started
            // threads.
            try
            {
                // The pipeline must exist before the page manager starts, because both read from
                // the same provider.
                this.CreatePipeline();

                m_FixedPageManager.Start();
                m_DevicePipelineManager.StartPipeline();
            }
            catch (Exception)
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Shuts down this device manager.
        /// </summary>
        public void Shutdown()
        {
          
            // Safe to call before Start or more than once; each part is only shut down if it was
            // created.
            if (m_FixedPageManager != null)
            {
                m_FixedPageManager.Shutdown();
            }
            // When a pipeline exists it owns completing the preview document; otherwise the
            // document is closed here so readers are not left waiting.
            if (m_DevicePipelineManager != null)
            {
                m_DevicePipelineManager.ShutdownPipeline();
            }
            else
            {
                // NotifyDocumentEnd is called at most once, guarded by IsDocumentCompleted.
                if (!m_Doc.IsDocumentCompleted)
                {
                    m_Doc.NotifyDocumentEnd();
                }
            }
        }

        /// <summary>
        /// Returns a read only preview document object.
        /// </summary>
        public IPreviewDocument PreviewDocument
        {
            get { return m_Doc.GetReadOnly(); }
        }

        /// <summary>
        /// Returns true if the first sheet is printed to paper
        /// </summary>
        public bool FirstSheetFinished
        {
            get { return m_FirstSheetFinished; }
        }

        /// <summary>
        /// Constructs all modules used in the printer device pipeline for preview creation.
        /// </summary>
        private void CreatePipeline()
        {
            //a xps document has only one document sequence so we take the sequence defined in the Uri within the file
            IXpsFixedDocumentSequenceModel fixedDocumentSequence = new XpsFixedDocumentSequenceModel(m_CurrentXpsPackageReader, m_CurrentXpsPackageReader.GetFixedDocumentSequenceUri());
            m_XpsDocumentModel = new XpsDocumentModel(m_CurrentXpsPackageReader, fixedDocumentSequence);

            //set up the device pipeline modules
            IPrinterDeviceOperatorFactory opFactory = new PrinterDeviceOperatorFactory();
            // The factory doubles as its own configuration interface; this cast gives null if the
            // factory does not implement it.
            IPrinterDeviceOperatorsConfig opConfig = opFactory as IPrinterDeviceOperatorsConfig;

            //create device pipeline manager to run the different operators in parallel and manage resource locks and outputs
            m_DevicePipelineManager = new PrinterDevicePipelineManager(
                m_Doc,                          // preview document ... will be read/written by the pipeline
                m_XpsDocumentModel,             // xps document ... will be read by the pipeline
                m_FixedPageManager.Provider,    // xps fixed page provider ... will be read from the pipeline
                opFactory,                      // factory to create all needed pipeline operators
                opConfig,                       // pipeline->factory configuration interface
                m_PrinterDeviceInfo,            // Device Information Object
                m_PrinterDeviceWarnings,        // Interface to handle pipeline warnings
                m_GetWriter                     // Writer delegate for reporting xps package.
                );

            //register pipeline shutdown and device pipeline events
            m_DevicePipelineManager.Shutdown += new EventHandler<PipelineShutdownEventArgs>(m_DevicePipelineManager_Shutdown);
            m_DevicePipelineManager.DocumentSheetEvent += new EventHandler<DevicePipelineEventArgs>(m_DevicePipelineManager_DocumentSheetEvent);
        }

        /// <summary>
        /// Maps pipeline shutdown reasons to device reasons and forwards them on the pipeline
        /// thread.
        /// </summary>
        void m_DevicePipelineManager_Shutdown(object sender, PipelineShutdownEventArgs e)
        {
            if (OnShutdown != null)
            {
                // Any reason not matched below is reported as UNSPECIFIED.
                PrinterDeviceShutdownReason reason = PrinterDeviceShutdownReason.UNSPECIFIED;

                switch (e.Reason)
                {
                    case PipelineShutdownReason.JOB_FINISHED:
                        reason = PrinterDeviceShutdownReason.JOB_FINISHED;
                        break;
                    case PipelineShutdownReason.JOB_CANCELLED:
                        reason = PrinterDeviceShutdownReason.JOB_CANCELLED;
                        break;
                }

                OnShutdown(this, new PrinterDeviceShutdownEventArgs(reason));
            }
        }

        /// <summary>
        /// Runs on the pipeline thread, not on the caller's thread.
        /// </summary>
        void m_DevicePipelineManager_DocumentSheetEvent(object sender, DevicePipelineEventArgs e)
        {
            // With no subscriber, the event is dropped and m_FirstSheetFinished is not set either.
            if (OnDevicePipelineEvent != null)
            {
                //check for event to forward to client
                if (e.Event == DevicePipelineEvent.FIRSTSHEETFINISHED || e.Event == DevicePipelineEvent.ENDOFDOCUMENT)
                {
                    // Also set on ENDOFDOCUMENT, so a job that ends without a first-sheet event
                    // still reports as finished.
                    m_FirstSheetFinished = true;

                    OnDevicePipelineEvent(this, new DevicePipelineEventArgs(e.Event));
                }
            }
        }

        /// <summary>
        /// Dispose method to free all needed resources.
        /// </summary>
        public void Dispose()
        {
            // Closes the provider's reader and then the manager's own reader; Dispose does not
            // shut down the pipeline.
            m_FixedPageDequeuer.Dispose();
            m_CurrentXpsPackageReader.CloseReader();
        }
    }
}
