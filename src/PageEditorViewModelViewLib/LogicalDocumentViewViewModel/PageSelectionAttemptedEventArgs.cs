/*
 * Carries the logical page number, logical side number and deleted flag of a page whose selection
 * was attempted. All three are plain settable values.
 */
using System;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
    /// <summary>
    /// Data of an attempt to select a page
    /// </summary>
    public class PageSelectionAttemptedEventArgs : EventArgs
    {
        private bool deleted;
        /// <summary>
        /// Both numbers start at -1 rather than 0, so an unset number differs from a real page or
        /// side 0. Deleted starts false.
        /// </summary>
        private int logicalPageNumber = -1;
        private int logicalSideNumber = -1;

        public PageSelectionAttemptedEventArgs()
        {
        }

        public int LogicalPageNumber
        {
            get { return this.logicalPageNumber; }
            set { this.logicalPageNumber = value; }
        }

        public int LogicalSideNumber
        {
            get { return this.logicalSideNumber; }
            set { this.logicalSideNumber = value; }
        }

        public bool Deleted
        {
            get { return this.deleted; }
            set { this.deleted = value; }
        }
    }
}
