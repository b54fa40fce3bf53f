using System.Collections.ObjectModel;

namespace PrintPreviewPaginatorLib
{
    /// <summary>
    /// A sheet with a front and a back side
    /// </summary>
    public class Sheet : IDocumentPartTypeContainer
    {
        /// <summary>
        /// Front and Back start null and are set by the caller; code reading a sheet must allow
        /// either side to be missing.
        /// </summary>
        private Collection<DocumentPartType> _types;
        private SheetSide _front;
        private SheetSide _back;

        public Sheet()
        {
            _types = new Collection<DocumentPartType>();
        }

        /// <summary>
        /// Front side of the sheet
        /// </summary>
        public SheetSide Front
        {
            get { return _front; }
            set { _front = value; }
        }

        /// <summary>
        /// Back side of the sheet
        /// </summary>
        public SheetSide Back
        {
            get { return _back; }
            set { _back = value; }
        }

        /// <summary>
        /// Document part types of the sheet
        /// </summary>
        public Collection<DocumentPartType> Types
        {
            get { return _types; }
        }
    }
}
