using System.Collections.ObjectModel;

namespace PrintPreviewPaginatorLib
{
    /// <summary>
    /// One side of a sheet with its document part types
    /// </summary>
    public class SheetSide : IDocumentPartTypeContainer
    {
        /// <summary>
        /// Created empty and never replaced; callers add types to the returned collection.
        /// </summary>
        private Collection<DocumentPartType> _types;
        /// <summary>
        /// -1 until an index is assigned.
        /// </summary>
        private int _sheetSideIndex = -1;

        public SheetSide()
        {
            _types = new Collection<DocumentPartType>();
        }

        /// <summary>
        /// Index of the sheet side
        /// </summary>
        public int SheetSideIndex
        {
            get { return _sheetSideIndex; }
            set { _sheetSideIndex = value; }
        }

        /// <summary>
        /// Document part types of the sheet side
        /// </summary>
        public Collection<DocumentPartType> Types
        {
            get { return _types; }
        }
    }
}
