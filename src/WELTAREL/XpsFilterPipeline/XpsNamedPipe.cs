using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using Localization;
using WELTAREL.PrinterLib;
using WELTAREL.PrintPreview.Localization;
using WELTAREL.PrintPreview.ViewModel;
using WELTAREL.XpsDocument;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// Receives a spooled job from the printer driver over the named pipe the job file names, and
    /// fills the job's XPS data with it (Windows). The driver serves the pipe on the machine that
    /// renders the job, the printer's server for server-side rendering and this machine
    /// otherwise, writes the job's XPS package into it and closes it. A sibling of XpsDataMerger:
    /// StartAsync returns the data at once and the events tell how the filling ended.
    /// </summary>
    public class XpsNamedPipe : IXpsDataGenerator
    {
        /// <summary>
        /// How long the driver's pipe is waited for, as long as EntryPoint waits on its own pipe.
        /// </summary>
        private const int ConnectTimeout = 300000;

        private const string LocalServerName = ".";

        private string jobName;
        private PrinterInfo printerInfo;
        private string pipeName;
        private int jobId;

        /// <summary>
        /// True while this pipe's job is the one on top: only then is a failure shown at once.
        /// </summary>
        private Predicate<XpsNamedPipe> isAssociatedWithSelectedJob;

        private IXpsData destXpsData = null;
        private Stream pipeStream;
        private volatile bool isCancelled;

        private EventHandler<XpsDataGeneratorInitializeEventArgs> initilizeEvent;
        private EventHandler<XpsDataGeneratorCancelledEventArgs> cancelledEvent;
        private EventHandler<XpsDataGeneratorCompleteEventArgs> completedEvent;

        public event EventHandler<XpsDataGeneratorInitializeEventArgs> InitializedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.initilizeEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.initilizeEvent -= value; }
        }

        public event EventHandler<XpsDataGeneratorCancelledEventArgs> CancelledEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.cancelledEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.cancelledEvent -= value; }
        }

        public event EventHandler<XpsDataGeneratorCompleteEventArgs> CompletedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.completedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.completedEvent -= value; }
        }

        public XpsNamedPipe(string jobName, PrinterInfo printerInfo, string pipeName, int jobId, Predicate<XpsNamedPipe> isAssociatedWithSelectedJob)
        {
            this.jobName = jobName;
            this.printerInfo = printerInfo;
            this.pipeName = pipeName;
            this.jobId = jobId;
            this.isAssociatedWithSelectedJob = isAssociatedWithSelectedJob;
        }

        public IXpsData Start()
        {
            this.destXpsData = new XpsData();
            this.Receive();
            return this.destXpsData;
        }

        public IXpsData StartAsync()
        {
            this.destXpsData = new XpsData();
            Thread receiveThread = new Thread(new ThreadStart(this.Receive));
            receiveThread.IsBackground = true;
            receiveThread.Start();
            return this.destXpsData;
        }

        /// <summary>
        /// Closing the pipe ends a read in progress; the job then ends with the cancelled event.
        /// </summary>
        public void Cancel()
        {
            this.isCancelled = true;
            Stream stream = this.pipeStream;
            if (stream != null)
            {
                stream.Close();
            }
        }

        /// <summary>
        /// The package is received into a temporary file, then its documents and pages are copied
        /// into the job's data. Ends with exactly one completed or cancelled event; a job that did
        /// not arrive is cancelled in the spooler so that it does not stay waiting there.
        /// </summary>
        private void Receive()
        {
            string spoolFile = null;
            IXpsData spoolData = null;
            IXpsPackageReader reader = null;
            IXpsPackageWriter writer = null;
            bool complete = false;
            try
            {
                this.OnInitialized(new XpsDataGeneratorInitializeEventArgs(this.destXpsData.GetXpsPackageReader));

                spoolFile = Path.GetTempFileName();
                string serverName = this.printerInfo.IsSSR ? this.printerInfo.ServerName : LocalServerName;
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(serverName, this.pipeName, PipeDirection.In))
                {
                    this.pipeStream = pipe;
                    pipe.Connect(ConnectTimeout);
                    using (FileStream file = File.Create(spoolFile))
                    {
                        pipe.CopyTo(file);
                    }
                    this.pipeStream = null;
                }

                if (!this.isCancelled)
                {
                    spoolData = new XpsData(spoolFile);
                    reader = spoolData.GetXpsPackageReader();
                    writer = this.destXpsData.GetXpsPackageWriter();
                    foreach (Uri documentUri in reader.GetFixedDocumentUriList())
                    {
                        writer.AddXpsPackageFixedDocument(reader, documentUri);
                        foreach (Uri pageUri in reader.GetFixedPageUriList(documentUri))
                        {
                            writer.AddXpsPackageSingleFixedPage(reader, pageUri, EPTMergeMode.FixedPagePT);
                        }
                    }
                    complete = true;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.pipeStream = null;
                // The writer is closed before the events so that their handlers can open their own.
                if (writer != null)
                {
                    writer.CloseWriter();
                }
                if (reader != null)
                {
                    reader.CloseReader();
                }
                if (spoolData != null)
                {
                    spoolData.Dispose();
                }
                if (spoolFile != null)
                {
                    File.Delete(spoolFile);
                }
            }

            if (complete)
            {
                this.OnXpsDataGeneratorComplete(new XpsDataGeneratorCompleteEventArgs(null, this.destXpsData.GetXpsPackageReader));
            }
            else
            {
                this.CancelSpoolerJob();
                bool errorMessageDisplayed = false;
                if (!this.isCancelled && this.isAssociatedWithSelectedJob != null && this.isAssociatedWithSelectedJob(this))
                {
                    errorMessageDisplayed = this.ShowFailure();
                }
                this.OnXpsDataGeneratorCanceled(new XpsDataGeneratorCancelledEventArgs(errorMessageDisplayed));
            }
        }

        private void CancelSpoolerJob()
        {
            try
            {
                new PrinterJobInfo(this.printerInfo, this.jobId).CancelJob();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the failure on the UI thread and tells whether it was shown.
        /// </summary>
        private bool ShowFailure()
        {
            Application application = Application.Current;
            if (application == null)
            {
                return false;
            }
            application.Dispatcher.Invoke(new Action(delegate
            {
                MessageBox.Show(application.MainWindow,
                                string.Format(LocalizationData.Query(StringResources.GUI_Q_HardRenderFailure()), this.jobName),
                                LocalizationData.Query(StringResources.GUI_C_TitleMessageBox()),
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
            }));
            return true;
        }

        private void OnInitialized(XpsDataGeneratorInitializeEventArgs e)
        {
            if (this.initilizeEvent != null)
            {
                this.initilizeEvent(this, e);
            }
        }

        private void OnXpsDataGeneratorCanceled(XpsDataGeneratorCancelledEventArgs e)
        {
            if (this.cancelledEvent != null)
            {
                this.cancelledEvent(this, e);
            }
        }

        private void OnXpsDataGeneratorComplete(XpsDataGeneratorCompleteEventArgs e)
        {
            if (this.completedEvent != null)
            {
                this.completedEvent(this, e);
            }
        }
    }
}
