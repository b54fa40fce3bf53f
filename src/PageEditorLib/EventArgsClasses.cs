/*
 * Two plain holder classes describe a deletion: one carries the deleted page, the other the
 * deleted badge together with a page. Each property only stores and returns its backing field,
 * with no checks, so any value may be null.
 */
using System.Windows.Xps.Packaging;
using PageEditorSharedDataLib;
using WELTAREL.PrintPreviewApp.Model;
using PrintSettingLibrary;

namespace PageEditorLib
{
    public class DeletePageEventArgs
    {
        private PageEditorBadgedPage mDeletedPage;
        public PageEditorBadgedPage DeletedPage
        {
            set
            {
                mDeletedPage = value;
            }
            get
            {
                return mDeletedPage;
            }
        }
    }

    public class DeletePageBadgeEventArgs
    {
        private IPrintSettingBadge mDeletedBadge;
        /// <summary>
        /// Set separately from DeletedBadge; nothing here checks that the two belong together.
        /// </summary>
        private PageEditorBadgedPage mOwnerPage;

        public IPrintSettingBadge DeletedBadge
        {
            set
            {
                mDeletedBadge = value;
            }
            get
            {
                return mDeletedBadge;
            }
        }

        public PageEditorBadgedPage OwnerPage
        {
            set
            {
                mOwnerPage = value;
            }
            get
            {
                return mOwnerPage;
            }
        }

    }
}
