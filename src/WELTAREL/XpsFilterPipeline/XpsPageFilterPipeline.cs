using System;
using System.Runtime.CompilerServices;
using System.Threading;
using WELTAREL.PrintPreviewApp.Data;
using WELTAREL.XpsDocument;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// The filter pipeline of one preview run. It walks the pages of the spooled package that are
    /// not deleted, in document order, reports each page with its URIs in the spooled package,
    /// and copies it into the preview data returned by Start, so that data holds the pages the
    /// preview was built from.
    /// </summary>
    public class XpsPageFilterPipeline : IXpsFilterPipeline
    {
        private GetXpsPackageReaderDelegate getSpoolReader;

        private IXpsData previewXpsData;

        /// <summary>
        /// Read by the pipeline thread before each page.
        /// </summary>
        private volatile bool isCancelled;

        private EventHandler<NewPageEventArgs> newPageEvent;
        private EventHandler<JobFinishedEventArgs> finishedEvent;
        private EventHandler<JobCancelledEventArgs> cancelledEvent;

        public event EventHandler<NewPageEventArgs> NewPageEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.newPageEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.newPageEvent -= value; }
        }

        public event EventHandler<JobFinishedEventArgs> FinishedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.finishedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.finishedEvent -= value; }
        }

        public event EventHandler<JobCancelledEventArgs> CancelledEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.cancelledEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.cancelledEvent -= value; }
        }

        /// <summary>
        /// The reader of the spooled package is opened by the pipeline thread and closed when it
        /// ends.
        /// </summary>
        public XpsPageFilterPipeline(GetXpsPackageReaderDelegate getSpoolReader)
        {
            this.getSpoolReader = getSpoolReader;
        }

        public IXpsData Start()
        {
            this.previewXpsData = new XpsData();
            Thread pipelineThread = new Thread(new ThreadStart(this.Run));
            pipelineThread.IsBackground = true;
            pipelineThread.Start();
            return this.previewXpsData;
        }

        public void Cancel()
        {
            this.isCancelled = true;
        }

        /// <summary>
        /// Ends with exactly one FinishedEvent or CancelledEvent. A page is reported before it is
        /// copied, so the device can work on it meanwhile.
        /// </summary>
        private void Run()
        {
            IXpsPackageReader reader = null;
            IXpsPackageWriter writer = null;
            bool failed = false;
            try
            {
                reader = this.getSpoolReader();
                writer = this.previewXpsData.GetXpsPackageWriter();
                Uri sequenceUri = reader.GetFixedDocumentSequenceUri();
                int pageNumber = 0;
                foreach (Uri documentUri in reader.GetFixedDocumentUriList())
                {
                    bool isDocumentCopied = false;
                    foreach (Uri pageUri in reader.GetFixedPageUriList(documentUri))
                    {
                        if (this.isCancelled)
                        {
                            break;
                        }
                        pageNumber++;
                        this.OnNewPage(new NewPageEventArgs(pageNumber, sequenceUri, documentUri, pageUri));
                        if (!isDocumentCopied)
                        {
                            writer.AddXpsPackageFixedDocument(reader, documentUri);
                            isDocumentCopied = true;
                        }
                        writer.AddXpsPackageSingleFixedPage(reader, pageUri, EPTMergeMode.FixedPagePT);
                    }
                }
            }
            catch (Exception)
            {
                failed = true;
            }
            finally
            {
                if (writer != null)
                {
                    writer.CloseWriter();
                }
                if (reader != null)
                {
                    reader.CloseReader();
                }
            }

            if (failed)
            {
                this.OnCancelled(new JobCancelledEventArgs(EPipelineStatus.ERROR));
            }
            else if (this.isCancelled)
            {
                this.OnCancelled(new JobCancelledEventArgs(EPipelineStatus.USERCANCELLED));
            }
            else
            {
                this.OnFinished(new JobFinishedEventArgs());
            }
        }

        private void OnNewPage(NewPageEventArgs e)
        {
            EventHandler<NewPageEventArgs> handler = this.newPageEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnFinished(JobFinishedEventArgs e)
        {
            EventHandler<JobFinishedEventArgs> handler = this.finishedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCancelled(JobCancelledEventArgs e)
        {
            EventHandler<JobCancelledEventArgs> handler = this.cancelledEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The preview data belongs to whoever took it from Start, so it is not released here.
        /// </summary>
        public void Dispose()
        {
            this.Cancel();
            this.newPageEvent = null;
            this.finishedEvent = null;
            this.cancelledEvent = null;
        }
    }
}
