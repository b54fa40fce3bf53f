namespace WELTAREL.PreviewDocument.Settings
{
	/// <summary>
	/// No explicit values, so inserting a member shifts the integer of every member after it.
	/// </summary>
	public enum ColorTransform 
	{
        Normal,
        Grayscale,
        BlackRed,
        BlackGreen,
        BlackBlue,
        BlackCyan,
        BlackMagenta,
        BlackYellow,
        /// <summary>
        /// The other two-color modes of the ticket conversion, the black-and-white two-color
        /// output, and the preferred-paper simulations of the views.
        /// </summary>
        BLACK_CMY,
        BLACK_CYAN_HIGHLIGHT_CYAN,
        BLACK_MAGENTA_HIGHLIGHT_MAGENTA,
        TwoColor,
        Newspaper,
        MicrofilmPaper,
        BlueSketchPaper,
        RedBluePaper,
        RedGreenPaper,
        BlueGreenPaper
	}
}
