namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Enumeration represents poaper color in the fringe case of media identification
/// </summary>
	public enum PaperColorEnum:int 
	{
        /// <summary>
        /// Explicit values fix each integer; White is 0 and is the default.
        /// </summary>
        White = 0,
        Clear = 1,
        Yellow = 2,
        Pink = 3,
        Blue = 4,
        Green = 5
		}
	}
