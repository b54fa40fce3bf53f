/*
 * Maps a media name to its sheet width and height in microns through two parallel switch
 * statements keyed on the media value constants of Strings. The two static methods share no state
 * and can be called in any order; a caller that needs both dimensions calls each with the same
 * name. Every listed size has a width smaller than its height, so the table describes portrait
 * sheets.
 */
namespace WELTAREL.PrinterLib
{
    /// <summary>
    /// MediaSizeTable class Implementation
    /// </summary>
    public class MediaSizeTable
    {
        /// <summary>
        /// Returns the media size of the specified media name
        /// </summary>
        /// <param name="mediaSize">Given MediaName</param>
        /// <returns>MediaSize</returns>
        public static int GetMediaSizeWidth(string mediaSize)
        {
            // Sizes are in microns, for example A4 is 210000 by 297000; an unknown name returns 0.
            int width = 0;

            // The switch compares names with ordinal, case-sensitive equality, so a name that
            // differs only in case, or a null name, matches no case and leaves width at 0.
            switch(mediaSize)
            {
                case WELTAREL.PrinterLib.Strings.LetterMediaValue:
                    // Letter is 8.5 by 11 inches; at 25400 microns per inch that gives 215900 wide
                    // and 279400 high.
                    width = 215900;
                    break;

                case WELTAREL.PrinterLib.Strings.A4MediaValue:
                    width = 210000;
                    break;

                case WELTAREL.PrinterLib.Strings.B5MediaValue:
                    width = 182000;
                    break;

                case WELTAREL.PrinterLib.Strings.B4MediaValue:
                    width = 257000;
                    break;

                case WELTAREL.PrinterLib.Strings.LedgerMediaValue:
                    width = 279400;
                    break;

                case WELTAREL.PrinterLib.Strings.TabloidMediaValue:
                    // Tabloid and Ledger share dimensions.
                    width = 279400;
                    break;

                // Legal has the same width as Letter and differs only in height, 355600, which is
                // 14 inches.
                case WELTAREL.PrinterLib.Strings.LegalMediaValue:
                    width = 215900;
                    break;

                case WELTAREL.PrinterLib.Strings.A3MediaValue:
                    width = 297000;
                    break;

                case WELTAREL.PrinterLib.Strings.ThirteenInchWidthMediaValue:
                    width = 330000;
                    break;

                case WELTAREL.PrinterLib.Strings.SixteenKMediaValue:
                    width = 195000;
                    break;
            }
			return width;
        }

		/// <summary>
		/// Returns the media height of the specified media name
		/// </summary>
		/// <param name="mediaSize">Given MediaName</param>
		/// <returns>MediaHeight</returns>
        public static int GetMediaSizeHeight(string mediaSize)
        {
			// A name added here must also be added to GetMediaSizeWidth, and the reverse;
			// otherwise one dimension comes back as 0 for that name.
			int height = 0;

            switch(mediaSize)
            {
                case WELTAREL.PrinterLib.Strings.LetterMediaValue:
                    height = 279400;
                    break;

                case WELTAREL.PrinterLib.Strings.A4MediaValue:
                    height = 297000;
                    break;

                case WELTAREL.PrinterLib.Strings.B5MediaValue:
                    height = 257000;
                    break;

                case WELTAREL.PrinterLib.Strings.B4MediaValue:
                    height = 364000;
                    break;

                case WELTAREL.PrinterLib.Strings.LedgerMediaValue:
                    height = 431800;
                    break;

                case WELTAREL.PrinterLib.Strings.TabloidMediaValue:
                    height = 431800;
                    break;

                case WELTAREL.PrinterLib.Strings.LegalMediaValue:
                    height = 355600;
                    break;

                case WELTAREL.PrinterLib.Strings.A3MediaValue:
                    height = 420000;
                    break;

                case WELTAREL.PrinterLib.Strings.ThirteenInchWidthMediaValue:
                    height = 431800;
                    break;

                case WELTAREL.PrinterLib.Strings.SixteenKMediaValue:
                    height = 270000;
                    break;
            }

			// A result of 0 marks a name that neither method lists, not a real sheet height.
			return height;
        }
    }
}
