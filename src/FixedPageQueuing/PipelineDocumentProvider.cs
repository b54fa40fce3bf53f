/*
 * Feeds an operator with the settings and sheets that the previous operator in the chain puts into
 * a pair of shared queues. Each getter blocks until an item is queued, the delegate's pipeline
 * status leaves ONGOING, or that stream has already ended. It polls in 500 ms slices on the
 * queue's event. A null result marks the end of a stream, whether a null end marker was dequeued
 * or the pipeline stopped, and later calls then return null at once.
 */
using System.Collections.Generic;
using System.Threading;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;
using WELTAREL.DeviceSimulation.Pipeline;

namespace FixedPageQueuing
{
    class PipelineDocumentProvider : IDeviceDocumentProvider
    {
        private Queue<IWritableSettings> _lastSettingsQueue = null;
        private AutoResetEvent _lastSettingsEvent = null;
        private Queue<IWritablePreviewDocumentSheet> _lastDocumentSheetQueue = null;
        private AutoResetEvent _lastDocumentSheetEvent = null;
        private PipelineStatusDelegate _statusDelegate; 
        /// <summary>
        /// Upper limit in milliseconds for one wait, so a status change is noticed even when no
        /// event is signalled.
        /// </summary>
        static int THREADWAITTIME = 500;
        private bool _docSettingsFinished = false;
        private bool _docSheetFinished = false;

        public PipelineDocumentProvider(
            Queue<IWritableSettings> docSettingsQueue,
            AutoResetEvent docSettingsEvent,
            Queue<IWritablePreviewDocumentSheet> docSheetQueue,
            AutoResetEvent docSheetEvent,
            PipelineStatusDelegate statusDelegate)
        {
            _lastSettingsQueue = docSettingsQueue;
            _lastSettingsEvent = docSettingsEvent;
            _lastDocumentSheetQueue = docSheetQueue;
            _lastDocumentSheetEvent = docSheetEvent;
            _statusDelegate = statusDelegate;
        }



        public IWritableSettings GetDocumentSettings()
        {
            IWritableSettings result = null;

            //wait until element in queue or pipeline canceled
            while (_lastSettingsQueue.Count == 0 && _statusDelegate() == PipelineStatusEnum.ONGOING && !_docSettingsFinished)
            {
                _lastSettingsEvent.WaitOne(THREADWAITTIME, false);
            }
            
            //remove from queue if present
            if (_statusDelegate() == PipelineStatusEnum.ONGOING && _lastSettingsQueue.Count > 0 && !_docSettingsFinished)
            {
                // The dequeue happens under a lock on the queue object itself.
                lock (_lastSettingsQueue)
                {
                    result = _lastSettingsQueue.Dequeue();
                }
            }
            
            // A null here means either that a null end marker was dequeued or that the pipeline
            // stopped; in both cases the settings stream is treated as ended. Example: once a null
            // has been returned, the next call skips the wait and the dequeue and returns null.
            if (result == null)
            {
                _docSettingsFinished = true;
            }

            return result;
        }

        public IWritablePreviewDocumentSheet GetDocumentSheet()
        {
            IWritablePreviewDocumentSheet result = null;

            //wait until element in queue or pipeline canceled
            while (_lastDocumentSheetQueue.Count == 0 && _statusDelegate() == PipelineStatusEnum.ONGOING && !_docSheetFinished)
            {
                _lastDocumentSheetEvent.WaitOne(THREADWAITTIME, false);
            }

            //remove from queue if present
            if (_statusDelegate() == PipelineStatusEnum.ONGOING && _lastDocumentSheetQueue.Count > 0 && !_docSheetFinished)
            {
                lock (_lastDocumentSheetQueue)
                {
                    result = _lastDocumentSheetQueue.Dequeue();
                }
            }

            // Same end-of-stream rule as for settings, but tracked separately, so one stream can
            // end while the other still delivers.
            if (result == null)
            {
                _docSheetFinished = true;
            }

            return result;
        }

    }

}
