/*
 * Holds the print side passed along when a new side is produced, as a plain read-write property.
 */
namespace PrintPreviewPaginatorLib
{
    public class NewPrintSideEventArgs
    {
        public NewPrintSideEventArgs() : base() { }

        private IPrintSide _newSheetSide;
        public IPrintSide NewSheetSide 
        {
            get { return _newSheetSide; }
            set { _newSheetSide = value; }
        }
    }

   
}
