namespace WELTAREL.PreviewDocument.Settings
{	/// <summary>
/// Specifies if fold is applied to all pages in document, or for each page
/// </summary>
	public enum EFoldModeType:int
	{
		/// <summary>
		/// Explicit values fix each integer; None is 0 and is the default of the type.
		/// </summary>
		None = 0,
		AllPage = 1,
        OnePage = 2,
		PageUnit = 3,
		/// <summary>
		/// Kinds that none of the fold units above is: the gate and center fold types the device
		/// options pass with the two half fold modes, and the type of the stapler's fold.
		/// </summary>
		GateFold = 4,
		CenterFold = 5,
		PreTimingModeForFoldingXyMode = 6
	}
}
