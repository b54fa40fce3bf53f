using WELTAREL.PreviewAreaControlLib.Data;

namespace WELTAREL.PreviewAreaControlLib.Model
{
    /// <summary>
    /// Converts the booklet view's position into a sheet model's: the sheet model goes to the
    /// sheet side of the spread's left page (its right page when the left is empty).
    /// </summary>
    class BookletNavigationModelConverter : INavigationConverter
    {
        BookletViewNavigationModel _src;
        SheetNavigationModel _dest;

        public BookletNavigationModelConverter(BookletViewNavigationModel src, SheetNavigationModel dest)
        {
            _src = src;
            _dest = dest;
        }

        /// <summary>
        /// The argument is ignored, as in SheetNavigationModelConverter; the destination's resulting
        /// location is returned.
        /// </summary>
        public int Convert(int locationIndex)
        {
            DisplayedPage[] pages = (DisplayedPage[])_src.Current;
            DisplayedPage page = pages[0] != null ? pages[0] : pages[1];
            if (page != null)
            {
                _dest.GoToSheetSide(page.SheetIndex, page.SheetSide);
            }
            return _dest.LocationIndex;
        }
    }
}
