using System;
using System.Collections.Generic;
using WELTAREL.XpsDocument;
using WELTAREL.PrintTicketLib.Settings;
using PrintTicketLib;
using PrintTicketLib.Device.PrintTicketSchema;
using System.Xml;

namespace WELTAREL.PrinterDevice.Document
{
    /// <summary>
    /// An in-memory representation of an XPS document.
    /// </summary>
    public class XpsDocumentModel : IXpsDocumentModel
    {
        /// <summary>
        /// backing store for the xps package reader for the associated xps document
        /// </summary>
        private IXpsPackageReader xpsPackageReader;

        /// <summary>
        /// backing store for the page sequence associated with this xps document
        /// </summary>
        private IXpsFixedDocumentSequenceModel fixedDocumentSequence;

        /// <summary>
        /// Initialize xps document from a given tree.
        /// </summary>
        /// <param name="xpsPackageReader">the reader of the xps package</param>
        /// <param name="fixedDocSeq">the root node of an in-memory representation of an XpsDocument</param>
        public XpsDocumentModel(IXpsPackageReader xpsPackageReader, IXpsFixedDocumentSequenceModel fixedDocSeq)
        {
            this.xpsPackageReader = xpsPackageReader;
            this.fixedDocumentSequence = fixedDocSeq;
        }

        /// <summary>
        /// Get the page sequence
        /// </summary>
        /// <returns>the page sequence</returns>
        public IXpsFixedDocumentSequenceModel GetFixedDocumentSequence()
        {
            return fixedDocumentSequence;
        }
    }

    /// <summary>
    /// A page sequence in an XPS package to be used by the simulator
    /// </summary>
    public class XpsFixedDocumentSequenceModel : IXpsFixedDocumentSequenceModel
    {
        /// <summary>
        /// backing store for the xps package reader associated with this xps document
        /// </summary>
        private IXpsPackageReader xpsPackageReader;

        /// <summary>
        /// backing store for print ticket object specific to the page sequence
        /// </summary>
        private IXpsPrintSettings printTicket;

        /// <summary>
        /// Backing store for the collection of fixed documents referenced by this page sequence
        /// </summary>
        private Dictionary<Uri,IXpsFixedDocumentModel> fixedDocuments;

        /// <summary>
        /// Construct a new XpsFixedDocumentSequenceModel object
        /// </summary>
        /// <param name="xpsPackageReader">the reader of the xps package that this page sequence belongs to</param>
        /// <param name="uri">the uri of the referenced page sequence as specified in the fields of the fixed doc reference</param>
        public XpsFixedDocumentSequenceModel(IXpsPackageReader xpsPackageReader, Uri uri)
        {
            // GetPrintTicket reads xpsPackageReader when invoked, so assigning the reader
            // afterwards works only if XpsPrintSettings does not call the delegate in its
            // constructor.
            this.printTicket = new XpsPrintSettings(GetPrintTicket);
            this.xpsPackageReader = xpsPackageReader;
            this.fixedDocuments = new Dictionary<Uri, IXpsFixedDocumentModel>();
        }

        /// <summary>
        /// query the package reader to get the print ticket specific to this page sequence
        /// </summary>
        /// <returns>the print ticket specific to this page sequence</returns>
        public XmlDocument GetPrintTicket()
        {
            return xpsPackageReader.GetFixedDocumentSequencePrintTicket();
        }

        /// <summary>
        /// Add a fixed doc to the package
        /// </summary>
        /// <param name="uri">the uri WITHOUT extension</param>
        /// <param name="fixedDocument">the fixed doc to register with the package</param>
        public void AddFixedDocument(Uri uri, IXpsFixedDocumentModel fixedDocument)
        {
            // Adding under an existing uri replaces the earlier document.
            fixedDocuments[uri] = fixedDocument;
        }

        /// <summary>
        /// Get a fixed doc referenced by uri
        /// </summary>
        /// <param name="uri">uri WITHOUT file extension</param>
        /// <returns>the fixed doc object</returns>
        public IXpsFixedDocumentModel GetFixedDocument(Uri uri)
        {
            IXpsFixedDocumentModel fixedDoc;
            // Returns null when the uri is not registered; a null uri throws ArgumentNullException
            // from the dictionary.
            fixedDocuments.TryGetValue(uri, out fixedDoc);
            return fixedDoc;
        }

        /// <summary>
        /// Accessor for the print ticket object belonging to the page sequence.
        /// </summary>
        public IXpsPrintSettings Settings
        {
            get
            {
                return printTicket;
            }
        }
    }

    /// <summary>
    /// A fixed document in an XPS package to be used by the simulator
    /// </summary>
    public class XpsFixedDocumentModel : IXpsFixedDocumentModel
    {
        /// <summary>
        /// backing store for the xps package reader associated with this xps document
        /// </summary>
        private IXpsPackageReader xpsPackageReader;

        /// <summary>
        /// backing store for print ticket object specific to the fixed document
        /// </summary>
        private IXpsPrintSettings printTicket;

        /// <summary>
        /// backing store for the fixed pages registered with this fixed document
        /// </summary>
        private Dictionary<Uri, IXpsFixedPageModel> fixedPages;

        /// <summary>
        /// backing store for uri used to locate this fixed document
        /// </summary>
        private Uri fixedDocumentUri;

        /// <summary>
        /// Construct a new XpsFixedDocumentModel object
        /// </summary>
        /// <param name="xpsPackageReader">the reader of the xps package that this fixed document belongs to</param>
        /// <param name="uri">the uri of the referenced fixed document as specified in the fields of the fixed doc reference</param>
        public XpsFixedDocumentModel(IXpsPackageReader xpsPackageReader, Uri uri)
        {
            this.fixedDocumentUri = uri;
            // Same order rule as the sequence model: GetMergedPrintTicket needs fixedDocumentUri
            // and xpsPackageReader when it is invoked.
            this.printTicket = new XpsPrintSettings(GetMergedPrintTicket);
            this.xpsPackageReader = xpsPackageReader;
            this.fixedPages = new Dictionary<Uri, IXpsFixedPageModel>();
        }

        /// <summary>
        /// Registers a fixed-page with the fixed-doc object
        /// </summary>
        /// <param name="uri">key used to retrieve fixed-page</param>
        /// <param name="fixedPage">pre-loaded model of an XPS fixed-page</param>
        public void AddFixedPage(Uri uri, IXpsFixedPageModel fixedPage)
        {
            // Adding under an existing uri replaces the earlier page.
            fixedPages[uri] = fixedPage;
        }

        /// <summary>
        /// Given a uri for a fixed-page retrieves the model for that page
        /// </summary>
        /// <param name="uri">uri used to locate a registered fixed-page</param>
        /// <returns>requested fixed-page object if found, or: null if not found</returns>
        public IXpsFixedPageModel GetFixedPage(Uri uri)
        {
            IXpsFixedPageModel fixedPage;
            // A null uri throws ArgumentNullException from the dictionary.
            fixedPages.TryGetValue(uri, out fixedPage);
            return fixedPage;
        }

        /// <summary>
        /// Get the fixed document print ticket
        /// </summary>
        public IXpsPrintSettings Settings
        {
            get
            {
                return this.printTicket;
            }
        }

        /// <summary>
        /// Accessor the the Uri used to locate this fixed document
        /// </summary>
        public Uri FixedDocumentUri
        {
            get
            {
                return fixedDocumentUri;
            }
        }

        /// <summary>
        /// Each call asks the reader for both tickets again and merges the document ticket into the
        /// sequence ticket at job scope.
        /// </summary>
        public XmlDocument GetMergedPrintTicket()
        {
            XmlDocument tmpPTDoc = PTHandler.MergeAndValidatePrintTicket(
                xpsPackageReader.GetFixedDocumentSequencePrintTicket(),
                xpsPackageReader.GetFixedDocumentPrintTicket(this.fixedDocumentUri),
                EPrintTicketScope.JobScope);
            return tmpPTDoc;
        }
    }

    /// <summary>
    /// A page in an XPS package to be used by the simulator
    /// </summary>
    public class XpsFixedPageModel : IXpsFixedPageModel
    {
        /// <summary>
        /// backing store for the delegate used to retrieve the xps package reader associated with this xps document
        /// </summary>
        private GetXpsPackageReaderDelegate getXpsReaderDelegate;

        /// <summary>
        /// backing store for the derieved unlimited size-able virtual-pipeline page number
        /// </summary>
        private int virtualPipelinePageNumber;
        private Uri m_fixedDocumentSequenceUri;
        private Uri m_fixedDocumentUri;
        private Uri m_fixedPageUri;
        private IXpsPrintSettings m_FixedPagePrintTicket;

        /// <summary>
        /// Construct a new XpsFixedPageModel object
        /// </summary>
        /// <param name="getXpsPackageReaderDelegate">delegate returning the reader of the xps package that this page belongs to</param>
        /// <param name="fixedDocumentSequenceUri">the uri of the fixed document sequence</param>
        /// <param name="fixedDocumentUri">the uri of the referenced fixed document as specified in the fields of the fixed doc reference</param>
        /// <param name="fixedPageUri">the uri of the referenced fixed page as specified in the fields of the fixed page reference</param>
        /// <param name="virtualPipelinePageNumber">the virtual-pipeline page number</param>
        public XpsFixedPageModel(GetXpsPackageReaderDelegate getXpsPackageReaderDelegate, Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri, int virtualPipelinePageNumber)
        {
            this.getXpsReaderDelegate = getXpsPackageReaderDelegate;
            this.m_fixedDocumentSequenceUri = fixedDocumentSequenceUri;
            this.m_fixedDocumentUri = fixedDocumentUri;
            this.m_fixedPageUri = fixedPageUri;
            this.virtualPipelinePageNumber = virtualPipelinePageNumber;
            // Created last, after all URIs are set, since GetMergedPrintTicket reads them when
            // invoked.
            this.m_FixedPagePrintTicket = new XpsPrintSettings(GetMergedPrintTicket);
        }

        /// <summary>
        /// query the package reader to get the print ticket specific to this page
        /// </summary>
        /// <returns>the print ticket specific to this page</returns>
        public XmlDocument GetMergedPrintTicket()
        {
            // Stays null when the delegate returns no reader.
            XmlDocument tmpPTDoc = null;
            var reader = this.getXpsReaderDelegate();
            if (reader != null)
            {
                // Merges in two steps: sequence and document tickets at job scope, then the page
                // ticket onto that result at page scope.
                XmlDocument tmpDocPT = PTHandler.MergeAndValidatePrintTicket(
                    reader.GetFixedDocumentSequencePrintTicket(),
                    reader.GetFixedDocumentPrintTicket(this.m_fixedDocumentUri),
                    EPrintTicketScope.JobScope);
                tmpPTDoc = PTHandler.MergeAndValidatePrintTicket(tmpDocPT,
                    reader.GetFixedPagePrintTicket(this.m_fixedPageUri),
                    EPrintTicketScope.PageScope);
                // This method closes the reader it got, so the delegate must return a reader the
                // caller may close.
                reader.CloseReader();
            }
            return tmpPTDoc;
        }

        public GetXpsPackageReaderDelegate GetXpsReaderDelegate
        {
            get
            {
                return this.getXpsReaderDelegate;
            }
        }

        public Uri FixedDocumentSequenceUri
        {
            get
            {
                return this.m_fixedDocumentSequenceUri;
            }
        }

        public Uri FixedDocumentUri
        {
            get
            {
                return this.m_fixedDocumentUri;
            }
        }

        public Uri FixedPageUri
        {
            get
            {
                return this.m_fixedPageUri;
            }
        }

        public int VirtualPipelinePageNumber
        {
            get
            {
                return this.virtualPipelinePageNumber;
            }
        }

        public IXpsPrintSettings Settings
        {
            get
            {
                return this.m_FixedPagePrintTicket;
            }
        }
    }
}
