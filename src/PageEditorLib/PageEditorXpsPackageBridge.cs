using System;
using System.Xml;
using WELTAREL.XpsDocument;

namespace PageEditorLib
{
    /// <summary>
    /// The bridge between the page editor and the job's XPS package: tickets are read through a
    /// package reader and written, like page deletes, through a package writer. Each call opens
    /// its own reader or writer and closes it again, so no session is held between calls.
    /// </summary>
    public class PageEditorXpsPackageBridge : IPageEditorXpsPackageBridge
    {
        private GetXpsPackageReaderDelegate mGetReader;
        private GetXpsPackageWriterDelegate mGetWriter;

        /// <param name="getReader">Opens a reader on the job's package.</param>
        /// <param name="getWriter">Opens a writer on the job's package; gives null while another
        /// write session is open.</param>
        public PageEditorXpsPackageBridge(GetXpsPackageReaderDelegate getReader, GetXpsPackageWriterDelegate getWriter)
        {
            mGetReader = getReader;
            mGetWriter = getWriter;
        }

        /// <summary>
        /// The job ticket is the ticket of the fixed document sequence.
        /// </summary>
        public XmlDocument GetJobPrintTicket()
        {
            IXpsPackageReader reader = mGetReader();
            try
            {
                return reader.GetFixedDocumentSequencePrintTicket();
            }
            finally
            {
                reader.CloseReader();
            }
        }

        public XmlDocument GetPagePrintTicket(Uri pageUri)
        {
            IXpsPackageReader reader = mGetReader();
            try
            {
                return reader.GetFixedPagePrintTicket(pageUri);
            }
            finally
            {
                reader.CloseReader();
            }
        }

        public void SetJobPrintTicket(XmlDocument pt)
        {
            Uri sequenceUri;
            IXpsPackageReader reader = mGetReader();
            try
            {
                sequenceUri = reader.GetFixedDocumentSequenceUri();
            }
            finally
            {
                reader.CloseReader();
            }
            IXpsPackageWriter writer = mGetWriter();
            if (writer != null)
            {
                writer.SetPrintTicket(sequenceUri, pt);
                writer.CloseWriter();
            }
        }

        public void SetPagePrintTicket(Uri pageUri, XmlDocument pt)
        {
            IXpsPackageWriter writer = mGetWriter();
            if (writer != null)
            {
                writer.SetPrintTicket(pageUri, pt);
                writer.CloseWriter();
            }
        }

        /// <summary>
        /// A logical delete: the page stays in the package, marked deleted, until the package is
        /// purged.
        /// </summary>
        public void DeletePage(Uri pageUri)
        {
            IXpsPackageWriter writer = mGetWriter();
            if (writer != null)
            {
                writer.DeletePage(pageUri);
                writer.CloseWriter();
            }
        }

        public void UndeletePage(Uri pageUri)
        {
            IXpsPackageWriter writer = mGetWriter();
            if (writer != null)
            {
                writer.UnDeletePage(pageUri);
                writer.CloseWriter();
            }
        }
    }
}
