/*
 * Carries the print setting badge that was added to a document; it stays null until someone sets
 * it.
 */
namespace PageEditorLib
{
    using PageEditorSharedDataLib;

    public class AddDocumentBadgeEventArgs
    {
        private IPrintSettingBadge addedBadge = null;

        public IPrintSettingBadge AddedBadge
        {
            get
            {
                return this.addedBadge;
            }

            set
            {
                this.addedBadge = value;
            }
        }
    }
}
