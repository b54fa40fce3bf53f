/*
 * Carries a badge that was added and the badged page it was added to, as settable properties with
 * no validation.
 */
using PageEditorSharedDataLib;

namespace PageEditorLib
{
    public class AddPageBadgeEventArgs
    {
        private IPrintSettingBadge m_AddedBadge;
        private PageEditorBadgedPage m_Owner;

        public IPrintSettingBadge AddedBadge
        {
            get { return m_AddedBadge; }
            set { m_AddedBadge = value; }
        }

        public PageEditorBadgedPage OwnerPage
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }
    }
}
