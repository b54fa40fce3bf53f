/*
 * Holds a single thumbnail part behind the document interface. SetThumbnail replaces it, and
 * GetThumbnail returns it or throws E_ElementNotFound when none is set.
 */
namespace XpsInternal
{
    using WELTAREL.XpsDocument;

    internal class ThumbnailDocumentAdapter : IXpsDocument
    {
        private IPartThumbnail thumbnail;

        public ThumbnailDocumentAdapter(IPartThumbnail thumbnail)
        {
            this.thumbnail = thumbnail;
        }

        public void GetThumbnail(out IPartThumbnail ppThumbnail)
        {
            ppThumbnail = this.thumbnail;
            if (ppThumbnail == null)
            {
                throw new E_ElementNotFound();
            }
        }

        public void SetThumbnail(IPartThumbnail pThumbnail)
        {
            // Passing null clears the thumbnail, so later GetThumbnail calls throw.
            this.thumbnail = pThumbnail;
        }
    }
}
