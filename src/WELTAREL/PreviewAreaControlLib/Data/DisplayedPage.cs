/*
 * Identifies one displayed page by its preview document sheet, sheet index and sheet side, and
 * orders pairs of them. Compare ranks null first, then the lower sheet index, and on the same
 * sheet puts a Back side before a Front side. Sort uses Compare to put two references in ascending
 * or descending order. Swap exchanges them by building new instances.
 */
using System;
using WELTAREL.PreviewDocument;

namespace WELTAREL.PreviewAreaControlLib.Data
{
    public class DisplayedPage
    {
        public int SheetIndex;

        public IPreviewDocumentSheet PreviewDocumentSheet { get; private set; }

        public ESheetSide SheetSide { get; private set; }

        public DisplayedPage(IPreviewDocumentSheet sheet, int sheetIndex, ESheetSide sheetSide)
        {
            PreviewDocumentSheet = sheet;
            SheetSide = sheetSide;
            SheetIndex = sheetIndex;
        }

        /// <summary>
        /// For example, sheet 3 Back against sheet 3 Front gives -1, and sheet 2 against sheet 3
        /// gives -1 whatever the sides are. Equal sides on the same sheet give 0.
        /// </summary>
        public static int Compare(DisplayedPage page1, DisplayedPage page2)
        {
            int num = 0;
            if (page1 == null && page2 == null)
            {
                num = 0;
            }
            else if (page1 == null)
            {
                num = -1;
            }
            else if (page2 == null)
            {
                num = 1;
            }
            else if (page1.SheetIndex < page2.SheetIndex)
            {
                num = -1;
            }
            else if (page1.SheetIndex > page2.SheetIndex)
            {
                num = 1;
            }
            else if (page1.SheetSide == ESheetSide.Back && page2.SheetSide == ESheetSide.Front)
            {
                num = -1;
            }
            else if (page1.SheetSide == ESheetSide.Front && page2.SheetSide == ESheetSide.Back)
            {
                num = 1;
            }
            return num;
        }

        public static void Sort(ref DisplayedPage page1, ref DisplayedPage page2)
        {
            DisplayedPage.Sort(ref page1, ref page2, false);
        }

        /// <summary>
        /// An ascending sort swaps when Compare is positive, and a descending sort swaps when it is
        /// negative. A result of 0 never swaps.
        /// </summary>
        public static void Sort(ref DisplayedPage page1, ref DisplayedPage page2, bool isDescending)
        {
            if (DisplayedPage.Compare(page1, page2) < 0)
            {
                if (isDescending)
                {
                    DisplayedPage.Swap(ref page1, ref page2);
                    return;
                }
            }
            else if (DisplayedPage.Compare(page1, page2) > 0 && !isDescending)
            {
                DisplayedPage.Swap(ref page1, ref page2);
            }
        }

        private static void Swap(ref DisplayedPage a, ref DisplayedPage b)
        {
            // Copies are built from the fields, so after a swap both references point at new
            // objects, not the originals.
            DisplayedPage displayedPage = new DisplayedPage(a.PreviewDocumentSheet, a.SheetIndex, a.SheetSide);
            a = new DisplayedPage(b.PreviewDocumentSheet, b.SheetIndex, b.SheetSide);
            b = displayedPage;
        }
    }
}
