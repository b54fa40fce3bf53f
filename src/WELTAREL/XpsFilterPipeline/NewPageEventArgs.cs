using System;
using WELTAREL.XpsDocument;

namespace WELTAREL.XpsFilterPipeline
{
    /// <summary>
    /// A page that passed the filter pipeline: its URIs in the spooled package and its number in
    /// the job, counted from 1.
    /// </summary>
    public class NewPageEventArgs : XpsPackageNewPageEventArgs
    {
        public int PageNumber
        {
            get; private set;
        }

        public NewPageEventArgs(int pageNumber, Uri fixedDocumentSequenceUri, Uri fixedDocumentUri, Uri fixedPageUri)
            : base(fixedDocumentSequenceUri, fixedDocumentUri, fixedPageUri)
        {
            this.PageNumber = pageNumber;
        }
    }
}
