/*
 * Pairs a preview page with the displayed page it came from, and orders booklet pages by that
 * source page.
 */
using WELTAREL.PreviewDocument;
using WELTAREL.PreviewAreaControlLib.Data;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    public class BookletPage
    {
        public IPreviewPage PreviewPage
        {
            get;
            set;
        }

        public DisplayedPage SourceDisplayedPage
        {
            get;
            set;
        }


        public BookletPage()
        {
        }
        

        public BookletPage(IPreviewPage previewPage)
        {
            this.PreviewPage = previewPage;
        }

        /// <summary>
        /// A null first argument sorts first, even when the second is also null; otherwise a null
        /// second sorts last. Two non-null pages defer to DisplayedPage.Compare on
        /// SourceDisplayedPage.
        /// </summary>
        public static int Compare(BookletPage page1, BookletPage page2)
        {
            if (page1 == null)
                return -1;
            if (page2 == null)
                return 1;

            return DisplayedPage.Compare(page1.SourceDisplayedPage, page2.SourceDisplayedPage);
        }
    }
}
