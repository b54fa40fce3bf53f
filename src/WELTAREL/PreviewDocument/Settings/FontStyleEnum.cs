namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Represnts different values for the font style such as bold, italic , regular, Bold Italic
/// </summary>
	public enum FontStyleEnum
	{
		/// <summary>
		/// Regular is 0 and is the default; BoldItalic is 3, which equals Bold OR Italic, but this
		/// enum is not marked as flags.
		/// </summary>
		Regular = 0,
        Bold = 1,
        Italic = 2, 
        BoldItalic = 3
	}
}
