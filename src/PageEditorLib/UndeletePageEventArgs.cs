/*
 * Carries one badged page for an undelete notification. The page is settable and starts null.
 */
namespace PageEditorLib
{
    public class UndeletePageEventArgs
    {
        private PageEditorBadgedPage undeletedPage;

        public PageEditorBadgedPage UndeletedPage
        {
            get { return undeletedPage; }
            set { undeletedPage = value; }
        }
    }
}
