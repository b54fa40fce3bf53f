/*
 * Wraps one badge and the container that owns it. Delete asks the owner to remove the badge at
 * most once, guarded by m_Deleted. The Deleted setter only works while the badge is not yet
 * deleted, so once it becomes true it stays true.
 */
using System;
using PageEditorSharedDataLib;
using System.Windows;
using PrintSettingLibrary;
using PageEditorLib;

namespace PageEditorViewModelViewLib.PaginatedDocumentViewViewModel
{
    public class PrintSettingBadgeViewModel : IPrintSettingBadgeViewModel, IDeletable
    {
        private IPrintSettingBadge m_Badge;
        private IPageEditorBadgeContainer m_BadgeOwner;
        private bool m_Deleted;

        public PrintSettingBadgeViewModel(IPrintSettingBadge badge, IPageEditorBadgeContainer owner)
        {
            // Both arguments are required. If either is null, an exception with a localized
            // message is thrown and nothing is stored.
            if (badge != null && owner != null)
            {
                m_Badge = badge;
                m_BadgeOwner = owner;
            }
            else
            {
                throw new Exception(PageEditorViewModelView.Localize("INVALID_CONSTRUCTION_FOR_BADGE_VIEW"));
            }
        }

        public void Selected()
        {
            // The group id is joined to the localized text as a string and shown in a modal
            // message box.
            MessageBox.Show(m_Badge.Id.GroupId + Locale.CRSET_ID_756.Localize());
        }

        public PrintSettingIdType GroupId
        {
            get { return m_Badge.Id.GroupId; }
        }

        public void Delete()
        {
            if (!m_Deleted)
            {
                // The flag is set only after RemoveBadge returns. If RemoveBadge throws, the badge
                // stays undeleted and Delete can be called again.
                m_BadgeOwner.RemoveBadge(m_Badge);                
                m_Deleted = true;
            }
        }

        public bool IsDeletable()
        {
            return !m_Deleted ? true : false;
        }

        public bool Deleted
        {
            get
            {
                return m_Deleted;
            }
            set
            {
                // Once m_Deleted is true, IsDeletable returns false, so later assignments are
                // ignored.
                if (IsDeletable())
                {
                    m_Deleted = value;
                }
            }
        }
    }
}
