/*
 * Event data carrying a sheet count that is fixed at construction and read-only to handlers.
 */
using System;

namespace WELTAREL.PrintPreviewApp.Model
{
    public class SheetCountChangedEventArgs : EventArgs
    {
        public SheetCountChangedEventArgs(int sheetCount)
        {
            SheetCount = sheetCount;
        }

        public int SheetCount { get; private set; }
    }
}
