using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Xps;
using System.IO;
using System.Printing;
using WELTAREL.XpsDocument;
using System.Windows.Xps.Packaging;
using System.ComponentModel;
using WELTAREL.PrintPreviewApp.Model;
using static WELTAREL.PrintPreviewApp.Resource;
using WELTAREL.PrinterLib;

namespace WELTAREL.PrintPreviewApp.JobStore
{
    /// <summary>
    ///  A concrete represenation of a IPrintJobUnit interface.
    /// </summary>
    public class PrintJobUnit : IPrintJobUnit, IDisposable
    {
        /// <summary>
        /// file1, file2 ...
        /// </summary>
        private string mJobName;
        private PrinterInfo mPrinterInfo;
        private IXpsData mPackageData;
        private IJobRenderSummary mJobSummary;
        private bool bDisposed = false;
        /// <summary>
        /// The queue PrintAsync is printing to, while it prints.
        /// </summary>
        private volatile PrintQueue mAsyncPrintQueue;


        public string JobName
        {
            get
            {
                return mJobName;
            }
        }

        public PrinterInfo PrinterInfo
        {
            get
            {
                return mPrinterInfo;
            }
        }

        public IJobRenderSummary JobSummary
        {
            get
            {
                return mJobSummary;
            }
        }

        /// <summary>
        ///  This methood is used to get the page package for this printjob.
        /// </summary>
        /// <returns></returns>
        public IXpsPackageReader GetPackageReader()
        {
            return mPackageData.GetXpsPackageReader();
        }


        public IXpsPackageWriter GetPackageWriter()
        {
            return mPackageData.GetXpsPackageWriter();
        }

        /// <summary>
        ///  This method is used to print all pages of this print job
        ///  to the print queue of its printer.
        /// </summary>
        public void Print()
        {
            // The job description is set before the writer is created so the queued job carries
            // this job's name.
            using (PrintServer ps = new PrintServer(PrinterInfo.ServerPath))
            {
                // Get reference to printer in server
                PrintQueue pq = ps.GetPrintQueue(PrinterInfo.PrintQueueName);

                // set new job name to printer
                pq.CurrentJobSettings.Description = mJobName;

                // create document writer for the print queue
                XpsDocumentWriter xwriter = PrintQueue.CreateXpsDocumentWriter(pq);

                Print(xwriter);
            }
        }

        /// <summary>
        ///  This method prints all the pages in the print job to the printer associated
        ///  with it.
        /// </summary>
        /// <param name="userXpsDocumentWriter">The print queue Xps Document Writer to print to.</param>
        public void Print(XpsDocumentWriter userXpsDocumentWriter)
        {
            XpsPackagePrinter printer = new XpsPackagePrinter(mPackageData.GetXpsPackageReader());
            try
            {
                printer.WriteToXpsDocumentWriter(userXpsDocumentWriter);
            }
            finally
            {
                // The package printer is disposed whether or not writing throws.
                printer.Dispose();
            }
        }


        /// <summary>
        ///  This method prints the given pages of this print job, by their page numbers counted
        ///  from 1, to the print queue of its printer.
        /// </summary>
        /// <param name="pageNumbers">The numbers of the pages to print.</param>
        public void Print(int[] pageNumbers)
        {
            using (PrintServer ps = new PrintServer(PrinterInfo.ServerPath))
            {
                PrintQueue pq = ps.GetPrintQueue(PrinterInfo.PrintQueueName);
                pq.CurrentJobSettings.Description = mJobName;
                XpsDocumentWriter xwriter = PrintQueue.CreateXpsDocumentWriter(pq);

                Print(xwriter, pageNumbers);
            }
        }

        /// <summary>
        ///  This method prints the given pages of the print job, by their page numbers counted
        ///  from 1, to the given writer. The pages not asked for are deleted from a copy of the
        ///  package, so the printed pages keep their own print tickets.
        /// </summary>
        /// <param name="userXpsDocumentWriter">The print queue Xps Document Writer to print to.</param>
        /// <param name="pageNumbers">The numbers of the pages to print.</param>
        public void Print(XpsDocumentWriter userXpsDocumentWriter, int[] pageNumbers)
        {
            IXpsPackageReader reader = mPackageData.GetXpsPackageReader();
            Uri[] pageUris = reader.GetFixedPageUriList();
            List<Uri> pagesToPrint = new List<Uri>();
            foreach (int pageNumber in pageNumbers)
            {
                if (pageNumber >= 1 && pageNumber <= pageUris.Length)
                {
                    pagesToPrint.Add(pageUris[pageNumber - 1]);
                }
            }
            using (IXpsData copy = new XpsData(new IXpsPackageReader[] { reader }))
            {
                reader.CloseReader();
                IXpsPackageWriter writer = copy.GetXpsPackageWriter();
                IXpsPackageReader copyReader = copy.GetXpsPackageReader();
                foreach (Uri pageUri in copyReader.GetFixedPageUriList(true))
                {
                    if (!pagesToPrint.Contains(pageUri))
                    {
                        writer.DeletePage(pageUri);
                    }
                }
                writer.CloseWriter();

                XpsPackagePrinter printer = new XpsPackagePrinter(copyReader);
                try
                {
                    printer.WriteToXpsDocumentWriter(userXpsDocumentWriter);
                }
                finally
                {
                    printer.Dispose();
                }
            }
        }

        /// <summary>
        ///  This method prints all pages of this print job to the print queue of its printer on
        ///  a thread of its own, and returns at once. The thread is STA because XPS writing uses
        ///  WPF objects.
        /// </summary>
        public void PrintAsync()
        {
            Thread printThread = new Thread(new ThreadStart(delegate
            {
                using (PrintServer ps = new PrintServer(PrinterInfo.ServerPath))
                {
                    PrintQueue pq = ps.GetPrintQueue(PrinterInfo.PrintQueueName);
                    pq.CurrentJobSettings.Description = mJobName;
                    XpsDocumentWriter xwriter = PrintQueue.CreateXpsDocumentWriter(pq);
                    mAsyncPrintQueue = pq;
                    try
                    {
                        Print(xwriter);
                    }
                    finally
                    {
                        mAsyncPrintQueue = null;
                    }
                }
            }));
            printThread.Priority = ThreadPriority.BelowNormal;
            printThread.SetApartmentState(ApartmentState.STA);
            printThread.Start();
        }

        /// <summary>
        ///  This method cancels, in the print queue, the job that PrintAsync is sending: the
        ///  queue's job of this user that carries this job's name. It does nothing when no
        ///  asynchronous print is running.
        /// </summary>
        public void CancelPrint()
        {
            PrintQueue pq = mAsyncPrintQueue;
            if (pq != null)
            {
                pq.Refresh();
                foreach (PrintSystemJobInfo printJob in pq.GetPrintJobInfoCollection())
                {
                    if (printJob.Name == mJobName && printJob.Submitter == Environment.UserName)
                    {
                        printJob.Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Check the Printer Port to see if it is attached to a file.
        /// </summary>
        public bool IsFilePortEnabled
        {
            get
            {
                // A local printer is looked up on the local print server; otherwise on the
                // printer's own server path.
                using (PrintServer localPrintServer = mPrinterInfo.IsLocal ? new PrintServer() : new PrintServer(mPrinterInfo.ServerPath))
                {
                    PrintQueue printQueue = localPrintServer.GetPrintQueue(mPrinterInfo.PrintQueueName);
                    bool outCome = (printQueue.QueuePort.Name == FILEPORT);
                    return outCome;
                }
            }
        }

        /// <summary>
        /// This method prints a copy of the current Documnet package as a xps
        /// file.
        /// </summary>
        /// <param name="outputFilename">XPS Ouput filename</param>
        public void PrintTo(string outputFilename)
        {
            // ReadWrite opens or creates the file at that path, so an existing file is written
            // into.
            System.Windows.Xps.Packaging.XpsDocument xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(outputFilename, FileAccess.ReadWrite);

            XpsDocumentWriter xdw = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDoc);

            Print(xdw);

            // Closing the document flushes the written package to the file.
            xpsDoc.Close();
        }


        //
        // Public Initializer method
        //
        public PrintJobUnit(string jobName, PrinterInfo printerInfo, IXpsData xpsPackageData, IJobRenderSummary jobSummary)
        {
            mJobName = jobName;
            mPrinterInfo = printerInfo;
            mPackageData = xpsPackageData;
            mJobSummary = jobSummary;
        }



        // Local static constants
        private static string FILEPORT = KmServicePrinterInfo.LedFilenameValue;



        //
        // IDisposable interface implementation
        //
        ///	<summary>
        ///	Performs the actual dispose of the object.</summary>
        ///	<param name="disposing">If true dispose other managed objects.</param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (!this.bDisposed)
            {
                if (disposing)
                {
                    ((IDisposable)mPackageData).Dispose();
                }

                // cleanup if any done here so far
                this.bDisposed = true;

            } // End of if - Object already disposed
        }


        ///	<summary>
        ///	Implementation of the IDisposable interface.  Simply redirects the call to the
        ///	private version.</summary>
        public void Dispose()
        {
            // Free up mananged resources
            Dispose(true);

            // Do not Finalize it
            GC.SuppressFinalize(this);
        }


    }
}
