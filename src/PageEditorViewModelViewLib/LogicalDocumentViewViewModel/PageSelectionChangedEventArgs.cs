/*
 * Carries a page selection change: the logical page and side numbers, both -1 until assigned, and
 * a flag marking the selection as deleted. All three are plain read-write values with no
 * validation.
 */
using System;

namespace PageEditorViewModelViewLib.LogicalDocumentViewViewModel
{
    public class PageSelectionChangedEventArgs : EventArgs
    {
        private bool _deleted;
        private int _selectedLogicalPageNumber=-1;
        private int _selectedLogicalSideNumber=-1;
        public PageSelectionChangedEventArgs()
        {
        }
        public int LogicalPageNumber
        {
            get { return _selectedLogicalPageNumber; }
            set { _selectedLogicalPageNumber = value; }
        }
        public int LogicalSideNumber
        {
            get { return _selectedLogicalSideNumber; }
            set { _selectedLogicalSideNumber = value; }
        }
        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }
    }
}
