/*
 * Event data naming the page whose warnings of one type were removed, and that warning type. Both
 * values are set only by the constructor.
 */
using System;

namespace WELTAREL.PrintPreviewApp.Warnings
{
    public class PageWarningRemovedEventArgs : System.EventArgs
    {
        public int PageNumber { get; private set; }
        public Type PageWarningType { get; private set; }

        public PageWarningRemovedEventArgs(int pageNumber, Type pageWarningType)
        {
            this.PageNumber = pageNumber;
            this.PageWarningType = pageWarningType;
        }
    }
}
