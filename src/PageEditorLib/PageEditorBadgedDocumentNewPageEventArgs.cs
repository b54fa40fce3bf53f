/*
 * Carries a new page of a badged document and its position to NewPage event handlers. Both values
 * are settable, and Index stays -1 until a sender assigns it.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using PageEditorSharedDataLib;

namespace PageEditorLib
{
    /// <summary>
    /// Event args for PageEditorBadgedDocument NewPage event.
    /// </summary>
    public class PageEditorBadgedDocumentNewPageEventArgs
    {
        private PageEditorBadgedPage mPage;
        /// <summary>
        /// -1 marks a position that was never assigned.
        /// </summary>
        private Int32 mIndex = -1;

        public PageEditorBadgedDocumentNewPageEventArgs()
        {
        }

        public PageEditorBadgedPage NewPage
        {
            get { return mPage; }
            set { mPage = value; }
        }

        public Int32 Index
        {
            get { return mIndex; }
            set { mIndex = value; }
        }
    } // PageEditorBadgedDocumentNewPageEventArgs

    
}
