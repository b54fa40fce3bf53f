using System.Collections.Generic;
using System.Threading;

using WELTAREL.DeviceSimulation.Pipeline;
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewDocument.Settings;

namespace FixedPageQueuing
{
    /// <summary>
    /// Hands settings and sheets to the next pipeline stage through shared queues, waking the
    /// reader through an event after each item is queued.
    /// </summary>
    class DocumentQueueConsumer : IDeviceDocumentConsumer
    {
        private Queue<IWritableSettings> docSettingsQueue;
        private AutoResetEvent docSettingsEvent;

        private Queue<IWritablePreviewDocumentSheet> docSheetQueue;
        private AutoResetEvent docSheetEvent;

        private PipelineStatusDelegate statusDelegate;
        /// <summary>
        /// Once a null item has been queued the matching queue is treated as closed, and later
        /// sends are dropped.
        /// </summary>
        private bool prematureDocSettingQueueClose = false;
        private bool prematureDocSheetQueueClose = false;

        public DocumentQueueConsumer(Queue<IWritableSettings> docSettingsQueue, AutoResetEvent docSettingsEvent,
                            Queue<IWritablePreviewDocumentSheet> docSheetQueue, AutoResetEvent docSheetEvent,
                            PipelineStatusDelegate statusDelegate)
        {
            this.docSettingsQueue = docSettingsQueue;
            this.docSettingsEvent = docSettingsEvent;
            
            this.docSheetQueue = docSheetQueue;
            this.docSheetEvent = docSheetEvent;
            this.statusDelegate = statusDelegate;
        }

        /// <summary>
        /// Used to pass document settings as the next work unit to the 
        /// next operation the pipeline device complex.
        /// 
        /// This method is not blocking; the settings event is signalled
        /// once the settings have been queued.
        /// </summary>
        /// <param name="settings"></param>
        public void SendDocumentSettings(IWritableSettings settings)
        {
            // Items are queued only while the pipeline is running; after another phase starts, or
            // after the null end marker, the call does nothing.
            if (statusDelegate() == PipelineStatusEnum.ONGOING && !prematureDocSettingQueueClose)
            {
                // The lock is needed because the next stage dequeues from this same queue on
                // another thread.
                lock (docSettingsQueue)
                {
                    docSettingsQueue.Enqueue(settings);
                }

                // The event is set outside the lock so the waiting reader can take the lock at
                // once when it wakes.
                docSettingsEvent.Set();

                //this checks to see if the settings are null
                //if they are then there are no more settings to be received.
                if (settings == null)
                {
                    prematureDocSettingQueueClose = true;
                }
            }
        }        

        /// <summary>
        /// Used to pass document sheets as the next work unit to the 
        /// next operation in the pipeline device complex.
        /// 
        /// This method is not blocking; the sheet event is signalled
        /// once the sheet has been queued.
        /// </summary>
        /// <param name="sheet"></param>
        public void SendDocumentSheet(IWritablePreviewDocumentSheet sheet)
        {
            // Same rule as for settings: nothing is queued unless the pipeline is running and the
            // sheet queue has not been closed.
            if (statusDelegate() == PipelineStatusEnum.ONGOING && !prematureDocSheetQueueClose)
            {
                // The next stage reads this queue on another thread, hence the lock.
                lock (docSheetQueue)
                {
                    docSheetQueue.Enqueue(sheet);
                }
            
                // An AutoResetEvent wakes one waiter per Set, so the reader should drain every
                // queued sheet each time it wakes.
                docSheetEvent.Set();

                //this checks to see if the sheet is null
                //if it is then there are no more sheets to be received.
                if (sheet == null)
                {
                    prematureDocSheetQueueClose = true;
                }
            }
        }
    }
}
