/*
 * Event data naming a page by the URIs of its document sequence, its fixed document and the fixed
 * page, plus an IsDeleted flag. The setters are private, so values are fixed once a constructor
 * has run.
 */
using System;

using WELTAREL.XpsDocument;
namespace WELTAREL.XpsDocument
{
    public class XpsPackageNewPageEventArgs : EventArgs
    {
        public Uri FixedDocumentSequenceUri
        {
            get; private set;
        }

        public Uri FixedDocumentUri
        {
            get; private set;
        }

        public Uri FixedPageUri
        {
            get; private set;
        }

        public Boolean IsDeleted
        {
            get; private set;
        }

        /// <summary>
        /// The three-URI form always sets IsDeleted to false.
        /// </summary>
        public XpsPackageNewPageEventArgs(Uri fixeddocumentsequenceuri, Uri fixeddocumenturi, Uri fixedpageuri)
        {
            this.FixedDocumentSequenceUri = fixeddocumentsequenceuri;
            this.FixedDocumentUri = fixeddocumenturi;
            this.FixedPageUri = fixedpageuri;
            this.IsDeleted = false;
        }

        /// <summary>
        /// The only way to create an instance with IsDeleted set to true.
        /// </summary>
        public XpsPackageNewPageEventArgs(Uri fixeddocumentsequenceuri, Uri fixeddocumenturi, Uri fixedpageuri, Boolean isdeleted)
        {
            this.FixedDocumentSequenceUri = fixeddocumentsequenceuri;
            this.FixedDocumentUri = fixeddocumenturi;
            this.FixedPageUri = fixedpageuri;
            this.IsDeleted = isdeleted;
        }

        
    }
}
