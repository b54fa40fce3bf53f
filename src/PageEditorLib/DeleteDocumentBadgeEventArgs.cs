namespace PageEditorLib
{
    using PageEditorSharedDataLib;

    /// <summary>
    /// Carries the badge that was removed, for delete-badge notifications.
    /// </summary>
    public class DeleteDocumentBadgeEventArgs
    {
        private IPrintSettingBadge deletedBadge = null;

        public IPrintSettingBadge DeletedBadge
        {
            get
            {
                return this.deletedBadge;
            }

            set
            {
                this.deletedBadge = value;
            }
        }
    }
}
