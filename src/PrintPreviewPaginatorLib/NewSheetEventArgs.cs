/*
 * Carries the Sheet that a new-sheet event reports; the property is settable, and the class does
 * not derive from EventArgs.
 */
namespace PrintPreviewPaginatorLib
{
    public class NewSheetEventArgs
    {
        public Sheet NewSheet
        {
            get
            {
                return _newSheet;
            }
            set
            {
                _newSheet = value;
            }
        }

        private Sheet _newSheet;
    }
}
