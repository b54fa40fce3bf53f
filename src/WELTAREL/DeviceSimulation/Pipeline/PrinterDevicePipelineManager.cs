/*
 * Runs the device simulation. StartPipeline starts one thread per configured operator, chained
 * through pairs of settings and sheet queues, plus two update threads that move the last
 * operator's output into the preview document. The pipeline status is the shared signal:
 * providers, queue consumers and update loops read it through GetPipelineStatus and stop waiting
 * once it leaves ONGOING. Each stream ends with a null item; when both update threads have seen
 * theirs, the status becomes FINISHED and Shutdown reports JOB_FINISHED. ShutdownPipeline instead
 * sets CANCELLED and blocks until the sheet update thread has signalled the document end.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using WELTAREL.DeviceSimulation.Operators;
using WELTAREL.DeviceSimulation.Operators.PrinterCore;
using WELTAREL.DeviceSimulation.Operators.PrinterFinisher;
using WELTAREL.PrinterLib;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.XpsDocument;
using FixedPageQueuing;

namespace WELTAREL.DeviceSimulation.Pipeline
{
    public class PrinterDevicePipelineManager : IPrinterDevicePipelineManager
    {
        /// <summary>
        /// Poll interval in milliseconds for the update threads' waits.
        /// </summary>
        private static int THREADWAITTIME = 500;
        /// <summary>
        /// Manual reset: once the sheet thread sets it, every waiter in ShutdownPipeline is
        /// released. It is reset at the start of AddSheetToDocument.
        /// </summary>
        private ManualResetEvent _pipelineFinishedEvent = null;

        private IWritablePreviewDocument _resultDocument;
        private IXpsDocumentModel _xpsDocument;
        private IXpsFixedPageProvider _sheetProvider;

        // operator factory, config and prints device info
        private IPrinterDeviceOperatorFactory _devOpFactory;
        private IPrinterDeviceOperatorsConfig _operatorConfig;
        private IPrinterDeviceInfo _printerDeviceInfo;
        private IPrinterDevicePipelineWarnings _printerDeviceWarnings;
        public event EventHandler<PipelineShutdownEventArgs> Shutdown;
        public event EventHandler<DevicePipelineEventArgs> DocumentSheetEvent;
        private GetXpsPackageWriterDelegate _GetWriter;

        // queue and ManualResetEvent used for Document Part communication
        private Queue<IWritableSettings> _documentSettingsQueue = null;
        /// <summary>
        /// StartPipeline assigns these four fields on every loop pass, so afterwards they hold the
        /// last operator's output queues and events. These are what the two update threads read.
        /// </summary>
        private AutoResetEvent _addSettingsEvent = null;
        private Queue<IWritablePreviewDocumentSheet> _documentSheetQueue = null;
        private AutoResetEvent _addSheetEvent = null;

        // Thread for adding Settings and PreviewDocumentSheet to PreviewDocumentModel
        private bool _updateDocumentFinished = false;
        /// <summary>
        /// Each update thread sets its own flag under _finishLock and reads the other thread's
        /// flag. That way exactly one of them sees both flags set and finishes the pipeline.
        /// </summary>
        private bool _addSettingsFinished = false;
        private bool _addSheetFinished = false;
        private readonly object _finishLock = new object();

        // Control interface used for shutdown etc.
        private IPrinterDevicePipelineManagerControl _devicePipelineControl;

        /// <summary>
        /// Starts as FINISHED, so ShutdownPipeline does nothing before StartPipeline has run.
        /// </summary>
        private PipelineStatusEnum _pipelineStatus = PipelineStatusEnum.FINISHED;
        /// <summary>
        /// Latch that limits DocumentSheetEvent to one raise per manager instance.
        /// </summary>
        private bool _firstSheetEventSend = false;

        #region public interface

        public PrinterDevicePipelineManager(
            IWritablePreviewDocument previewDocument,
            IXpsDocumentModel xpsDocumentModel,
            IXpsFixedPageProvider xpsFixedPageProvider,
            IPrinterDeviceOperatorFactory operatorFactory,
            IPrinterDeviceOperatorsConfig operatorConfig,
            IPrinterDeviceInfo printerDeviceInfo,
            IPrinterDevicePipelineWarnings printerDeviceWarnings,
            GetXpsPackageWriterDelegate GetWriter)
        {
            _resultDocument = previewDocument;
            _xpsDocument = xpsDocumentModel;
            _sheetProvider = xpsFixedPageProvider;
            _devOpFactory = operatorFactory;
            _operatorConfig = operatorConfig;
            _printerDeviceInfo = printerDeviceInfo;
            _printerDeviceWarnings = printerDeviceWarnings;
            _GetWriter = GetWriter;

            _pipelineFinishedEvent = new ManualResetEvent(false);

            //Initialize DeviceControl and register for event
            _devicePipelineControl = new PipelineManagerControl();
            // Operators receive this control object. A Shutdown raised through it lands in
            // OnPipelineShutdown, which sets CANCELLED and forwards the event.
            _devicePipelineControl.Shutdown += new EventHandler<PipelineShutdownEventArgs>(OnPipelineShutdown);
        }

        public void StartPipeline()
        {
            // Set before any thread starts, so providers and consumers see ONGOING from their
            // first check.
            _pipelineStatus = PipelineStatusEnum.ONGOING;
            ReadOnlyCollection<IPrinterDeviceOperatorInfo> opInfoList = _operatorConfig.GetOperatorInfoList();

            // Input queues for the next non-Simplex operator. After each pass they are replaced by
            // the output queues of the operator just created. Example with the factory's list:
            // SimplexOperator writes to Q1, KaiSheetOperator reads Q1 and writes Q2, and so on,
            // until PunchOperator writes the queues the update threads read.
            Queue<IWritableSettings> lastSettingsQueue = new Queue<IWritableSettings>();
            AutoResetEvent lastSettingsEvent = new AutoResetEvent(false);
            Queue<IWritablePreviewDocumentSheet> lastDocumentSheetQueue = new Queue<IWritablePreviewDocumentSheet>();
            AutoResetEvent lastDocumentSheetEvent = new AutoResetEvent(false);

            foreach (IPrinterDeviceOperatorInfo operatorInfo in opInfoList)
            {
                Queue<IWritableSettings> settingsQueue = new Queue<IWritableSettings>();
                AutoResetEvent settingsEvent = new AutoResetEvent(false);
                Queue<IWritablePreviewDocumentSheet> documentSheetQueue = new Queue<IWritablePreviewDocumentSheet>();
                AutoResetEvent documentSheetEvent = new AutoResetEvent(false);

                // The consumer writes this operator's results into fresh queues, which become the
                // next operator's input.
                IDeviceDocumentConsumer consumer = new DocumentQueueConsumer(
                    settingsQueue,
                    settingsEvent,
                    documentSheetQueue,
                    documentSheetEvent,
                    new PipelineStatusDelegate(GetPipelineStatus)
                    );

                IPrinterDeviceOperator currentOperator = null;
                // SimplexOperator reads fixed pages from _sheetProvider instead of from a previous
                // operator's queues.
                if (operatorInfo.OperatorName == PrinterDeviceOperatorEnum.SimplexOperator)
                {
                    currentOperator = _devOpFactory.GetOperator(operatorInfo, _sheetProvider, consumer, _xpsDocument, _devicePipelineControl, _printerDeviceInfo, _printerDeviceWarnings,_GetWriter);
                }
                else
                {
                    IDeviceDocumentProvider provider = new PipelineDocumentProvider(lastSettingsQueue, lastSettingsEvent, lastDocumentSheetQueue, lastDocumentSheetEvent, new PipelineStatusDelegate(GetPipelineStatus));
                    currentOperator = _devOpFactory.GetOperator(operatorInfo, provider, consumer, _xpsDocument, _devicePipelineControl, _printerDeviceInfo, _printerDeviceWarnings);
                }

                //Start every operator in its own thread
                Thread opThread = new Thread(currentOperator.StartOperation);
                opThread.SetApartmentState(ApartmentState.MTA);
                // Background threads do not keep the process alive on their own.
                opThread.IsBackground = true;
                opThread.Name ="DeviceSimulationOperator"; //Used for diagnostics
                opThread.Priority = ThreadPriority.Normal;
                opThread.Start();

                lastSettingsQueue = settingsQueue;
                lastSettingsEvent = settingsEvent;
                lastDocumentSheetQueue = documentSheetQueue;
                lastDocumentSheetEvent = documentSheetEvent;
                _documentSettingsQueue = settingsQueue;
                _addSettingsEvent = settingsEvent;
                _documentSheetQueue = documentSheetQueue;
                _addSheetEvent = documentSheetEvent;
            }

            //Add the settings to the document and the produced sheets
            StartUpdateDocumentThread();
        }

        /// <summary>
        /// Shutdown the pipeline because of user input or other reasons
        /// </summary>
        public void ShutdownPipeline()
        {
            //send message to Operators requesting shutdown, but only if pipeline not already finished
            if (_pipelineStatus == PipelineStatusEnum.ONGOING)
            {
                // Marks the pipeline CANCELLED and raises Shutdown with JOB_CANCELLED. Providers
                // and update loops stop waiting once they see the status change.
                OnPipelineShutdown(this, new PipelineShutdownEventArgs(PipelineShutdownReason.JOB_CANCELLED));

                //Wait until Pipeline is finished
                WaitHandle[] waitForJobFinished = { _pipelineFinishedEvent };
                // WaitAny returns when AddSheetToDocument sets _pipelineFinishedEvent at its end.
                // The flag is checked again so the loop exits only after that method has notified
                // the document end.
                while (_updateDocumentFinished == false)
                {
                    WaitHandle.WaitAny(waitForJobFinished);
                }

                //Unregister handlers from eventing mechanism
                _devicePipelineControl.Shutdown -= new EventHandler<PipelineShutdownEventArgs>(OnPipelineShutdown);
            }

        }

        public PipelineStatusEnum PipelineStatus
        {
            get { return _pipelineStatus; }
            private set { _pipelineStatus = value; }
        }

        #endregion

        private PipelineStatusEnum GetPipelineStatus()
        {
            return _pipelineStatus;
        }

        //react on pipeline control events
        private void OnPipelineShutdown(object sender, PipelineShutdownEventArgs e)
        {
            // Sets CANCELLED without checking the current status, then forwards the same event
            // arguments to Shutdown subscribers.
            _pipelineStatus = PipelineStatusEnum.CANCELLED;
            if (Shutdown != null)
            {
                Shutdown(this, e);
            }
        }

        private void OnDocumentSheetEvent(object sender, DevicePipelineEventArgs e)
        {
            // Forwards only the first event raised while a subscriber is attached; later events
            // are dropped.
            if (DocumentSheetEvent != null && !_firstSheetEventSend)
            {
                _firstSheetEventSend = true;
                DocumentSheetEvent(this, e);
            }
        }

        #region updateThread

        private void StartUpdateDocumentThread()
        {
            // Settings and sheets are moved into the document on separate threads, so a wait on
            // one stream does not hold up the other.
            Thread settingsThread = new Thread(AddSettingsToDocument);
            settingsThread.SetApartmentState(ApartmentState.MTA);
            settingsThread.IsBackground = true;
            settingsThread.Name = "DeviceSimulationSettingsUpdate"; //Used for diagnostics
            settingsThread.Priority = ThreadPriority.Normal;
            settingsThread.Start();

            Thread sheetThread = new Thread(AddSheetToDocument);
            sheetThread.SetApartmentState(ApartmentState.MTA);
            sheetThread.IsBackground = true;
            sheetThread.Name = "DeviceSimulationSheetUpdate"; //Used for diagnostics
            sheetThread.Priority = ThreadPriority.Normal;
            sheetThread.Start();
        }

        private void AddSettingsToDocument()
        {
            // Runs until the settings end marker is seen or the pipeline status stops being
            // ONGOING.
            while (_addSettingsFinished == false && GetPipelineStatus() == PipelineStatusEnum.ONGOING)
            {
                //wait as long as there are no queued settings or until the pipeline is finished
                while (_documentSettingsQueue.Count == 0 && GetPipelineStatus() == PipelineStatusEnum.ONGOING && !_addSettingsFinished)
                {
                    _addSettingsEvent.WaitOne(THREADWAITTIME, false);
                }

                //if at least one result is present add it to the document
                if (GetPipelineStatus() == PipelineStatusEnum.ONGOING && _documentSettingsQueue.Count > 0 && !_addSettingsFinished)
                {
                    IWritableSettings settings = null;
                    lock (_documentSettingsQueue)
                    {
                        settings = _documentSettingsQueue.Dequeue();
                    }

                    if (settings != null)
                    {
                        // Each new settings part replaces the document's settings, so the last one
                        // delivered is the one that remains.
                        _resultDocument.WritableSettings = settings;
                    }
                    else
                    {
                        // Null is the end marker of the settings stream.
                        bool bothFinished;
                        lock (_finishLock)
                        {
                            _addSettingsFinished = true;
                            bothFinished = _addSheetFinished;
                        }
                        if (bothFinished)
                        {
                            // From here GetPipelineStatus reports FINISHED, so any provider still
                            // waiting returns null.
                            PipelineStatus = PipelineStatusEnum.FINISHED;
                            Console.WriteLine("Sending AddSettingsFinished");
                            if (Shutdown != null)
                            {
                                Shutdown(this, new PipelineShutdownEventArgs(PipelineShutdownReason.JOB_FINISHED));
                            }
                        }
                    }
                }
            }
        }

        private void AddSheetToDocument()
        {
            // Reset at the start, so ShutdownPipeline waits for this run's document end rather
            // than a signal left set by an earlier run.
            _updateDocumentFinished = false;
            _pipelineFinishedEvent.Reset();
            while (_addSheetFinished == false && GetPipelineStatus() == PipelineStatusEnum.ONGOING)
            {
                //wait as long as there are no queued sheets or until the pipeline is finished
                while (_documentSheetQueue.Count == 0 && GetPipelineStatus() == PipelineStatusEnum.ONGOING && !_addSheetFinished )
                {
                    _addSheetEvent.WaitOne(THREADWAITTIME, false);
                }

                //if at least one result is present add it to the document
                if (GetPipelineStatus() == PipelineStatusEnum.ONGOING && _documentSheetQueue.Count > 0 && !_addSheetFinished)
                {
                    IWritablePreviewDocumentSheet sheet = null;
                    lock (_documentSheetQueue)
                    {
                        sheet = _documentSheetQueue.Dequeue();
                    }

                    if (sheet != null)
                    {
                        // Sheets are appended in the order the last operator produced them.
                        _resultDocument.AddSheet(sheet);
                        //send document sheet event if first sheet was added
                        OnDocumentSheetEvent(this, new DevicePipelineEventArgs(DevicePipelineEvent.FIRSTSHEETFINISHED));
                    }
                    else
                    {
                        bool bothFinished;
                        lock (_finishLock)
                        {
                            _addSheetFinished = true;
                            bothFinished = _addSettingsFinished;
                        }
                        if (bothFinished)
                        {
                            PipelineStatus = PipelineStatusEnum.FINISHED;
                            Console.WriteLine("Sending AddSheedFinished");
                            // Because of the first-event latch, this ENDOFDOCUMENT reaches
                            // subscribers only if no event was forwarded before, for example when
                            // no sheet was ever added.
                            OnDocumentSheetEvent(this, new DevicePipelineEventArgs(DevicePipelineEvent.ENDOFDOCUMENT));
                            if (Shutdown != null)
                            {
                                Shutdown(this, new PipelineShutdownEventArgs(PipelineShutdownReason.JOB_FINISHED));
                            }
                        }
                    }
                }
            }

            // Reached on both exits of the loop, the end marker and a status change. Either way
            // the document is told it has ended, and ShutdownPipeline is released.
            _resultDocument.NotifyDocumentEnd();
            _updateDocumentFinished = true;
            _pipelineFinishedEvent.Set();
        }

        #endregion
    }
}
