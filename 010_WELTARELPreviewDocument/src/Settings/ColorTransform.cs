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
        BlackYellow 
	}
}
