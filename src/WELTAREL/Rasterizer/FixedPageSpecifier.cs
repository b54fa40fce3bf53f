using System;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using WELTAREL.XpsDocument;

namespace WELTAREL.Rasterizer
{
    /// <summary>
    /// Identifies the Xps Fixed Document Sequence, Fixed Document and Fixed Page
    /// for a specific Xps Fixed Page (and associated print ticket if available)
    /// </summary>
    public struct FixedPageSpecifier : IFixedPageSpecifier
    {
        /// <summary>
        /// Uri to a Fixed Document Sequence
        /// </summary>
        public Uri FixedDocumentSequenceUri { get; set; }

        /// <summary>
        /// Uri to a Fixed Document
        /// </summary>
        public Uri FixedDocumentUri { get; set; }

        /// <summary>
        /// Uri to a Fixed Page
        /// </summary>
        public Uri FixedPageUri { get; set; }

        /// <summary>
        /// An IImageTransformer object that can be used to transform an image 
        /// </summary>
        public IImageTransformer ImageTransformer { get; set; }

        /// <summary>
        /// Constructor that takes a package reader delegate, a fixed page Uri and an IImageTransformer object as its parameters
        /// </summary>
        /// <param name="getXpsReaderDelegate">Method for getting an instance of an IXpsPackageReader interface to an Xps package</param>
        /// <param name="fixedpageuri">Uri reference to a Fixed Page</param>
        /// <param name="imageTransformer">An IImageTransformer object that can be used to transform an image</param>
        public FixedPageSpecifier(GetXpsPackageReaderDelegate getXpsReaderDelegate, Uri fixedpageuri, IImageTransformer imageTransformer) : this(getXpsReaderDelegate, fixedpageuri)
        {
            ImageTransformer = imageTransformer;
        }

        /// <summary>
        /// Constructor that takes a package reader delegate and a fixed page Uri as its parameters
        /// </summary>
        /// <param name="getXpsReaderDelegate">Method for getting an instance of an IXpsPackageReader interface to an Xps package</param>
        /// <param name="fixedpageuri">Uri reference to a Fixed Page</param>
        public FixedPageSpecifier(GetXpsPackageReaderDelegate getXpsReaderDelegate, Uri fixedpageuri) : this()
        {
            // The reader from the delegate is closed in finally on every path, so it must not be
            // one the caller still needs afterwards.
            IXpsPackageReader xpsfdreader = getXpsReaderDelegate();
            try
            {
                // Defaults to null here; the three-argument constructor sets the transformer after
                // this one has run.
                ImageTransformer = null;

                FixedDocumentSequenceUri = xpsfdreader.GetFixedDocumentSequenceUri();

                FixedDocumentUri = null;
                FixedPageUri = fixedpageuri;


                // The first fixed document whose page list holds an equal Uri wins. The inner
                // break only leaves the page loop, so the outer check stops the document loop.
                foreach (Uri FDUri in xpsfdreader.GetFixedDocumentUriList())
                {
                    foreach (Uri FPUri in xpsfdreader.GetFixedPageUriList(FDUri, true))
                    {
                        if (FixedPageUri == FPUri)
                        {
                            FixedDocumentUri = FDUri;
                            break;
                        }
                    }
                    if (FixedDocumentUri != null)
                        break;
                }

                // A page that no fixed document lists is an error. If the reader is already
                // disposed, that exception is swallowed instead, and FixedDocumentUri may stay
                // null.
                if (FixedDocumentUri == null)
                    throw new Exception("Xps Fixed Document reference not found.");
            }
            catch (ObjectDisposedException) { }
            finally
            {
                xpsfdreader.CloseReader();
            }
        }
    }
}
