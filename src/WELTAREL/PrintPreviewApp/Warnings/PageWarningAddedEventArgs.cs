/*
 * Event data for an added page warning: the page number and the warning, both fixed at
 * construction and read-only.
 */
using System;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class PageWarningAddedEventArgs : EventArgs
    {
        public int PageNumber { get; private set; }

        public IPageWarning PageWarning { get; private set; }

        public PageWarningAddedEventArgs(int pageNumber, IPageWarning pageWarning)
        {
            PageNumber = pageNumber;
            PageWarning = pageWarning;
        }
    }
}
