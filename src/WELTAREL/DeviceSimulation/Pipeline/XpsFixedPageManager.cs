/*
 * Buffers fixed pages for a queued provider while the pipeline runs. The queue, a signalling event
 * and a callback that reports the current run status are handed to the QueuedFixedPageProvider,
 * which Provider exposes. AddFixedPage enqueues a page while holding the queue's lock and then
 * sets the event. The status starts as FINISHED, so pages are dropped until Start and again after
 * Shutdown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WELTAREL.XpsDocument;
using FixedPageQueuing;

namespace WELTAREL.DeviceSimulation.Pipeline
{
    public class XpsFixedPageManager : IDisposable
    {
        private IXpsFixedPageProvider _provider;
        private Queue<IXpsFixedPageModel> _queue;
        private AutoResetEvent _monitorEvent;
        private object _syncQueue;
        private PipelineStatusEnum _runstatus = PipelineStatusEnum.FINISHED;

        public XpsFixedPageManager(GetXpsPackageReaderDelegate getXpsPackageReaderDelegate)
        {
            _queue = new Queue<IXpsFixedPageModel>();
            _syncQueue = new object();
            _monitorEvent = new AutoResetEvent(false);
            _provider = new QueuedFixedPageProvider(getXpsPackageReaderDelegate,
              _queue,
              _monitorEvent,
              this.GetPipelineStatus);
        }

        public void Start()
        {
            _runstatus = PipelineStatusEnum.ONGOING;
        }

        public void Shutdown()
        {
            _runstatus = PipelineStatusEnum.FINISHED;
        }

        public void AddFixedPage(IXpsFixedPageModel fixedPage)
        {
            if (_runstatus == PipelineStatusEnum.ONGOING)
            {
                lock (_queue)
                {
                    _queue.Enqueue(fixedPage);
                }
                // Set after the lock is released; as an AutoResetEvent, it stays signalled until
                // one waiting thread is released.
                _monitorEvent.Set();
            }
        }

        public IXpsFixedPageProvider Provider
        {
            get { return _provider; }
        }

        /// <summary>
        /// Passed as a delegate, so the provider reads the status at the moment it asks rather than
        /// a copy taken at construction.
        /// </summary>
        private PipelineStatusEnum GetPipelineStatus()
        {
            return _runstatus;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _monitorEvent.Close();
            }
        }
    }
}
